/*
 * Keeps a crafting inventory and drives both its slot list and its craft buttons from it. Items
 * enter through AddItemToInventory, which looks them up by name in itemDatabase, counts them in
 * myItems and redraws the tagged slot texts. MakeCraft spends ingredients by id and adds the
 * recipe's product the same way. Every LateUpdate first re-derives each recipe's isCraftable flag
 * and button visibility from myItems, then removes entries whose count reached zero and hides
 * their slots. Buttons are matched to recipes purely by GameObject name, and products by recipe
 * name, so those names must agree with itemDatabase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CraftSystemNew : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; later instances leave it pointing at that first one.
    /// </summary>
    public static CraftSystemNew instance;
    /// <summary>
    /// Filled in Start from objects tagged slotText; each one's grandparent is the slot that is
    /// shown or hidden, and index i displays myItems[i].
    /// </summary>
    public GameObject[] slotText;
    /// <summary>
    /// Current inventory; list order decides which slot shows each entry.
    /// </summary>
    public List<MyItems> myItems = new List<MyItems>();
    public List<CraftData> craftData = new List<CraftData>();
    public List<ItemDatabase> itemDatabase = new List<ItemDatabase>();
    /// <summary>
    /// Built in Awake with one button per recipe, each found by the recipe's craftName.
    /// </summary>
    public List<Button> craftButtonList = new List<Button>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // GameObject.Find returns only active objects, so each recipe needs an active button
        // object named exactly its craftName when Awake runs; otherwise GetComponent is called on
        // null and throws NullReferenceException.
        foreach (CraftData recipe in this.craftData)
        {
            this.craftButtonList.Add(GameObject.Find(recipe.craftName).GetComponent<Button>());
        }
    }

    private void Start()
    {
        this.slotText = GameObject.FindGameObjectsWithTag("slotText");
        foreach (GameObject text in this.slotText)
        {
            // Slots start hidden; AddItemToInventory reactivates one per inventory entry.
            text.transform.parent.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Adds one of the named item. An unknown name leaves convertedItem null and throws
    /// NullReferenceException. When the list is empty, the database's own item object is added
    /// rather than a new entry, so later counting and crafting change that shared object and its
    /// count starts from whatever it holds; any later new name gets a fresh entry with count 1.
    /// </summary>
    public void AddItemToInventory(string itemName)
    {
        ItemDatabase convertedItem = this.itemDatabase.Find((ItemDatabase x) => x.itemName == itemName);
        if (this.myItems.Count != 0)
        {
            MyItems existing = this.myItems.Find((MyItems c) => c.itemName == convertedItem.itemName);
            if (existing != null)
            {
                if (this.myItems.Contains(existing))
                {
                    // A repeated name raises the count instead of adding a second entry.
                    existing.itemCount++;
                }
            }
            else
            {
                MyItems item = new MyItems
                {
                    itemName = convertedItem.itemName,
                    itemIcon = convertedItem.itemIcon,
                    itemID = convertedItem.itemID,
                    itemCount = 1
                };
                this.myItems.Add(item);
            }
        }
        else
        {
            this.myItems.Add(convertedItem.item);
        }
        // Rewrites every slot from index 0, so myItems[i] always shows in slotText[i], and hides
        // the slots past the last entry; more entries than slots throws IndexOutOfRangeException.
        // Example: Wood with count 3 shows "Wood x3", and the slot is renamed "WoodA" so
        // CheckItemExist can find it.
        for (int i = 0; i < this.myItems.Count; i++)
        {
            this.slotText[i].transform.parent.transform.parent.gameObject.SetActive(true);
            this.slotText[i].GetComponent<Text>().text = this.myItems[i].itemName + " x" + this.myItems[i].itemCount;
            this.slotText[i].transform.parent.transform.parent.gameObject.name = this.myItems[i].itemName + "A";
            this.slotText[i].transform.parent.transform.parent.GetComponent<SlotGroup>().GetItemType(this.myItems[i].itemName);
        }
        for (int i = this.myItems.Count; i < this.slotText.Length; i++)
        {
            this.slotText[i].transform.parent.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Re-derives isCraftable and the matching button's CanvasGroup for every recipe by its
    /// craftStyle: Single checks craftNeedItem[0], Multiple needs both craftNeedItem[0] and [1],
    /// and Optional needs any id in craftNeedOptionalItem. Hiding uses alpha 0 with no raycasts
    /// rather than deactivating the object. An entry that exists with count zero changes nothing
    /// here; CheckItemExist removes it later in the same LateUpdate, so the next frame sees it as
    /// missing and hides the button.
    /// </summary>
    public void CheckForCraft()
    {
        for (int i = 0; i < this.craftData.Count; i++)
        {
            if (this.craftData[i].craftStyle == CraftData.CraftStyle.Single)
            {
                // A Single recipe with an empty craftNeedItem list, or with no button in
                // craftButtonList, throws here; the exception is swallowed and that recipe keeps
                // its previous state.
                try
                {
                    MyItems entry = this.myItems.Find((MyItems x) => x.itemID == this.craftData[i].craftNeedItem[0]);
                    if (entry != null && entry.itemCount > 0)
                    {
                        this.craftData[i].isCraftable = true;
                        Button button = this.craftButtonList.Find((Button c) => c.name == this.craftData[i].craftName);
                        button.GetComponent<CanvasGroup>().alpha = 1f;
                        button.GetComponent<CanvasGroup>().interactable = true;
                        button.GetComponent<CanvasGroup>().blocksRaycasts = true;
                    }
                    if (entry == null)
                    {
                        this.craftData[i].isCraftable = false;
                        Button button = this.craftButtonList.Find((Button c) => c.name == this.craftData[i].craftName);
                        button.GetComponent<CanvasGroup>().alpha = 0f;
                        button.GetComponent<CanvasGroup>().interactable = false;
                        button.GetComponent<CanvasGroup>().blocksRaycasts = false;
                    }
                }
                catch (Exception)
                {
                }
            }
            // This branch has no try, so fewer than two ids or a missing button throws out of
            // CheckForCraft and LateUpdate; the later recipes and CheckItemExist are then skipped
            // for that frame.
            if (this.craftData[i].craftStyle == CraftData.CraftStyle.Multiple)
            {
                MyItems first = this.myItems.Find((MyItems x) => x.itemID == this.craftData[i].craftNeedItem[0]);
                MyItems second = this.myItems.Find((MyItems x) => x.itemID == this.craftData[i].craftNeedItem[1]);
                if (first != null && second != null && first.itemCount > 0 && second.itemCount > 0)
                {
                    this.craftData[i].isCraftable = true;
                    Button button = this.craftButtonList.Find((Button c) => c.name == this.craftData[i].craftName);
                    button.GetComponent<CanvasGroup>().alpha = 1f;
                    button.GetComponent<CanvasGroup>().interactable = true;
                    button.GetComponent<CanvasGroup>().blocksRaycasts = true;
                }
                if (first == null || second == null)
                {
                    this.craftData[i].isCraftable = false;
                    Button button = this.craftButtonList.Find((Button c) => c.name == this.craftData[i].craftName);
                    button.GetComponent<CanvasGroup>().alpha = 0f;
                    button.GetComponent<CanvasGroup>().interactable = false;
                    button.GetComponent<CanvasGroup>().blocksRaycasts = false;
                }
            }
            if (this.craftData[i].craftStyle == CraftData.CraftStyle.Optional)
            {
                // Example: ids [4, 7] with only 7 in stock. Id 4 is missing and hides the button,
                // then id 7 shows it and breaks. With neither in stock the last missing id
                // decides, and an id held at count zero keeps the state left by the earlier id.
                int j = 0;
                while (j < this.craftData[i].craftNeedOptionalItem.Count)
                {
                    try
                    {
                        MyItems entry = this.myItems.Find((MyItems x) => x.itemID == this.craftData[i].craftNeedOptionalItem[j]);
                        if (entry != null && entry.itemCount > 0)
                        {
                            this.craftData[i].isCraftable = true;
                            Button button = this.craftButtonList.Find((Button c) => c.name == this.craftData[i].craftName);
                            button.GetComponent<CanvasGroup>().alpha = 1f;
                            button.GetComponent<CanvasGroup>().interactable = true;
                            button.GetComponent<CanvasGroup>().blocksRaycasts = true;
                            break;
                        }
                        if (entry == null)
                        {
                            this.craftData[i].isCraftable = false;
                            Button button = this.craftButtonList.Find((Button c) => c.name == this.craftData[i].craftName);
                            button.GetComponent<CanvasGroup>().alpha = 0f;
                            button.GetComponent<CanvasGroup>().interactable = false;
                            button.GetComponent<CanvasGroup>().blocksRaycasts = false;
                        }
                    }
                    catch
                    {
                    }
                    j++;
                }
            }
        }
    }

    /// <summary>
    /// Crafts one unit of the named recipe only when isCraftable, as set by CheckForCraft, is true.
    /// The product goes through AddItemToInventory under the recipe's craftName, so itemDatabase
    /// needs an entry with that exact name.
    /// </summary>
    public void MakeCraft(string craftName)
    {
        for (int i = 0; i < this.craftData.Count; i++)
        {
            if (this.craftData[i].craftName == craftName && this.craftData[i].isCraftable)
            {
                // Only the first two ids are spent. Example: ids 3 and 5 at counts 2 and 1 both
                // drop by one, to 1 and 0, and one product is added. A missing ingredient makes
                // the count read throw, the catch swallows it, and nothing is spent.
                if (this.craftData[i].craftNeedItem.Count > 1)
                {
                    MyItems first = this.myItems.Find((MyItems x) => x.itemID == this.craftData[i].craftNeedItem[0]);
                    MyItems second = this.myItems.Find((MyItems x) => x.itemID == this.craftData[i].craftNeedItem[1]);
                    try
                    {
                        if (second.itemCount != 0 && first.itemCount != 0)
                        {
                            second.itemCount--;
                            first.itemCount--;
                            this.AddItemToInventory(this.craftData[i].craftName);
                        }
                    }
                    catch
                    {
                    }
                }
                else if (this.craftData[i].craftNeedItem.Count == 1)
                {
                    MyItems entry = this.myItems.Find((MyItems x) => x.itemID == this.craftData[i].craftNeedItem[0]);
                    if (entry != null && entry.itemCount != 0)
                    {
                        entry.itemCount--;
                        this.AddItemToInventory(this.craftData[i].craftName);
                    }
                }
                // Runs only for recipes with no required ids and at least one optional id; the
                // first optional item in stock pays for one craft.
                if (this.craftData[i].craftNeedOptionalItem.Count > 0 && this.craftData[i].craftNeedItem.Count == 0)
                {
                    print("OPSIYONEL: " + this.craftData[i].craftNeedOptionalItem.Count);
                    for (int j = 0; j < this.craftData[i].craftNeedOptionalItem.Count; j++)
                    {
                        MyItems entry = this.myItems.Find((MyItems x) => x.itemID == this.craftData[i].craftNeedOptionalItem[j]);
                        if (entry != null && entry.itemCount != 0)
                        {
                            entry.itemCount--;
                            this.AddItemToInventory(this.craftData[i].craftName);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Follows MakeCraft step for step, except that its optional branch spends the stock item and
    /// adds no product.
    /// </summary>
    private void CheckingCraft(string craftName)
    {
        for (int i = 0; i < this.craftData.Count; i++)
        {
            if (this.craftData[i].craftName == craftName && this.craftData[i].isCraftable)
            {
                if (this.craftData[i].craftNeedItem.Count > 1)
                {
                    MyItems first = this.myItems.Find((MyItems x) => x.itemID == this.craftData[i].craftNeedItem[0]);
                    MyItems second = this.myItems.Find((MyItems x) => x.itemID == this.craftData[i].craftNeedItem[1]);
                    try
                    {
                        if (second.itemCount != 0 && first.itemCount != 0)
                        {
                            second.itemCount--;
                            first.itemCount--;
                            this.AddItemToInventory(this.craftData[i].craftName);
                        }
                    }
                    catch
                    {
                    }
                }
                else if (this.craftData[i].craftNeedItem.Count == 1)
                {
                    MyItems entry = this.myItems.Find((MyItems x) => x.itemID == this.craftData[i].craftNeedItem[0]);
                    if (entry != null && entry.itemCount != 0)
                    {
                        entry.itemCount--;
                        this.AddItemToInventory(this.craftData[i].craftName);
                    }
                }
                if (this.craftData[i].craftNeedOptionalItem.Count > 0 && this.craftData[i].craftNeedItem.Count == 0)
                {
                    print("OPSIYONEL: " + this.craftData[i].craftNeedOptionalItem.Count);
                    for (int j = 0; j < this.craftData[i].craftNeedOptionalItem.Count; j++)
                    {
                        MyItems entry = this.myItems.Find((MyItems x) => x.itemID == this.craftData[i].craftNeedOptionalItem[j]);
                        if (entry != null && entry.itemCount != 0)
                        {
                            entry.itemCount--;
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes every entry whose count reached zero and hides its slot. Looping over a ToArray copy
    /// lets Remove run inside the loop; removing during a direct List enumeration would throw. The
    /// slot is found by the name AddItemToInventory gave it, then renamed so a later lookup for the
    /// same item cannot match it; if no active object has that name, slot is null and this throws.
    /// Remaining entries move into freed slots only at the next AddItemToInventory redraw.
    /// </summary>
    public void CheckItemExist()
    {
        foreach (MyItems entry in this.myItems.ToArray())
        {
            if (entry.itemCount == 0)
            {
                GameObject slot = GameObject.Find(entry.itemName + "A");
                print("%%%" + slot.name + "%%%");
                slot.name = "empty";
                slot.SetActive(false);
                this.myItems.Remove(entry);
            }
        }
    }

    /// <summary>
    /// Order matters: CheckForCraft reads zero-count entries before CheckItemExist drops them.
    /// </summary>
    public void LateUpdate()
    {
        this.CheckForCraft();
        this.CheckItemExist();
        // A database item that was handed out as the first inventory entry shares its object with
        // myItems. Once crafting spends it to zero and CheckItemExist has removed it, this puts
        // the count back to 1, so the next first add starts with one item.
        foreach (ItemDatabase entry in this.itemDatabase)
        {
            if (entry.item.itemCount == 0)
            {
                entry.item.itemCount = 1;
            }
        }
    }

    [Serializable]
    public class CraftData
    {
        public enum CraftStyle
        {
            Single,
            Multiple,
            Optional
        }

        public string craftName;

        public int craftID;

        public int craftCount;

        public CraftStyle craftStyle;

        public bool isCraftable;

        public Sprite craftIcon;

        /// <summary>
        /// Required item ids; MakeCraft spends at most the first two.
        /// </summary>
        public List<int> craftNeedItem = new List<int>();

        /// <summary>
        /// Alternative ids where one in-stock id is enough; MakeCraft uses them only when
        /// craftNeedItem is empty.
        /// </summary>
        public List<int> craftNeedOptionalItem = new List<int>();

        public Button craftButton;

        /// <summary>
        /// CraftData is not a MonoBehaviour, so Unity does not call this Update; it runs only when
        /// called directly, and it uses craftButton rather than craftButtonList.
        /// </summary>
        public void Update()
        {
            if (this.isCraftable)
            {
                this.craftButton.GetComponent<CanvasGroup>().alpha = 1f;
                this.craftButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
                this.craftButton.GetComponent<CanvasGroup>().interactable = true;
            }
            else
            {
                this.craftButton.GetComponent<CanvasGroup>().alpha = 0f;
                this.craftButton.GetComponent<CanvasGroup>().blocksRaycasts = false;
                this.craftButton.GetComponent<CanvasGroup>().interactable = false;
            }
        }
    }

    [Serializable]
    public class MyItems
    {
        public string itemName;

        public int itemID;

        public int itemCount;

        public Sprite itemIcon;
    }

    [Serializable]
    public class ItemDatabase
    {
        public string itemName;

        public int itemID;

        public Sprite itemIcon;

        /// <summary>
        /// Template entry; the first item added to an empty inventory is this very object.
        /// </summary>
        public MyItems item;
    }
}
