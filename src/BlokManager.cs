/*
 * Selects the building block for the player's Builder by index into the list from BlockSet, then
 * broadcasts SetActiveveapon with 5 to itemManager; the index is also kept in the static sira.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BlokManager : MonoBehaviour {

	public GameObject bloklar;
	public GameObject player;
	private List<Block> blockSet = new List<Block>();
	private GameObject silah; 
	private Block bl;
	private Blocks kup;
	public static int sira;
	// Use this for initialization
	void Start () {
		blockSet = bloklar.GetComponent<BlockSet>().GetBlocks();//dizi ref
		silah = GameObject.Find("itemManager");
	}

	void Update () {
		
	}

	public void SetBlock(int id){
		sira = id;
		// An out-of-range id is swallowed, leaving bl at the previously chosen block, or null
		// before any valid choice.
		try
		{
		bl = blockSet[id];
		}catch(Exception){
		}

		player.GetComponent<Builder>().SetSelectedBlock(bl);
		silah.BroadcastMessage("SetActiveveapon",5,SendMessageOptions.DontRequireReceiver);
	}
}
