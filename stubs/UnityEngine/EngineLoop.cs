// Stands in for Unity's engine API: the player loop (the stand-in's own EngineLoop, which the host
// drives frame by frame), Time, Input, Application, Screen, Debug and LayerMask.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine;

public static class EngineLoop
{
    const double Eps = 1e-4;
    public static float FrameTime = 0.02f;
    public static int FrameCount { get; private set; }
    public static readonly List<GameObject> Roots = new();
    public static readonly Dictionary<string, Action> Scenes = new();
    // What played, in order: "anim <path> <clip>", "sound <clip>", "url <url>".
    public static readonly List<string> Log = new();
    // Exceptions thrown by scripts the loop called (Unity logs them and carries on).
    public static readonly List<Exception> Errors = new();

    internal static double now;
    internal static readonly List<MonoBehaviour> behaviours = new();
    static readonly List<Invocation> invokes = new();
    internal static readonly List<KeyValuePair<Object, double>> doomed = new();
    internal static readonly List<Animation> animations = new();
    static readonly List<Routine> routines = new();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new();
    static bool inFrame;
    static string pendingLevel;
    static bool pendingAdditive;

    sealed class Invocation
    {
        internal MonoBehaviour owner;
        internal string name;
        internal double at;
        internal float repeat;
    }

    sealed class Routine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new();
        internal int frame;
        internal double until;
        internal bool done;
    }

    // One frame: time, pending Starts, Updates, due invokes, coroutines, animations, destroys.
    public static void Step()
    {
        inFrame = true;
        try
        {
            FrameCount++;
            now += FrameTime;
            for (bool more = true; more;)
            {
                more = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (!b.started && Live(b))
                    {
                        b.started = more = true;
                        Message(b, "Start", null, false);
                    }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Live(b)) Message(b, "Update", null, false);
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.at > now + Eps) continue;
                if (i.repeat > 0) i.at += i.repeat;
                else invokes.Remove(i);
                if (!i.owner.destroyed) Message(i.owner, i.name, null, false);
            }
            foreach (Routine r in routines.ToArray())
                if (!r.done && FrameCount >= r.frame && now >= r.until - Eps) Advance(r);
            routines.RemoveAll(r => r.done);
            foreach (Animation a in animations.ToArray()) a.Tick(FrameTime);
            foreach (var d in doomed.ToArray())
                if (d.Value <= now + Eps)
                {
                    doomed.Remove(d);
                    Kill(d.Key);
                }
            behaviours.RemoveAll(b => b.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            animations.RemoveAll(a => a.destroyed || a.PlayingClip == null);
        }
        finally
        {
            inFrame = false;
        }
        if (pendingLevel != null)
        {
            string level = pendingLevel;
            pendingLevel = null;
            LoadLevel(level, pendingAdditive);
        }
    }

    public static void Run(float seconds)
    {
        double end = now + seconds - Eps;
        while (now < end) Step();
    }

    public static void RunRealTime(float seconds)
    {
        double end = now + seconds - Eps;
        Stopwatch sw = Stopwatch.StartNew();
        for (int n = 1; now < end; n++)
        {
            Step();
            int wait = (int)(n * FrameTime * 1000 - sw.ElapsedMilliseconds);
            if (wait > 0) Thread.Sleep(wait);
        }
    }

    public static void Reset()
    {
        foreach (GameObject g in Roots.ToArray()) Kill(g);
        Roots.Clear();
        behaviours.Clear();
        invokes.Clear();
        doomed.Clear();
        animations.Clear();
        routines.Clear();
        Log.Clear();
        Errors.Clear();
        Resources.cache.Clear();
        Input.SetTouches();
        Random.Reseed();
        now = 0;
        FrameCount = 0;
        pendingLevel = null;
    }

    // "a/b/c" from the roots (creation order), inactive objects included.
    public static GameObject Find(string path)
    {
        int cut = path.IndexOf('/');
        string head = cut < 0 ? path : path.Substring(0, cut);
        foreach (GameObject g in Roots.ToArray())
        {
            if (g.name != head) continue;
            if (cut < 0) return g;
            Transform t = g.transform.Find(path.Substring(cut + 1));
            if (!(t is null)) return t.gameObject;
        }
        return null;
    }

    internal static void LoadLevel(string name, bool additive)
    {
        if (inFrame)
        {
            pendingLevel = name;
            pendingAdditive = additive;
            return;
        }
        if (!additive)
            foreach (GameObject g in Roots.ToArray())
                if (!g.keepOnLoad) Kill(g);
        if (Scenes.TryGetValue(name, out Action build)) build();
        else Debug.LogError("no scene " + name);
    }

    static bool Live(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.go.activeInHierarchy;

    internal static List<GameObject> Walk(GameObject g, List<GameObject> list)
    {
        if (!g.activeSelf) return list;
        list.Add(g);
        foreach (Transform c in g.transform.children) Walk(c.gameObject, list);
        return list;
    }

    internal static List<GameObject> ActiveObjects()
    {
        List<GameObject> list = new();
        foreach (GameObject g in Roots) Walk(g, list);
        return list;
    }

    internal static string PathOf(GameObject g)
    {
        string p = g.name;
        for (Transform t = g.transform.parentT; !(t is null); t = t.parentT) p = t.gameObject.name + "/" + p;
        return p;
    }

    // Calls a method of that name (any access) declared by the script's own classes; with a value,
    // a one-parameter method taking it is preferred, else a parameterless one. An IEnumerator
    // result starts a coroutine, as Unity does.
    internal static void Message(MonoBehaviour b, string name, object value, bool hasValue)
    {
        MethodInfo m = hasValue ? Lookup(b.GetType(), name, value, true) : null;
        if (m == null && !methods.TryGetValue((b.GetType(), name), out m))
            methods[(b.GetType(), name)] = m = Lookup(b.GetType(), name, null, false);
        if (m == null) return;
        try
        {
            object r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
            if (r is IEnumerator e) StartRoutine(b, e);
        }
        catch (TargetInvocationException ex)
        {
            Report(ex.InnerException);
        }
    }

    static MethodInfo Lookup(Type t, string name, object value, bool hasValue)
    {
        for (; t != null && t.Assembly != typeof(EngineLoop).Assembly; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != name || m.IsGenericMethodDefinition) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (!hasValue ? ps.Length == 0 : ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    return m;
            }
        return null;
    }

    static void Report(Exception ex)
    {
        Errors.Add(ex);
        Console.Error.WriteLine(ex);
    }

    internal static void StartRoutine(MonoBehaviour owner, IEnumerator e)
    {
        if (e == null) return;
        if (!owner.go.activeInHierarchy)
        {
            // This case is logged as a warning here, while Unity reports it as an error.
            Debug.LogWarning("Coroutine couldn't be started because " + owner.name + " is inactive");
            return;
        }
        var r = new Routine { owner = owner };
        r.stack.Push(e);
        routines.Add(r);
        Advance(r);
    }

    static void Advance(Routine r)
    {
        while (true)
        {
            if (r.owner.destroyed || !r.owner.go.activeInHierarchy)
            {
                r.done = true;
                return;
            }
            IEnumerator e = r.stack.Peek();
            bool more;
            try
            {
                more = e.MoveNext();
            }
            catch (Exception ex)
            {
                Report(ex);
                r.done = true;
                return;
            }
            if (!more)
            {
                r.stack.Pop();
                if (r.stack.Count == 0) r.done = true;
                if (r.done) return;
                continue;
            }
            object y = e.Current;
            if (y is IEnumerator sub)
            {
                r.stack.Push(sub);
                continue;
            }
            r.frame = FrameCount + 1;
            r.until = y is WaitForSeconds w ? now + w.seconds : 0;
            return;
        }
    }

    internal static void StopRoutines(MonoBehaviour owner)
    {
        foreach (Routine r in routines)
            if (ReferenceEquals(r.owner, owner)) r.done = true;
    }

    internal static void StopInactiveRoutines()
    {
        foreach (Routine r in routines)
            if (r.owner.destroyed || !r.owner.go.activeInHierarchy) r.done = true;
    }

    internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
    {
        invokes.Add(new Invocation { owner = owner, name = name, at = now + time, repeat = repeat });
    }

    // Destroys at once: children first, OnDestroy on scripts that woke.
    internal static void Kill(Object o)
    {
        if (o is null || o.destroyed) return;
        if (o is GameObject g)
        {
            foreach (Transform t in g.transform.children.ToArray()) Kill(t.gameObject);
            foreach (Component c in g.components.ToArray())
                if (!(c is Transform)) Kill(c);
            Transform p = g.transform.parentT;
            if (p is null) Roots.Remove(g);
            else p.children.Remove(g.transform);
            g.transform.destroyed = true;
        }
        else if (o is Transform) return;
        else if (o is Component comp)
        {
            // Only OnDestroy is sent here, whereas Unity first sends OnDisable to scripts that
            // were enabled on an active object.
            if (comp is MonoBehaviour b && b.awoken) Message(b, "OnDestroy", null, false);
            comp.go.components.Remove(comp);
        }
        o.destroyed = true;
    }
}

