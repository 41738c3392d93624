/*
 * Serializable crafting recipe: lists of ints for ingredients and amounts, the resulting Item and
 * its count, plus a craft time.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Blueprint {
     public List<int> ingredients = new List<int>();
    public List<int> amount = new List<int>();
    public Item finalItem;
    public int amountOfFinalItem;
    public float timeToCraft;

 

    /// <summary>
    /// Keeps the passed list objects in place of the initializer lists and leaves timeToCraft at 0.
    /// </summary>
    public Blueprint(List<int> ingredients ,int amountOfFinalItem , List<int> amount, Item item) 
    {
        this.ingredients = ingredients;
        this.amountOfFinalItem = amountOfFinalItem;
        this.amount = amount;
        this.finalItem = item;
    }

    public Blueprint()
    {
        
    }
}
