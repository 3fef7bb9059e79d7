/*
 * Catches pointer input over the disabled window. Empty down, up and drag handlers keep those
 * events from bubbling to parent handlers, and a click calls the file browser's
 * ListenerDisabledWindowPanel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace DorleRen.FileBrowser
{
    public class SfbDisabledWindowOverlay : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        SfbInternal fileBrowser;


        void Start()
        {
            // Found once, at Start, through the enclosing SfbWindow.
            fileBrowser = GetComponentInParent<SfbWindow>().fileBrowser;
        }

       
        public void OnPointerDown(PointerEventData eventData)
        {
        }

        public void OnPointerUp(PointerEventData eventData)
        {
        }

        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            fileBrowser.ListenerDisabledWindowPanel();
        }
    }
}
