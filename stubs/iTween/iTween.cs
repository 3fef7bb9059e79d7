// Stand-in for the iTween asset (no Unity here), written from its callers: a component on the tweened object that moves
// its position, rotation or a float value on the frame loop with an ease, sends its callbacks by message and removes itself.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.StandIn;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only three ease types exist here; the iTween asset offers many more.
    /// </summary>
    public enum EaseType { easeOutExpo, easeInOutCubic, linear }

    string kind, tweenName;
    Hashtable args;
    bool local;
    float time, elapsed;
    EaseType ease;
    Vector3 from3, to3;
    float fromF, toF;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
    public static void LookTo(GameObject target, Hashtable args) { Launch(target, args, "look"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

    public static void Stop() { StopWhere(t => true); }
    public static void StopByName(string name) { StopWhere(t => t.tweenName == name); }

    static void StopWhere(Func<iTween, bool> match)
    {
        foreach (var go in Engine.AllGameObjects())
            foreach (var t in go.GetComponents<iTween>())
                if (match(t)) t.Halt();
    }

    // A new tween of the same kind replaces the one running on the object; value tweens run side by side.
    static void Launch(GameObject go, Hashtable args, string kind)
    {
        if (kind != "value")
            foreach (var old in go.GetComponents<iTween>())
                if (old.kind == kind) old.Halt();
        var t = go.AddComponent<iTween>();
        var tr = go.transform;
        t.kind = kind;
        t.args = args;
        t.tweenName = args["name"] as string;
        // Only the keys read in this method and by Callback are used; the asset's keys such as
        // delay and looptype are ignored here.
        t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        t.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
        t.local = kind != "look" && args.ContainsKey("islocal") && (bool)args["islocal"];
        if (kind == "value")
        {
            t.fromF = Convert.ToSingle(args["from"]);
            t.toF = Convert.ToSingle(args["to"]);
        }
        else if (kind == "move")
        {
            t.from3 = t.local ? tr.localPosition : tr.position;
            t.to3 = (Vector3)args["position"];
        }
        else
        {
            t.from3 = t.local ? tr.localEulerAngles : tr.eulerAngles;
            t.to3 = kind == "rotate" ? (Vector3)args["rotation"]
                : Quaternion.LookRotation(((Transform)args["looktarget"]).position - tr.position).eulerAngles;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        if (p > 0.9999f) p = 1f;
        float e = Ease(p);
        var tr = transform;
        if (kind == "value")
            Callback("onupdate", Mathf.LerpUnclamped(fromF, toF, e));
        else if (kind == "move")
        {
            var v = Vector3.LerpUnclamped(from3, to3, e);
            if (local) tr.localPosition = v; else tr.position = v;
        }
        else
        {
            var v = new Vector3(Mathf.LerpAngle(from3.x, to3.x, e), Mathf.LerpAngle(from3.y, to3.y, e), Mathf.LerpAngle(from3.z, to3.z, e));
            if (local) tr.localEulerAngles = v; else tr.eulerAngles = v;
        }
        if (p < 1f || !enabled) return;
        Halt();
        Callback("oncomplete", null);
    }

    float Ease(float p)
    {
        if (ease == EaseType.linear || p >= 1f) return p;
        if (ease == EaseType.easeInOutCubic) return p < 0.5f ? 4f * p * p * p : 1f - Mathf.Pow(2f - 2f * p, 3f) / 2f;
        return 1f - Mathf.Pow(2f, -10f * p);
    }

    void Callback(string key, object value)
    {
        if (!(args[key] is string method)) return;
        var target = args[key + "target"] as GameObject ?? gameObject;
        target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }

    void Halt()
    {
        enabled = false;
        Destroy(this);
    }
}
