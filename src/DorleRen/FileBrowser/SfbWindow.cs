/*
 * A file browser window: holds its browser and, on Start, has each SfbButton inside hand its button to it.
 */
using UnityEngine;

namespace DorleRen.FileBrowser
{
    public class SfbWindow : MonoBehaviour
    {
        public SfbInternal fileBrowser;

        void Start()
        {
            foreach (SfbButton button in GetComponentsInChildren<SfbButton>(true))
                button.SetListeners();
        }
    }
}
