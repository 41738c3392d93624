// Replacement for Skyscraper Essentials' panel motion (outside code that can't be had here): Open shows the panel.
// The menu scripts use the class with and without the namespace, as the package made it visible to them.
global using SkyscraperEssentials;
using UnityEngine;

namespace SkyscraperEssentials
{
    public class EMOpenCloseMotion : MonoBehaviour
    {
        public void Open(bool instant)
        {
            gameObject.SetActive(true);
            CanvasGroup group = GetComponent<CanvasGroup>();
            if (group != null)
            {
                group.alpha = 1;
                group.interactable = true;
                group.blocksRaycasts = true;
            }
        }
    }
}
