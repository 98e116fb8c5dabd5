// Stands in for Unity's engine API: colliders and Physics.Raycast, Renderer, Camera, and the
// Animation and AudioSource components, which record what plays instead of playing it.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Collider : Component
{
    public bool enabled { get; set; } = true;
}

public class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;

    // World axis-aligned box around the eight transformed corners.
    public Bounds bounds
    {
        get
        {
            Bounds b = new Bounds(transform.Point(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                b.Encapsulate(transform.Point(center + Vector3.Scale(corner, size)));
            }
            return b;
        }
    }
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit
{
    public Collider collider { get; internal set; }
}

public static class Physics
{
    // The nearest enabled BoxCollider of an active object whose world box the ray enters.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        hitInfo = default(RaycastHit);
        float best = float.PositiveInfinity;
        foreach (GameObject g in EngineLoop.ActiveObjects())
        {
            BoxCollider c = g.GetComponent<BoxCollider>();
            if (c == null || !c.enabled) continue;
            float t = Enter(ray, c.bounds);
            if (t < best)
            {
                best = t;
                hitInfo = new RaycastHit { collider = c };
            }
        }
        return hitInfo.collider != null;
    }

    static float Enter(Ray r, Bounds b)
    {
        double lo = 0, hi = double.PositiveInfinity;
        Vector3 mn = b.min, mx = b.max;
        for (int i = 0; i < 3; i++)
        {
            double o = r.origin[i], d = r.direction[i];
            if (Math.Abs(d) < 1e-12)
            {
                if (o < mn[i] || o > mx[i]) return float.PositiveInfinity;
                continue;
            }
            double t1 = (mn[i] - o) / d, t2 = (mx[i] - o) / d;
            lo = Math.Max(lo, Math.Min(t1, t2));
            hi = Math.Min(hi, Math.Max(t1, t2));
        }
        return lo <= hi ? (float)lo : float.PositiveInfinity;
    }
}

public class Renderer : Component
{
    Material mat;
    [NonSerialized] bool own;

    public bool enabled { get; set; } = true;

    // Each renderer gets its own copy on first use, as in Unity.
    public Material material
    {
        get
        {
            if (!own) mat = mat == null ? new Material() : new Material(mat);
            own = true;
            return mat;
        }
        set
        {
            mat = value;
            own = true;
        }
    }
}

public class MeshFilter : Component { }

public enum CameraClearFlags
{
    Skybox = 1,
    Color = 2,
    SolidColor = 2,
    Nothing = 4
}

public class Camera : Behaviour
{
    public float orthographicSize { get; set; } = 5f;
    public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

    // The first enabled camera on an active object.
    public static Camera main
    {
        get
        {
            foreach (GameObject g in EngineLoop.ActiveObjects())
            {
                Camera c = g.GetComponent<Camera>();
                if (c != null && c.enabled) return c;
            }
            return null;
        }
    }

    // A plain orthographic stand-in: screen (x, y) is world (x, y), the ray runs along +z.
    public Ray ScreenPointToRay(Vector3 position)
    {
        return new Ray(new Vector3(position.x, position.y, -1e6f), Vector3.forward);
    }

    // The stand-in's own: what SetReplacementShader set.
    public Shader ReplacementShader { get; private set; }

    public void SetReplacementShader(Shader shader, string replacementTag) => ReplacementShader = shader;
}

public class AudioListener : Behaviour
{
    public static float volume { get; set; } = 1f;
}

public class AudioSource : Behaviour
{
    public AudioClip clip { get; set; }
    public bool loop { get; set; }
    public float volume { get; set; } = 1f;
    // The stand-in's own: name of the clip last played (null once stopped).
    public string LastClip { get; private set; }

    public void Play()
    {
        if (clip == null) return;
        LastClip = clip.name;
        EngineLoop.Log.Add("sound " + clip.name);
    }

    public void Stop()
    {
        if (LastClip != null) EngineLoop.Log.Add("stop " + LastClip);
        LastClip = null;
    }
}

public enum WrapMode
{
    Default = 0,
    Once = 1,
    Loop = 2
}

[Serializable]
public class AnimationState
{
    internal string name;
    internal float time;

    public AnimationClip clip { get; internal set; }
    public float speed { get; set; } = 1f;
    public WrapMode wrapMode { get; set; }
}

public class Animation : Behaviour
{
    readonly List<AnimationState> states = new();
    [NonSerialized] AnimationState current;

    // The stand-in's own: the clip playing now, null when stopped. A clip plays 1 s at speed 1, or
    // until stopped when it loops.
    public string PlayingClip => current?.name;

    public AnimationState this[string name] => states.Find(s => s.name == name);

    public void AddClip(AnimationClip clip, string newName)
    {
        AnimationState s = this[newName];
        if (s == null) states.Add(s = new AnimationState { name = newName });
        s.clip = clip;
    }

    // Plays the first clip added.
    public bool Play() => states.Count > 0 && Play(states[0].name);

    // A clip not added yet gets a blank one of 1 s.
    public bool Play(string animation)
    {
        if (this[animation] == null) AddClip(new AnimationClip { name = animation }, animation);
        current = this[animation];
        current.time = 0;
        if (!EngineLoop.animations.Contains(this)) EngineLoop.animations.Add(this);
        EngineLoop.Log.Add("anim " + EngineLoop.PathOf(gameObject) + " " + animation);
        return true;
    }

    public void Stop() => current = null;

    internal void Tick(float dt)
    {
        if (current == null) return;
        current.time += dt * current.speed;
        if (current.wrapMode != WrapMode.Loop && current.time >= 1f) current = null;
    }
}
