// Stand-in for Unity's SceneManager (no Unity here): the host registers each build scene as code that builds it.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active = new Scene { buildIndex = -1, name = "" };


        // Host side: the build settings' scene list.
        public static void Register(string name, Action build) { scenes.Add((name, build)); }
        public static void ClearRegistered() { scenes.Clear(); active = new Scene { buildIndex = -1, name = "" }; }

        public static Scene GetActiveScene() { return active; }

        /// <summary>
        /// Outside a frame the scene is rebuilt before this returns, and inside one it waits for
        /// Engine.AfterFrame; Unity's LoadScene always finishes in the next frame.
        /// </summary>
        public static void LoadScene(int index)
        {
            if (Engine.InFrame) { Engine.AfterFrame(() => LoadScene(index)); return; }
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Engine.Clear(false);
            active = new Scene { buildIndex = index, name = scenes[index].name };
            Debug.Log("[LoadScene] " + index + " " + scenes[index].name);
            Engine.BeginLoad();
            try { scenes[index].build(); }
            finally { Engine.EndLoad(); }
        }
        public static void LoadScene(string name)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            LoadScene(i);
        }
    }
}
