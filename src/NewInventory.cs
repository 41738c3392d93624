/*
 * Lets UI buttons choose the block the player places: GetBlock takes an entry from blockSet by
 * index and hands it to the player's Builder through SetSelectedBlock.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewInventory : MonoBehaviour
{
    public List<Block> blockSet = new List<Block>();
    public Block bl;

    public GameObject player;

    private Builder builder;
    private bool show;

    public List<Image> hotBar = new List<Image>();

    Vector2 scrollPosition = Vector3.zero;
    
    public void GetBlock(int id)
    {

        bl = blockSet[id];
        player.GetComponent<Builder>().SetSelectedBlock(bl);

    }

	public void ShowCursor(){
		if (!Cursor.visible) {
			Cursor.visible = true;
		}
	}
    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
		// Only the object named "NewInventory" fills its list from BlockSet; other instances keep
		// the list set in the inspector.
		if(transform.name=="NewInventory")
			blockSet = GetComponent<BlockSet>().GetBlocks ();
    }

}
