// Stand-in for Unity's UnityEngine.Events (no Unity here): persistent listeners (what a scene wires in the
// inspector, by target and method name, mutable through SetPersistentListenerState) and runtime listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

    public sealed class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
        public bool hasArgument;
        public UnityEventCallState callState = UnityEventCallState.RuntimeOnly;
    }

    public abstract class UnityEventBase
    {
        internal List<PersistentCall> persistent = new List<PersistentCall>();
        protected List<Delegate> runtime = new List<Delegate>();

        public void SetPersistentListenerState(int index, UnityEventCallState state) { persistent[index].callState = state; }

        // Scene side: what the inspector wires. With no argument the method gets the event's own value, if it takes one.
        public void AddPersistentListener(Object target, string methodName) { persistent.Add(new PersistentCall { target = target, methodName = methodName }); }
        public void AddPersistentListener(Object target, string methodName, object argument)
        {
            persistent.Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = true });
        }

        protected void InvokeAll(object[] args)
        {
            foreach (var call in persistent.ToList())
            {
                if (call.callState == UnityEventCallState.Off || !call.target) continue;
                var target = call.target;
                object value = call.hasArgument ? call.argument : (args.Length > 0 ? args[0] : null);
                var m = FindMethod(target.GetType(), call.methodName, call.hasArgument || args.Length > 0 ? 1 : 0);
                if (m == null) { Debug.LogError("UnityEvent: no method " + call.methodName + " on " + target.GetType().Name); continue; }
                Messages.Call(target, m, m.GetParameters().Length == 0 ? null : value);
            }
            // Runtime listeners run through DynamicInvoke, so an exception they throw arrives
            // wrapped in a TargetInvocationException, where Unity lets the listener's own
            // exception through.
            foreach (var d in runtime.ToList()) d.DynamicInvoke(args);
        }

        static MethodInfo FindMethod(Type type, string name, int args)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderBy(x => Math.Abs(x.GetParameters().Length - args)).FirstOrDefault();
                if (m != null) return m;
                var p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) return p.SetMethod;
            }
            return null;
        }

        // Instantiate copies the persistent calls, pointing targets inside the copied tree at the copies.
        internal UnityEventBase CloneRemapped(Dictionary<object, object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.runtime = new List<Delegate>();
            copy.persistent = persistent.Select(c => new PersistentCall
            {
                target = c.target != null && map.TryGetValue(c.target, out var t) ? (Object)t : c.target,
                methodName = c.methodName, argument = Object.RemapValue(c.argument, map), hasArgument = c.hasArgument, callState = c.callState
            }).ToList();
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// Only AddListener and Invoke; Unity also has RemoveListener and RemoveAllListeners, which
        /// this stub lacks.
        /// </summary>
        public void AddListener(UnityAction call) { runtime.Add(call); }
        public void Invoke() { InvokeAll(new object[0]); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { runtime.Add(call); }
        public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }); }
    }
}
