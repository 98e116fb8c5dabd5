// Stands in for NGUI 2.x tweening: IgnoreTimeScale, UITweener and TweenScale/TweenColor/TweenTransform,
// played over the engine loop's frames (each enabled tween advances by the frame's delta in Update).
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

public class IgnoreTimeScale : MonoBehaviour
{
    int mLastFrame = -1;

    /// <summary>Time since the previous call: the loop's frame step once a frame, 0 when called again in the same frame.</summary>
    public float UpdateRealTimeDelta()
    {
        int frame = EngineLoop.FrameCount;
        float delta = frame == mLastFrame ? 0f : Time.deltaTime;
        mLastFrame = frame;
        return delta;
    }
}

/// <summary>
/// Moves a factor between 0 (start) and 1 (end) over duration seconds, forward or reverse, samples it
/// with OnUpdate, and stops (disables itself) at the end it heads for.
/// </summary>
public abstract class UITweener : IgnoreTimeScale
{
    public float duration = 1f;

    float mFactor;
    float mSign = 1f;

    protected abstract void OnUpdate(float factor);

    public void Update()
    {
        float step = UpdateRealTimeDelta() / (duration > 0f ? duration : 0.001f);
        mFactor += mSign * step;
        bool done = mFactor >= 1f && mSign > 0f || mFactor <= 0f && mSign < 0f;
        mFactor = Mathf.Clamp01(mFactor);
        OnUpdate(mFactor);
        if (done) enabled = false;
    }

    /// <summary>Plays toward the end (forward) or back toward the start.</summary>
    public void Play(bool forward)
    {
        mSign = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Back to where the current direction starts: 0 forward, 1 in reverse.</summary>
    public void Reset() { mFactor = mSign < 0f ? 1f : 0f; }

    /// <summary>Gets or adds the tween on go and plays it once forward from the start.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mSign = 1f;
        comp.mFactor = 0f;
        comp.enabled = true;
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1f, 1f, 1f);
    public Vector3 to = new Vector3(1f, 1f, 1f);

    protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = Begin<TweenScale>(go, duration);
        t.from = go.transform.localScale;
        t.to = scale;
        return t;
    }
}

/// <summary>Tints the widget on its object.</summary>
public class TweenColor : UITweener
{
    public Color from = new Color(1f, 1f, 1f, 1f);
    public Color to = new Color(1f, 1f, 1f, 1f);

    protected override void OnUpdate(float factor)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = Color.Lerp(from, to, factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor t = Begin<TweenColor>(go, duration);
        UIWidget w = go.GetComponent<UIWidget>();
        t.from = w != null ? w.color : t.from;
        t.to = color;
        return t;
    }
}

/// <summary>Moves, turns and scales its object from one transform's place to another's.</summary>
public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    protected override void OnUpdate(float factor)
    {
        if (to == null) return;
        Transform a = from != null ? from : transform;
        transform.position = Vector3.Lerp(a.position, to.position, factor);
        transform.rotation = Quaternion.Slerp(a.rotation, to.rotation, factor);
        transform.localScale = Vector3.Lerp(a.localScale, to.localScale, factor);
    }

    public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
    {
        TweenTransform t = Begin<TweenTransform>(go, duration);
        t.from = from;
        t.to = to;
        return t;
    }
}
