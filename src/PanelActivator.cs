/*
 * Toggles two UI panels through CanvasGroup settings each frame. PanelAc flips the drag-drop panel
 * and the static canMove flag, which Builder checks before handling any input. PanelParent flips
 * the bag panel.
 */
using UnityEngine;

public class PanelActivator : MonoBehaviour {

    public GameObject dragDropPanel;
    public bool isDragDrop;
    public GameObject parentPanel;
    public bool isPanelParent;

    /// <summary>
    /// The flag is static, so every instance and Builder share it; toggling PanelAc on any instance
    /// freezes player interaction.
    /// </summary>
    public static bool canMove = true;
	// Use this for initialization
	void Start () {
		
	}


    public void PanelAc()
    {
        isDragDrop = !isDragDrop;
        if (isDragDrop)
        {
            canMove = false;
        }
        else
        {
            canMove = true;
        }
    }
    public void PanelParent()
    {
        isPanelParent = !isPanelParent;
    }


    // Update is called once per frame
    void Update () {

        // The object named "Bag" drives only parentPanel, and every other instance drives only
        // dragDropPanel, so each instance needs the matching panel assigned.
        if (transform.name == "Bag")
        {
            if(isPanelParent == true)
            {
                parentPanel.GetComponent<CanvasGroup>().alpha = 1 ;
                parentPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
                parentPanel.GetComponent<CanvasGroup>().interactable = true;
            }
            else
            {
                parentPanel.GetComponent<CanvasGroup>().alpha = 0;
                parentPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
                parentPanel.GetComponent<CanvasGroup>().interactable = false;
            }

        }
        else
        {
            if (isDragDrop == true)
            {
                dragDropPanel.GetComponent<CanvasGroup>().alpha = 1;
                dragDropPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
                dragDropPanel.GetComponent<CanvasGroup>().interactable = true;
            }
            else
            {
                dragDropPanel.GetComponent<CanvasGroup>().alpha = 0;
                dragDropPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
                dragDropPanel.GetComponent<CanvasGroup>().interactable = false;
            }
        }
	}
}
