/*
 * SetListeners hands this button and its inspector-chosen action to the file browser of the
 * enclosing SfbWindow, and does nothing if that window has no browser.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DorleRen.FileBrowser
{
    [RequireComponent(typeof(Button))]

    public class SfbButton : UnityEngine.MonoBehaviour, UnityEngine.EventSystems.IDragHandler
    {

        [SerializeField]
        public SfbButtonAction action;

        public void SetListeners()
        {
            SfbInternal fileBrowser = GetComponentInParent<SfbWindow>().fileBrowser;

            if (fileBrowser == null)
                return;
            fileBrowser.SetButtonListeners(GetComponent<Button>(), action);
        }


        /// <summary>
        /// The handler is empty, but it claims drags that start here, so parent drag handlers never
        /// receive them.
        /// </summary>
        public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
        }
    }
}
