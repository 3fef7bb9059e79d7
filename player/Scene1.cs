// Scene 1, the viewer (scene 2, the phone scene, is the same). Each part of the viewer adds its objects in its own file.
using UnityEngine;

namespace Player
{
    public static partial class Scene1
    {
        public static void Build()
        {
            BuildCamera();
            BuildModel();
            BuildSelection();
            BuildSearch();
            BuildSaveState();
            BuildLook();
            BuildAnimation();
            BuildHelp();
        }

        static partial void BuildCamera();
        static partial void BuildModel();
        static partial void BuildSelection();
        static partial void BuildSearch();
        static partial void BuildSaveState();
        static partial void BuildLook();
        static partial void BuildAnimation();
        static partial void BuildHelp();
    }
}