public static class Time
{
    public static float time => (float)EngineLoop.now;
    /// <summary>
    /// Every frame lasts exactly FrameTime, so deltaTime never varies and time grows by that step
    /// on each Step, even when RunRealTime sleeps between frames. Unity measures the real length of
    /// each frame instead.
    /// </summary>
    public static float deltaTime => EngineLoop.FrameTime;
    public static int frameCount => EngineLoop.FrameCount;
}

public struct Touch
{
    public Vector2 position { get; set; }
}

public static class Input
{
    static Touch[] current = new Touch[0];

    public static int touchCount => current.Length;
    public static Touch[] touches => (Touch[])current.Clone();

    // The stand-in's own: the host sets the fingers on the screen.
    public static void SetTouches(params Touch[] touches) => current = touches ?? new Touch[0];
}

public enum RuntimePlatform
{
    WindowsPlayer,
    WindowsEditor,
    WindowsWebPlayer,
    IPhonePlayer,
    Android
}

public static class Application
{
    // Settable in the stand-in; a desktop player by default.
    public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

    /// <summary>
    /// The URL is only logged here, while Unity hands it to the system to open.
    /// </summary>
    public static void OpenURL(string url) => EngineLoop.Log.Add("url " + url);

    // Destroys the roots not kept by DontDestroyOnLoad and builds EngineLoop.Scenes[name]
    // (at the end of the frame when called from a script).
    public static void LoadLevel(string name) => EngineLoop.LoadLevel(name, false);

    public static void LoadLevelAdditive(string name) => EngineLoop.LoadLevel(name, true);
}

public static class Screen
{
    /// <summary>
    /// This only stores the flag, while Unity switches the window to or from full screen.
    /// </summary>
    public static bool fullScreen { get; set; }
    // Settable in the stand-in: a 4:3 desktop window by default.
    public static int width { get; set; } = 1024;
    public static int height { get; set; } = 768;
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
    public static void LogWarning(object message) => Console.Error.WriteLine("warning: " + message);
    public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
}

public static class LayerMask
{
    /// <summary>
    /// Only the names 2d and 3d resolve here, each to a fixed number. Unity looks names up in the
    /// project's layer settings, though it too gives -1 for an unknown name.
    /// </summary>
    public static int NameToLayer(string layerName) => layerName == "2d" ? 8 : layerName == "3d" ? 9 : -1;
}
