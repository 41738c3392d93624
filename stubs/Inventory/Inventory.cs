// Replacement for the inventory package (outside code that can't be had here): items, item holders and stacking.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Item
{
    public string itemName;
    public int itemID;
    public int itemValue = 1;
}

public class ItemOnObject : MonoBehaviour
{
    public Item item;
}

public class PickUpItem : MonoBehaviour
{
    public Item item;
}

public class Inventory : MonoBehaviour
{
    public List<Item> ItemsInInventory = new List<Item>();

    public void addItemToInventory(int id, int value)
    {
        Item item = ItemsInInventory.Find(i => i.itemID == id);
        if (item == null)
        {
            item = new Item { itemID = id, itemValue = 0 };
            ItemsInInventory.Add(item);
        }
        item.itemValue += value;
    }
}
