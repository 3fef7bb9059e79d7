/*
 * The part of the file browser that its window parts call: a button click runs its action, and a click on
 * the disabled window closes the popup that disabled it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DorleRen.FileBrowser
{
    public class SfbInternal : MonoBehaviour
    {
        public GameObject popup;

        public void SetButtonListeners(Button button, SfbButtonAction action)
        {
            button.onClick.AddListener(() =>
            {
                if (action == SfbButtonAction.Close)
                    gameObject.SetActive(false);
            });
        }

        public void ListenerDisabledWindowPanel()
        {
            popup.SetActive(false);
        }
    }
}
