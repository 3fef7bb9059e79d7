// Stand-in for Unity's layer names (no Unity here): the built-in layers and the project's own, Body (8) and Isolate (9).
using System;

namespace UnityEngine
{
    public partial struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Body", "Isolate" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }
}
