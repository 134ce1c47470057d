// Stand-in for the iTween library: MoveTo, ScaleTo, FadeTo and Stop as tween components that really animate their object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuart, easeOutExpo, easeInOutBack }
    public enum LoopType { none, loop, pingPong }

    string type;                      // "move", "scale" or "color" (FadeTo), as iTween names its tween types
    Hashtable args;
    float time, delay, waited, elapsed;
    EaseType ease = EaseType.easeOutExpo;
    LoopType loop = LoopType.none;
    bool islocal, ignoreTimeScale, running, started, reverse, stopped;

    Vector3[] points;                 // move: the path (two points for x/y/z); scale: from and to
    float toAlpha;                    // color
    List<SpriteRenderer> sprites;
    List<UIWidget> widgets;
    List<float> spriteAlphas, widgetAlphas;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "color", args); }

    public static void Stop(GameObject target)
    {
        Stop(target, "");
    }

    // Removes the object's tweens whose type starts with the given one ("fade" stands for "color").
    public static void Stop(GameObject target, string type)
    {
        if (target == null) return;
        type = type.ToLowerInvariant() == "fade" ? "color" : type.ToLowerInvariant();
        foreach (iTween tween in target.GetComponents<iTween>())
            if (tween.type.StartsWith(type)) tween.Dispose();
    }

    static void Launch(GameObject target, string type, Hashtable args)
    {
        if (target == null) return;
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.args = args;
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        if (args.ContainsKey("easetype")) tween.ease = (EaseType)args["easetype"];
        if (args.ContainsKey("looptype")) tween.loop = (LoopType)args["looptype"];
        tween.islocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
    }

    void Update()
    {
        if (stopped) return;
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!running)
        {
            waited += dt;
            if (waited < delay) return;
            dt = waited - delay;
            BeginCycle();
        }
        elapsed += dt;
        float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(reverse ? 1f - p : p);
        if (p >= 1f) EndCycle();
    }

    void BeginCycle()
    {
        running = true;
        elapsed = 0f;
        if (!started)
        {
            started = true;
            foreach (iTween other in GetComponents<iTween>())
                if (other != this && other.type == type && other.running) other.Dispose();
            TakeStartValues();
        }
        CallBack("onstart");
    }

    void EndCycle()
    {
        running = false;
        waited = 0f;
        Apply(reverse ? 0f : 1f, true);
        if (loop == LoopType.none) Dispose();
        else if (loop == LoopType.loop) Apply(0f, true);
        else reverse = !reverse;
        CallBack("oncomplete");
    }

    void Dispose()
    {
        stopped = true;
        enabled = false;
        Destroy(this);
    }

    void CallBack(string name)
    {
        string method = args[name] as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject target = args[name + "target"] as GameObject;
        if (target == null) target = gameObject;
        target.SendMessage(method, args[name + "params"], SendMessageOptions.DontRequireReceiver);
    }

    // The start values are the object's when the tween first begins (after its delay); a path starts at its first point.
    void TakeStartValues()
    {
        if (type == "move")
        {
            if (args["path"] is Vector3[] path && path.Length > 0)
            {
                points = (Vector3[])path.Clone();
                if (points.Length == 1) points = new[] { Position, points[0] };
            }
            else
            {
                Vector3 from = Position;
                Vector3 to = args["position"] is Vector3 pos ? pos : from;
                points = new[] { from, Override(to) };
            }
        }
        else if (type == "scale")
        {
            Vector3 from = transform.localScale;
            Vector3 to = args["scale"] is Vector3 s ? s : from;
            points = new[] { from, Override(to) };
        }
        else
        {
            toAlpha = Convert.ToSingle(args.ContainsKey("a") ? args["a"] : args.ContainsKey("alpha") ? args["alpha"] : 0f);
            sprites = new List<SpriteRenderer>(GetComponentsInChildren<SpriteRenderer>(true));
            widgets = new List<UIWidget>(GetComponentsInChildren<UIWidget>(true));
            spriteAlphas = sprites.ConvertAll(s => s.color.a);
            widgetAlphas = widgets.ConvertAll(w => w.color.a);
        }
    }

    Vector3 Override(Vector3 v)
    {
        if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
        return v;
    }

    Vector3 Position
    {
        get { return islocal ? transform.localPosition : transform.position; }
        set { if (islocal) transform.localPosition = value; else transform.position = value; }
    }

    // p is the linear progress 0..1; the ends are set exactly.
    void Apply(float p, bool exact = false)
    {
        float e = exact ? p : Ease(ease, p);
        if (type == "move") Position = PointOnPath(e);
        else if (type == "scale") transform.localScale = Vector3.LerpUnclamped(points[0], points[1], e);
        else
        {
            for (int i = 0; i < sprites.Count; i++)
                if (sprites[i] != null) { Color c = sprites[i].color; c.a = Mathf.LerpUnclamped(spriteAlphas[i], toAlpha, e); sprites[i].color = c; }
            for (int i = 0; i < widgets.Count; i++)
                if (widgets[i] != null) { Color c = widgets[i].color; c.a = Mathf.LerpUnclamped(widgetAlphas[i], toAlpha, e); widgets[i].color = c; }
        }
    }

    // Along the points, each segment taking an equal share of the time.
    Vector3 PointOnPath(float e)
    {
        int segments = points.Length - 1;
        if (segments < 1) return points[0];
        float s = Mathf.Clamp(e * segments, -1f, segments + 1f);
        int i = Mathf.Clamp((int)Mathf.Floor(s), 0, segments - 1);
        return Vector3.LerpUnclamped(points[i], points[i + 1], s - i);
    }

    static float Ease(EaseType ease, float p)
    {
        switch (ease)
        {
            case EaseType.easeInOutQuart: return p < 0.5f ? 8f * p * p * p * p : 1f - 8f * Mathf.Pow(1f - p, 4f);
            case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * p);
            case EaseType.easeInOutBack:
                const float s = 1.70158f * 1.525f;
                float q = p * 2f;
                if (q < 1f) return 0.5f * q * q * ((s + 1f) * q - s);
                q -= 2f;
                return 0.5f * (q * q * ((s + 1f) * q + s) + 2f);
            default: return p;
        }
    }
}
