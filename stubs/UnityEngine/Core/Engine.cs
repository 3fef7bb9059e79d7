// Stand-in for the Unity player loop (no Unity here): the objects of the loaded scenes, the frame step,
// lifecycle calls, coroutines, Invoke and end-of-frame Destroy. The host (player/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<CoroutineRun> coroutines = new List<CoroutineRun>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float time)> pendingDestroy = new List<(Object, float)>();

        public static float FixedStep = 0.02f;

        internal static void Register(GameObject go)
        {
            Walk(go, g => { g.inScene = true; if (!objects.Contains(g)) objects.Add(g); });
        }

        // While a scene is being built, objects are neither woken nor enabled; EndLoad does it for all, as a scene load does.
        public static bool Loading { get; private set; }
        public static void BeginLoad() { Loading = true; }
        public static void EndLoad()
        {
            Loading = false;
            foreach (var root in Roots().ToList()) if (!root.destroyed) ApplyActivation(root, null);
        }
        internal static IEnumerable<GameObject> AllGameObjects() { return objects.Where(g => !g.destroyed).ToList(); }
        internal static IEnumerable<GameObject> Roots() { return AllGameObjects().Where(g => g.transform.parent == null); }
        public static IEnumerable<GameObject> SceneRoots() { return Roots(); }

        // The active state of the object and its subtree before a change, to send OnEnable/OnDisable after it.
        internal static Dictionary<GameObject, bool> ActiveStates(GameObject go)
        {
            var d = new Dictionary<GameObject, bool>();
            Walk(go, g => d[g] = g.activeInHierarchy);
            return d;
        }
        static void Walk(GameObject go, Action<GameObject> a)
        {
            a(go);
            foreach (Transform c in go.transform) Walk(c.gameObject, a);
        }

        internal static void ApplyActivation(GameObject go, Dictionary<GameObject, bool> before)
        {
            var turnedOn = new List<GameObject>();
            var turnedOff = new List<GameObject>();
            Walk(go, g =>
            {
                bool was = before != null && before.TryGetValue(g, out var b) && b;
                bool now = g.activeInHierarchy;
                if (now && !was) turnedOn.Add(g);
                if (!now && was) turnedOff.Add(g);
            });
            foreach (var g in turnedOff)
            {
                StopCoroutines(g);
                foreach (var c in g.components.ToList())
                    if (c is Behaviour b && b.enabled && c.awoken) Call(c, "OnDisable");
            }
            foreach (var g in turnedOn)
                foreach (var c in g.components.ToList())
                {
                    if (!g.activeInHierarchy) break;
                    if (!c.awoken) Wake(c);
                    else if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
                }
        }

        // Awake (once), then OnEnable, as when a component first becomes active.
        internal static void Wake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            Call(c, "Awake");
            if (c is Behaviour be && be.enabled && c.gameObject.activeInHierarchy && !c.destroyed) Call(c, "OnEnable");
        }

        public static object Call(Component c, string method)
        {
            if (!(c is MonoBehaviour) && !(c is Behaviour)) return null;
            var m = Messages.Find(c.GetType(), method, 0);
            return m == null ? null : Messages.Call(c, m, null);
        }

        static bool Runs(Component c)
        {
            return !c.destroyed && c.awoken && c is MonoBehaviour mb && mb.enabled && c.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToList())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToList())
                        if (Runs(c)) list.Add((MonoBehaviour)c);
            return list;
        }

        // Calls Start on the scripts that have not started yet.
        public static void RunStarts()
        {
            foreach (var c in Live())
            {
                if (c.started || !Runs(c)) continue;
                c.started = true;
                var r = Call(c, "Start");
                if (r is IEnumerator e) StartCoroutine(c, e, "Start");
            }
        }

        // One frame: Start, FixedUpdate, Update, coroutines and Invoke, LateUpdate, end of frame, Destroy.
        public static bool InFrame { get; private set; }
        static readonly List<Action> afterFrame = new List<Action>();
        internal static void AfterFrame(Action a) { afterFrame.Add(a); }

        public static void Step()
        {
            InFrame = true;
            try { Frame(); }
            finally { InFrame = false; }
            var later = afterFrame.ToList();
            afterFrame.Clear();
            foreach (var a in later) a();
        }

        static void Frame()
        {
            Time.BeginFrame(FixedStep);
            RunStarts();
            // FixedUpdate runs exactly once per Step here, whereas Unity runs it zero, one or more
            // times per frame, as many times as whole fixed timesteps fit in the time that passed.
            foreach (var c in Live()) if (Runs(c)) Call(c, "FixedUpdate");
            foreach (var c in Live()) if (Runs(c) && c.started) Call(c, "Update");
            FrameHooks?.Invoke();
            RunInvokes();
            RunCoroutines(false);
            foreach (var c in Live()) if (Runs(c) && c.started) Call(c, "LateUpdate");
            RunCoroutines(true);
            FlushDestroy();
            Input.EndFrame();
        }
        public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }

        // Things the stand-in itself moves each frame (tweens, animations, renderer visibility).
        public static event Action FrameHooks;

        // Unloads every object but those kept with DontDestroyOnLoad (or all of them).
        public static void Clear(bool all)
        {
            foreach (var go in AllGameObjects().Where(g => g.transform.parent == null && (all || !g.dontDestroy)).ToList())
                DestroyNow(go);
            objects.RemoveAll(g => g.destroyed);
            if (all) { coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); Loading = false; }
        }

        // ---- coroutines
        public sealed class CoroutineRun : Coroutine
        {
            internal MonoBehaviour Owner;
            internal IEnumerator Root;
            internal string MethodName;
            internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            internal object Waiting;
            internal float WaitUntilTime;
            internal bool Done;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var run = new CoroutineRun { Owner = owner, Root = routine, MethodName = name };
            run.Stack.Push(routine);
            coroutines.Add(run);
            Advance(run);
            return run;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<CoroutineRun, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.Owner == (object)owner && which(c)).ToList()) { c.Done = true; coroutines.Remove(c); }
        }
        static void StopCoroutines(GameObject go)
        {
            foreach (var c in coroutines.Where(c => c.Owner.gameObject == (object)go).ToList()) { c.Done = true; coroutines.Remove(c); }
        }

        static bool Ready(CoroutineRun run, bool endOfFrame)
        {
            var w = run.Waiting;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= run.WaitUntilTime;
            if (w is CoroutineRun other) return other.Done;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            // Any other yielded value, null included, resumes at the next frame's first coroutine
            // pass; a WaitForFixedUpdate or AsyncOperation that is none of the types checked above
            // resumes the same way, while Unity resumes the former right after FixedUpdate and
            // waits on the latter until it is done.
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var run in coroutines.ToList())
            {
                if (run.Done || !coroutines.Contains(run)) continue;
                if (run.Owner == null) { run.Done = true; coroutines.Remove(run); continue; }
                if (Ready(run, endOfFrame)) Advance(run);
            }
        }

        static void Advance(CoroutineRun run)
        {
            while (run.Stack.Count > 0 && !run.Done)
            {
                var e = run.Stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); more = false; run.Stack.Clear(); break; }
                if (run.Done) return;
                if (!more) { run.Stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { run.Stack.Push(nested); continue; }
                run.Waiting = y;
                if (y is WaitForSeconds ws) run.WaitUntilTime = Time.time + ws.seconds;
                if (y is CustomYieldInstruction cy && !cy.keepWaiting) continue;
                return;
            }
            run.Done = true;
            coroutines.Remove(run);
        }

        // Runs frames until the condition holds or the wall-clock limit passes (for downloads).
        public static bool StepUntil(Func<bool> condition, int maxMilliseconds = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(maxMilliseconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) return false;
                Step();
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        // ---- Invoke
        sealed class InvokeEntry { public MonoBehaviour Owner; public string Method; public float Time; public float Repeat; }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = Time.time + delay, Repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }
        static void RunInvokes()
        {
            foreach (var i in invokes.ToList())
            {
                if (!invokes.Contains(i) || Time.time < i.Time) continue;
                if (i.Owner == null) { invokes.Remove(i); continue; }
                if (i.Repeat > 0f) i.Time += i.Repeat; else invokes.Remove(i);
                if (!i.Owner.isActiveAndEnabled && i.Repeat > 0f) continue;
                var m = Messages.Find(i.Owner.GetType(), i.Method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.Owner.GetType().Name + "." + i.Method + " couldn't be called.");
                else Messages.Call(i.Owner, m, null);
            }
        }

        // ---- Destroy
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (delay <= 0f && !(obj is GameObject) && !(obj is Component)) { obj.destroyed = true; return; }
            pendingDestroy.Add((obj, Time.time + delay));
        }
        static void FlushDestroy()
        {
            foreach (var p in pendingDestroy.ToList())
            {
                if (Time.time + 1e-6f < p.time) continue;
                pendingDestroy.Remove(p);
                if (p.obj) DestroyNow(p.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Walk(go, g => all.Add(g));
                bool active = go.activeInHierarchy;
                foreach (var g in all)
                {
                    StopCoroutines(g);
                    foreach (var c in g.components.ToList())
                    {
                        if (active && g.activeInHierarchy && c is Behaviour b && b.enabled && c.awoken) Call(c, "OnDisable");
                    }
                }
                foreach (var g in all)
                    foreach (var c in g.components.ToList())
                    {
                        if (c.awoken) Call(c, "OnDestroy");
                        c.destroyed = true;
                    }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (var g in all) { g.destroyed = true; invokes.RemoveAll(i => i.Owner.gameObject == (object)g); }
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { Debug.LogError("Can't destroy Transform component."); return; }
                if (comp is MonoBehaviour mb) { StopCoroutines(mb, c => true); CancelInvoke(mb, null); }
                if (comp.awoken && comp is Behaviour b && b.enabled && comp.gameObject.activeInHierarchy) Call(comp, "OnDisable");
                if (comp.awoken) Call(comp, "OnDestroy");
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }
    }
}
