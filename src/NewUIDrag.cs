/*
 * Drag-and-drop for an inventory item. While dragged, the item follows the pointer under the hot
 * bar panel; on release it stays there only if it is near a slot, and otherwise it goes back to
 * the drag panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NewUIDrag : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    public GameObject _canvas;
    public Vector3 oldPos;

    public GameObject[] slotList;

    public GameObject draggingItem;

    public int siblingIndex;

    public GameObject dragPanel;
    public GameObject hotBarPanel;

	// Use this for initialization
	void Start ()
    {
        _canvas = GameObject.Find("Canvas");
        // Start stores the local position and sibling index that a failed drop restores.
        oldPos = transform.localPosition;
        siblingIndex = transform.GetSiblingIndex();
    }

    public void OnBeginDrag(PointerEventData data)
    {
        siblingIndex = gameObject.transform.GetSiblingIndex();
        draggingItem = gameObject;
    }

    public void OnDrag(PointerEventData data)
    {
        transform.position = Input.mousePosition;
        // Reparenting to the hot bar makes the slot distance check in OnEndDrag compare anchored
        // positions within the same panel.
        transform.SetParent(hotBarPanel.transform);
    }

    public void OnEndDrag(PointerEventData data)
    {
        // The item snaps back unless it lies within 3 units of any slot, judged by anchored
        // position.
        bool nearSlot = false;
        for (int i=0; i<slotList.Length; i++)
        {
            if (Vector3.Distance(slotList[i].GetComponent<RectTransform>().anchoredPosition , 
                draggingItem.GetComponent<RectTransform>().anchoredPosition) < 3)
            {
                print("saasasasa");
                nearSlot = true;
            }
        }
        if (!nearSlot)
        {
            // The parent is restored before localPosition, because oldPos was recorded relative to
            // dragPanel. The sibling index is then restored so the item keeps its place in the
            // panel's order.
            gameObject.transform.SetParent(dragPanel.transform);
            transform.localPosition = oldPos;
            gameObject.transform.SetSiblingIndex(siblingIndex);
        }
    }


    // Update is called once per frame
    void Update () {
		
	}
}
