/*
 * Collects whatever enters this trigger box: the object's name is handed to the crafting
 * inventory, and then the object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class NewDetector : MonoBehaviour {
	public Items items;

	public List<string> gainedItems = new List<string>();

    // Use this for initialization
    void Start ()
    {
		items = GameObject.FindGameObjectWithTag("Items").GetComponent<Items> ();
	}

	public void OnTriggerEnter(Collider other){
        // The name is the only item key passed on, so a pickup must be named after its item.
        CraftSystemNew.instance.AddItemToInventory(other.name);
        Destroy(other.gameObject);
	}

    // Update is called once per frame
    void Update()
    {
    }
}
