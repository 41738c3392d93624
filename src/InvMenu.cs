using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InvMenu : MonoBehaviour
{
    public Canvas parentCanvas;

    private Vector3 screenPoint;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 pos;
        // Maps the pointer into canvas space and back to world space, so the menu follows the
        // pointer; worldCamera is null for an overlay canvas.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out pos);
        transform.position = parentCanvas.transform.TransformPoint(pos);
 
    }
}
