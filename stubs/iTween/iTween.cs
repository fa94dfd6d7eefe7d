// Stand-in for iTween: MoveTo, MoveBy and ScaleTo add an iTween component to the target that moves
// or scales it over frames (scaled time, after an optional delay), then calls the method named by
// "oncomplete" on the components of "oncompletetarget" (or of the target itself), as SendMessage
// would, and removes itself.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutQuart, easeInCubic, easeOutExpo }

    enum Kind { None, MoveTo, MoveBy, ScaleTo }

    // Not serialized: a copy made by Instantiate has no tween and removes itself.
    Kind kind;
    Hashtable args;
    bool islocal, running;
    float time, elapsed;
    EaseType ease;
    Vector3 from, to, moved;

    /// <summary>Pairs of key, value into a Hashtable.</summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0) throw new ArgumentException("iTween.Hash needs key, value pairs");
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Keys: position (Vector3 or Transform), x/y/z, islocal, time, delay, easetype, oncomplete, oncompletetarget.</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }

    /// <summary>Moves by x/y/z (or "amount") in world units. Keys also time, delay, easetype, oncomplete, oncompletetarget.</summary>
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }

    /// <summary>Keys: scale (Vector3 or Transform), x/y/z, time, delay, easetype, oncomplete, oncompletetarget.</summary>
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.ScaleTo, args); }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        if (target == null) throw new ArgumentNullException("target");
        var t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args ?? new Hashtable();
        t.islocal = t.args["islocal"] is bool b && b;
        t.time = Num(t.args, "time", 1f);
        t.elapsed = -Num(t.args, "delay", 0f);
        object e = t.args["easetype"];
        EaseType parsed;
        t.ease = e is EaseType et ? et : e is string s && Enum.TryParse(s, true, out parsed) ? parsed : EaseType.easeOutExpo;
    }

    static float Num(Hashtable args, string key, float fallback)
    {
        object v = args[key];
        return v == null ? fallback : Convert.ToSingle(v, CultureInfo.InvariantCulture);
    }

    Vector3 Current
    {
        get
        {
            if (kind == Kind.ScaleTo) return transform.localScale;
            return islocal ? transform.localPosition : transform.position;
        }
        set
        {
            if (kind == Kind.ScaleTo) transform.localScale = value;
            else if (islocal) transform.localPosition = value;
            else transform.position = value;
        }
    }

    // The goal: the given vector (or transform's), with any x/y/z given overriding its parts.
    Vector3 Goal(string key, Vector3 start)
    {
        Vector3 g = start;
        object v = args[key];
        if (v is Vector3 vec) g = vec;
        else if (v is Transform tr) g = kind == Kind.ScaleTo ? tr.localScale : islocal ? tr.localPosition : tr.position;
        if (args.ContainsKey("x")) g.x = Num(args, "x", 0f);
        if (args.ContainsKey("y")) g.y = Num(args, "y", 0f);
        if (args.ContainsKey("z")) g.z = Num(args, "z", 0f);
        return g;
    }

    void Update()
    {
        if (kind == Kind.None) { Destroy(this); return; }
        elapsed += Time.deltaTime;
        if (elapsed < 0f) return;
        if (!running)
        {
            running = true;
            from = Current;
            if (kind == Kind.MoveTo) to = Goal("position", from);
            else if (kind == Kind.ScaleTo) to = Goal("scale", from);
            else to = args["amount"] is Vector3 a ? a : Goal("none", Vector3.zero);
        }
        float t = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
        float e = Ease(ease, t);
        if (kind == Kind.MoveBy)
        {
            // Moves by the eased share of the amount since the last frame, so other moves add up.
            Vector3 now = to * e;
            transform.position = transform.position + (now - moved);
            moved = now;
        }
        else Current = from + (to - from) * e;
        if (t < 1f) return;
        kind = Kind.None;
        Destroy(this);
        Complete();
    }

    void Complete()
    {
        string method = args["oncomplete"] as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
        if (receiver == null) return;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        foreach (MonoBehaviour c in receiver.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = c.GetType().GetMethod(method, flags, null, Type.EmptyTypes, null);
            if (m == null) continue;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeOutQuart: { float u = 1f - t; return 1f - u * u * u * u; }
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            default: return t;
        }
    }
}
