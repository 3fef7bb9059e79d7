/*
 * On Start, each item finds the nearest SfbDropMenu above it and adds a click listener that passes
 * the item itself to that menu's ClickItem.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DorleRen.FileBrowser
{
    [RequireComponent(typeof(Button))]
    public class SfbDropMenuItem : UnityEngine.MonoBehaviour
    {
        SfbDropMenu parent;

        public string text = string.Empty;

        // Use this for initialization
        void Start()
        {
            parent = GetComponentInParent<SfbDropMenu>();

            GetComponent<Button>().onClick.AddListener(this.Click);
        }

        private void Click()
        {
            parent.ClickItem(this);
        }
    }
}
