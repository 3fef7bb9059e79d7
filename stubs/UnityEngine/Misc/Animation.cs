// Stand-in for Unity's Animation, Animator and CharacterController (no Unity here). The animator plays no clips: it keeps
// its parameters and the time since its current state was entered (one second a clip), the controller its velocity.
// Animation holds named clip states whose time the frame loop advances by speed; Once stops and rewinds a state at the
// clip's end, Loop lets time run on. No pose is sampled.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        float stateStart = float.NegativeInfinity;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = Time.time - stateStart };
        }
        public void CrossFade(string stateName, float normalizedTransitionDuration) { stateStart = Time.time; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && (bool)v; }
    }

    public class CharacterController : Collider
    {
        public Vector3 velocity { get; set; }
        internal override bool Intersect(Ray local, out float t, out Vector3 normal) { t = 0f; normal = Vector3.zero; return false; }
    }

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
