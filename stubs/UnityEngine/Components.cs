// Stands in for Unity's engine API: Component, Behaviour and MonoBehaviour (lifecycle messages,
// coroutines, Invoke by name) and WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Component : Object
{
    [NonSerialized] internal GameObject go;

    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public override string name { get { return go.name; } set { go.name = value; } }
    public string tag { get { return go.tag; } set { go.tag = value; } }
    public Animation animation => GetComponent<Animation>();
    public Collider collider => GetComponent<Collider>();

    public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

    public T GetComponentInChildren<T>() where T : Component
    {
        List<T> l = go.Collect<T>();
        return l.Count > 0 ? l[0] : null;
    }

    public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

    public void SendMessage(string methodName) => go.SendMessage(methodName);

    internal virtual void DoAwake() { }
}

public class Behaviour : Component
{
    /// <summary>
    /// Setting enabled sends no OnEnable or OnDisable here, and waking sends Awake alone. Unity
    /// sends OnEnable after Awake and again on each switch. Here enabled only decides whether the
    /// loop sends Start and Update.
    /// </summary>
    public bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour
{
    [NonSerialized] internal bool awoken, started;

    internal override void DoAwake()
    {
        if (awoken || destroyed) return;
        awoken = true;
        EngineLoop.Message(this, "Awake", null, false);
    }

    // Runs at once up to the first yield; the rest follows on the loop's frames.
    public void StartCoroutine(IEnumerator routine) => EngineLoop.StartRoutine(this, routine);

    public void StartCoroutine(string methodName) => EngineLoop.Message(this, methodName, null, false);

    public void StopAllCoroutines() => EngineLoop.StopRoutines(this);

    public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, -1f);

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        EngineLoop.AddInvoke(this, methodName, time, repeatRate);
    }
}

public sealed class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}
