// Stand-in for Unity's Animator and CharacterController (no Unity here): no clips are played; the animator keeps its
// parameters and the time since its current state was entered (one second a clip), the controller its velocity.
using System.Collections.Generic;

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
}
