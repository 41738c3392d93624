using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A crafting inventory slot; it shows the icon of the item written into it.
/// </summary>
public class SlotGroup : MonoBehaviour {

	public Image icon;

	public void GetItemType(string itemName){
		icon.sprite = CraftSystemNew.instance.itemDatabase.Find((CraftSystemNew.ItemDatabase x) => x.itemName == itemName).itemIcon;
	}
}
