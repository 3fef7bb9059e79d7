// Stand-in for Unity's legacy Animation component (no Unity here): named clip states whose time the frame loop
// advances by speed; Once stops and rewinds a state at the clip's end, Loop lets time run on. No pose is sampled.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float time, speed = 1f;
        public bool enabled;
        public WrapMode wrapMode;
        public float length { get { return clip.length; } }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();

        static Animation() { Engine.FrameHooks += Tick; }

        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.Add(new AnimationState { clip = clip, name = newName });
        }

        public bool Play(string name)
        {
            var state = this[name];
            if (state == null) return false;
            foreach (var s in states) s.enabled = s == state;
            return true;
        }

        // Blending is not modelled: the faded-in state plays and the others stop.
        public void CrossFade(string name) { Play(name); }

        static void Tick()
        {
            foreach (var a in FindObjectsOfType<Animation>())
                if (a.isActiveAndEnabled)
                    foreach (var s in a.states.Where(s => s.enabled))
                    {
                        s.time += s.speed * Time.deltaTime;
                        if (s.wrapMode != WrapMode.Loop && s.time >= s.length) { s.enabled = false; s.time = 0f; }
                    }
        }
    }
}
