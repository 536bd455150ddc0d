// Stands in for the iTween animation library: moves, fades and scales an object linearly over time.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInBounce }

    enum Kind { Move, Fade, Scale }

    static readonly List<iTween> running = new List<iTween>();

    Kind kind;
    Hashtable arguments;
    float delay, time = 1f, elapsed;
    bool ignoreTimeScale, isLocal, started, finished;
    Vector3 fromVector, toVector;
    float fromAlpha, toAlpha;

    public static Hashtable Hash(params object[] arguments)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < arguments.Length; i += 2)
            table[arguments[i]] = arguments[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable arguments)
    {
        foreach (iTween tween in running.ToArray())
        {
            if (tween.kind == Kind.Move && tween.gameObject == target)
                tween.Stop();
        }
        Launch(target, arguments, Kind.Move);
    }

    public static void FadeTo(GameObject target, Hashtable arguments)
    {
        Launch(target, arguments, Kind.Fade);
    }

    public static void ScaleTo(GameObject target, Hashtable arguments)
    {
        Launch(target, arguments, Kind.Scale);
    }

    /// <summary>
    /// Only delay, time, ignoretimescale and islocal are read here, and the target keys later in
    /// Begin. Keys such as easetype, oncomplete or looptype are ignored, though iTween itself acts
    /// on them.
    /// </summary>
    static void Launch(GameObject target, Hashtable arguments, Kind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.arguments = arguments;
        if (arguments.ContainsKey("delay")) tween.delay = Convert.ToSingle(arguments["delay"]);
        if (arguments.ContainsKey("time")) tween.time = Convert.ToSingle(arguments["time"]);
        tween.ignoreTimeScale = arguments.ContainsKey("ignoretimescale") && (bool)arguments["ignoretimescale"];
        tween.isLocal = arguments.ContainsKey("islocal") && (bool)arguments["islocal"];
        running.RemoveAll(other => other == null || other.finished);
        running.Add(tween);
    }

    void Update()
    {
        if (finished)
            return;
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed < delay)
            return;
        if (!started)
        {
            started = true;
            Begin();
        }
        // Progress here is always linear in elapsed time, whereas iTween's default ease, when none
        // is given, is easeOutExpo.
        float progress = time > 0f ? Math.Min((elapsed - delay) / time, 1f) : 1f;
        Apply(progress);
        if (progress >= 1f)
            Stop();
    }

    void Begin()
    {
        if (kind == Kind.Move)
        {
            fromVector = isLocal ? transform.localPosition : transform.position;
            toVector = fromVector;
            if (arguments.ContainsKey("position")) toVector = (Vector3)arguments["position"];
            if (arguments.ContainsKey("y")) toVector.y = Convert.ToSingle(arguments["y"]);
        }
        else if (kind == Kind.Scale)
        {
            fromVector = transform.localScale;
            toVector = arguments.ContainsKey("scale") ? (Vector3)arguments["scale"] : fromVector;
        }
        else
        {
            fromAlpha = ReadAlpha();
            toAlpha = arguments.ContainsKey("alpha") ? Convert.ToSingle(arguments["alpha"]) : fromAlpha;
        }
    }

    void Apply(float progress)
    {
        if (kind == Kind.Move)
        {
            Vector3 value = progress >= 1f ? toVector : fromVector + (toVector - fromVector) * progress;
            if (isLocal) transform.localPosition = value;
            else transform.position = value;
        }
        else if (kind == Kind.Scale)
        {
            transform.localScale = progress >= 1f ? toVector : fromVector + (toVector - fromVector) * progress;
        }
        else
        {
            WriteAlpha(progress >= 1f ? toAlpha : fromAlpha + (toAlpha - fromAlpha) * progress);
        }
    }

    float ReadAlpha()
    {
        Renderer renderer = GetComponent<Renderer>();
        if (renderer != null) return renderer.material.color.a;
        Image image = GetComponent<Image>();
        return image != null ? image.color.a : 1f;
    }

    void WriteAlpha(float alpha)
    {
        Renderer renderer = GetComponent<Renderer>();
        if (renderer != null)
        {
            Color color = renderer.material.color;
            color.a = alpha;
            renderer.material.color = color;
            return;
        }
        Image image = GetComponent<Image>();
        if (image != null)
        {
            Color color = image.color;
            color.a = alpha;
            image.color = color;
        }
    }

    void Stop()
    {
        finished = true;
        enabled = false;
        running.Remove(this);
        Destroy(this);
    }
}
