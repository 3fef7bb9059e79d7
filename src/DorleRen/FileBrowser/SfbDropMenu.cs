/*
 * A drop menu: its items hand themselves over when clicked, and the menu keeps the chosen one.
 */
using UnityEngine;

namespace DorleRen.FileBrowser
{
    public class SfbDropMenu : MonoBehaviour
    {
        public SfbDropMenuItem selected;

        public void ClickItem(SfbDropMenuItem item)
        {
            selected = item;
        }
    }
}
