// Stand-in for Unity's renderer visibility callbacks (no Unity here):
// each frame a renderer whose bounds have left every enabled camera's view gets OnBecameInvisible.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public partial class Renderer
    {
        static readonly HashSet<Renderer> seen = new HashSet<Renderer>();

        static Renderer() { Engine.FrameHooks += CheckVisibility; }

        static void CheckVisibility()
        {
            var cameras = Camera.allCameras;
            foreach (var r in FindObjectsOfType<Renderer>())
            {
                if (!r.enabled) continue;
                bool sees = false;
                foreach (var c in cameras) sees |= c.enabled && c.Sees(r.bounds);
                r.isVisible = sees;
                if (sees) seen.Add(r);
                else if (seen.Remove(r)) r.gameObject.SendMessage("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
            }
            seen.RemoveWhere(r => r == null);
        }
    }
}
