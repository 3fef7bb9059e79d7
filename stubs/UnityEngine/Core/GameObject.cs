// Stand-in for Unity's GameObject (no Unity here): hierarchy, activation, components, messages, lookup.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool dontDestroy;
        internal bool inScene;
        Transform tr;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] types) : this(name, false)
        {
            foreach (var t in types)
                if (t == typeof(RectTransform)) ReplaceTransform(new RectTransform());
            Engine.Register(this);
            if (!Engine.Loading) Activate();
            foreach (var t in types)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            tr = new Transform();
            tr.ResetInstance(this);
            components.Add(tr);
            if (register) { Engine.Register(this); if (!Engine.Loading) Activate(); }
        }

        internal Transform ReplaceTransform(Transform t)
        {
            var old = tr;
            t.ResetInstance(this);
            t.CopyLocal(old);
            t.TakeHierarchy(old);
            components[0] = t;
            tr = t;
            return t;
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept as the layer here; Unity only accepts layers 0 to 31 and logs an error
        /// for others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws for a tag that is not defined
        /// in its tag manager.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value; } }
        public bool activeSelf { get { return activeSelfField; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (var t = tr; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelfField) return false;
                    if (t.parent == null) return t.gameObject.inScene;
                }
                return true;
            }
        }
        /// <summary>
        /// Always the active scene here; Unity gives the scene the object belongs to, which
        /// differs, for example, for objects kept with DontDestroyOnLoad.
        /// </summary>
        public Scene scene { get { return SceneManager.GetActiveScene(); } }


        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            var before = Engine.ActiveStates(this);
            activeSelfField = value;
            Engine.ApplyActivation(this, before);
        }

        internal void Activate() { Engine.ApplyActivation(this, null); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(tr is RectTransform)) return ReplaceTransform(new RectTransform());
                return tr;
            }
            if (type.IsAbstract) { Debug.LogError("Cannot add component of type '" + type.Name + "' because it is abstract."); return null; }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            // Nothing here checks DisallowMultipleComponent, so a second instance of such a type
            // is added, where Unity refuses it.
            var c = (Component)Activator.CreateInstance(type, true);
            c.ResetInstance(this);
            components.Add(c);
            if (activeInHierarchy && !Engine.Loading) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }
        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public Component GetComponentInChildren(Type type) { return (Component)Descend(this, type, false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Descend(this, typeof(T), includeInactive).Cast<T>().ToArray(); }
        public void GetComponentsInChildren<T>(List<T> result) { result.Clear(); result.AddRange(GetComponentsInChildren<T>()); }
        public T GetComponentInParent<T>() { return GetComponentsInParent<T>(false).FirstOrDefault(); }
        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var list = new List<T>();
            for (var t = tr; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        static IEnumerable<object> Descend(GameObject go, Type type, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) yield break;
            foreach (var c in go.components)
                if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            foreach (Transform child in go.transform)
                foreach (var c in Descend(child.gameObject, type, includeInactive)) yield return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = false;
            foreach (var go in Descend(this, typeof(Transform), false).Cast<Transform>().Select(t => t.gameObject).ToList())
                any |= Messages.Send(go, methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (var root in Engine.Roots())
                {
                    if (root.name != rootName || !root.activeInHierarchy) continue;
                    var t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                if (!name.StartsWith("/"))
                    foreach (var go in Engine.AllGameObjects())
                    {
                        if (!go.activeInHierarchy) continue;
                        var t = go.transform.Find(name);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return Engine.AllGameObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined just gives an empty array here, unlike Unity, which
            // throws.
            return Engine.AllGameObjects().Where(g => g.tagName == tag && g.activeInHierarchy).ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
