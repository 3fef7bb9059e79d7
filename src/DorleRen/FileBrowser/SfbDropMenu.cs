/*
 * A drop menu: its items hand themselves over when clicked, and the menu shows the chosen one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DorleRen.FileBrowser
{
    public class SfbDropMenu : MonoBehaviour
    {
        public Text label;
        public SfbDropMenuItem selected;

        public void ClickItem(SfbDropMenuItem item)
        {
            selected = item;
            label.text = item.text;
        }
    }
}
