// Replacement of the iTween library: MoveTo, ScaleTo, FadeTo and Stop as tween components that really animate their object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only four ease types exist here, where the iTween library has many more.
    /// </summary>
    public enum EaseType { linear, easeInOutQuart, easeOutExpo, easeInOutBack }
    public enum LoopType { none, loop, pingPong }

    string type;                      // "move", "scale" or "color" (FadeTo), as iTween names its tween types
    Hashtable args;
    float time, delay, waited, elapsed;
    EaseType ease = EaseType.easeOutExpo;
    LoopType loop = LoopType.none;
    bool ignoreTimeScale, running, started, reverse;

    Vector3[] points;                 // move: the path (given, or from the position to x/y); scale: from and to
    float toAlpha;                    // color
    List<SpriteRenderer> sprites;     // color: the object's sprites and their start alphas
    List<float> spriteAlphas;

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

    // Removes the object's tweens whose type starts with the given one.
    public static void Stop(GameObject target, string type)
    {
        if (target == null) return;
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
        // iTween also takes a string as easetype or looptype, but here a string fails this cast
        // with an InvalidCastException.
        if (args.ContainsKey("easetype")) tween.ease = (EaseType)args["easetype"];
        if (args.ContainsKey("looptype")) tween.loop = (LoopType)args["looptype"];
        tween.ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
    }

    void Update()
    {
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

    // Disabling stops Update at once; the component goes at the end of the frame.
    void Dispose()
    {
        enabled = false;
        Destroy(this);
    }

    void CallBack(string name)
    {
        string method = args[name] as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject target = args[name + "target"] as GameObject;
        if (target == null) target = gameObject;
        // No argument is sent: iTween's oncompleteparams and onstartparams are not passed on here,
        // and a callback that is not a string is ignored.
        target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
    }

    // The start values are the object's when the tween first begins (after its delay); a path (two points) starts at its first one.
    void TakeStartValues()
    {
        if (type == "move")
        {
            // iTween moves along a curve through every point of a path, but here only the first
            // two points are used, joined by a straight line.
            if (args["path"] is Vector3[] path) points = (Vector3[])path.Clone();
            else points = new[] { transform.position, Override(transform.position) };
        }
        else if (type == "scale") points = new[] { transform.localScale, Override(transform.localScale) };
        else
        {
            toAlpha = Convert.ToSingle(args["a"]);
            sprites = new List<SpriteRenderer>(GetComponentsInChildren<SpriteRenderer>(true));
            spriteAlphas = sprites.ConvertAll(s => s.color.a);
        }
    }

    Vector3 Override(Vector3 v)
    {
        // Only x and y set the target here; iTween also reads z, a whole position and islocal, and
        // none of these has any effect in this stub.
        if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
        return v;
    }

    // p is the linear progress 0..1; the ends are set exactly.
    void Apply(float p, bool exact = false)
    {
        float e = exact ? p : Ease(ease, p);
        if (type == "move") transform.position = Vector3.LerpUnclamped(points[0], points[1], e);
        else if (type == "scale") transform.localScale = Vector3.LerpUnclamped(points[0], points[1], e);
        else
        {
            for (int i = 0; i < sprites.Count; i++)
                if (sprites[i] != null) { Color c = sprites[i].color; c.a = Mathf.LerpUnclamped(spriteAlphas[i], toAlpha, e); sprites[i].color = c; }
        }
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
