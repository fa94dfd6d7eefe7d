// Stand-in for LeanTween: real tweens of a GameObject's scale (localScale) or position over frames,
// run by a runner component (created on first use, kept across scenes, remade after it is
// destroyed), then the completion callback. Tweens whose object is destroyed are dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInBack, easeOutBack }

public class LTDescr
{
    internal GameObject target;
    internal bool isMove, started;
    internal Vector3 from, to;
    internal float time, elapsed;
    internal bool useEstimatedTime;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    /// <summary>true: runs on unscaled time, so it also plays while Time.timeScale is 0.</summary>
    public LTDescr setUseEstimatedTime(bool useEstimatedTime) { this.useEstimatedTime = useEstimatedTime; return this; }

    Vector3 Current { get { return isMove ? target.transform.position : target.transform.localScale; } }

    // Advances by dt; answers true when finished.
    internal bool Step(float dt)
    {
        if (!started) { from = Current; started = true; }
        elapsed += dt;
        float t = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
        Vector3 v = from + (to - from) * Ease(ease, t);
        if (isMove) target.transform.position = v; else target.transform.localScale = v;
        return t >= 1f;
    }

    static float Ease(LeanTweenType type, float t)
    {
        const float c1 = 1.70158f, c3 = c1 + 1f;
        switch (type)
        {
            case LeanTweenType.easeInBack: return c3 * t * t * t - c1 * t * t;
            case LeanTweenType.easeOutBack: { float u = t - 1f; return 1f + c3 * u * u * u + c1 * u * u; }
            default: return t;
        }
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTweenRunner runner;

    /// <summary>Scales gameObject's localScale to `to` over time seconds.</summary>
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, false, to, time); }

    /// <summary>Moves gameObject's world position to `to` over time seconds.</summary>
    public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, true, to, time); }

    static LTDescr Add(GameObject go, bool isMove, Vector3 to, float time)
    {
        if (go == null) throw new ArgumentNullException("gameObject");
        if (runner == null)
        {
            tweens.Clear();   // the old runner went with a host reset, and its tweens' objects with it
            var host = new GameObject("LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(host);
            runner = host.AddComponent<LeanTweenRunner>();
        }
        var d = new LTDescr { target = go, isMove = isMove, to = to, time = time };
        tweens.Add(d);
        return d;
    }

    internal static void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!tweens.Contains(d)) continue;
            if (d.target == null) { tweens.Remove(d); continue; }
            if (!d.Step(d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime)) continue;
            tweens.Remove(d);
            d.onComplete?.Invoke();
        }
    }
}

class LeanTweenRunner : MonoBehaviour
{
    void Update() { LeanTween.Update(); }
}
