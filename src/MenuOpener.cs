/*
 * SetMenu flips a shared open flag and applies it to every listed CanvasGroup, making all of them
 * visible and interactive together or hiding them and letting clicks pass through.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOpener : MonoBehaviour
{
    public CanvasGroup[] _canvases;
    bool _isOpen;

	// Use this for initialization
	void Start ()
    {
       
    }

    // Update is called once per frame
    void Update ()
    {
			
	}


    public void SetMenu()
    {
        _isOpen = !_isOpen;

        if(_isOpen)
        {
            foreach (var item in _canvases)
            {
                item.alpha = 1;
                item.interactable = true;
                item.blocksRaycasts = true;
            }
        }
        else
        {
            foreach (var item in _canvases)
            {
                item.alpha = 0;
                item.interactable = false;
                item.blocksRaycasts = false;
            }
        }
    }
}
