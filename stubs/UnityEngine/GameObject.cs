// Stands in for Unity's engine API: GameObject (components, activation, SendMessage) and
// Transform (hierarchy in order, Find by name or path, positions composed through parents).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool keepOnLoad;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform();
        Attach(transform);
        EngineLoop.Roots.Add(this);
    }

    public Transform transform { get; private set; }
    public GameObject gameObject => this;
    public bool activeSelf { get; internal set; } = true;
    public int layer { get; set; }
    /// <summary>
    /// Any string is taken as a tag here, while Unity throws when setting a tag the project does
    /// not define.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public Animation animation => GetComponent<Animation>();

    public bool activeInHierarchy => activeSelf && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (activeSelf == value || destroyed) return;
        // Activation sends no OnEnable or OnDisable, unlike Unity. Showing an object only wakes
        // scripts not yet woken, and hiding it only stops coroutines.
        activeSelf = value;
        if (!value) EngineLoop.StopInactiveRoutines();
        else if (activeInHierarchy) AwakeTree();
    }

    internal void AwakeTree()
    {
        foreach (Component c in components.ToArray()) c.DoAwake();
        foreach (Transform t in transform.children.ToArray())
            if (t.gameObject.activeSelf) t.gameObject.AwakeTree();
    }

    internal void Attach(Component c)
    {
        c.go = this;
        components.Add(c);
        if (c is MonoBehaviour b) EngineLoop.behaviours.Add(b);
    }

    public T AddComponent<T>() where T : Component
    {
        T c = (T)Activator.CreateInstance(typeof(T), true);
        Attach(c);
        if (activeInHierarchy) c.DoAwake();
        return c;
    }

    public T GetComponent<T>() where T : Component
    {
        foreach (Component c in components)
            if (c is T t) return t;
        return null;
    }

    // Components of type T on this object and its descendants that are active in the hierarchy.
    internal List<T> Collect<T>() where T : Component
    {
        List<T> list = new();
        if (!activeInHierarchy) return list;
        foreach (GameObject g in EngineLoop.Walk(this, new List<GameObject>()))
            foreach (Component c in g.components)
                if (c is T t) list.Add(t);
        return list;
    }

    public T[] GetComponentsInChildren<T>() where T : Component { return Collect<T>().ToArray(); }

    public void SendMessage(string methodName) => Send(methodName, null, false);

    public void SendMessage(string methodName, object value) => Send(methodName, value, true);

    // as in Unity, an inactive object gets no messages
    void Send(string methodName, object value, bool hasValue)
    {
        // A method that no script has is skipped silently here. With its default options, Unity's
        // SendMessage logs an error when nothing receives the message.
        if (!activeInHierarchy) return;
        foreach (Component c in components.ToArray())
            if (c is MonoBehaviour b && !b.destroyed) EngineLoop.Message(b, methodName, value, hasValue);
    }
}

public class Transform : Component
{
    internal Transform parentT;
    internal readonly List<Transform> children = new();

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    public Vector3 lossyScale => parentT is null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

    public Vector3 position
    {
        get { return parentT is null ? localPosition : parentT.Point(localPosition); }
        set { localPosition = parentT is null ? value : parentT.InversePoint(value); }
    }

    public Quaternion rotation
    {
        get { return parentT is null ? localRotation : parentT.rotation * localRotation; }
        set { localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
    }

    /// <summary>
    /// Points are mapped through the world rotation and the per-axis product of scales along the
    /// chain. This matches Unity's matrix chain only while no rotated object lies under an unevenly
    /// scaled one.
    /// </summary>
    internal Vector3 Point(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

    internal Vector3 InversePoint(Vector3 p)
    {
        return Div(Quaternion.Inverse(rotation) * (p - position), lossyScale);
    }

    static Vector3 Div(Vector3 a, Vector3 b)
    {
        return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    }

    // Like Unity, a new parent keeps the world position, rotation and scale.
    public Transform parent
    {
        get { return parentT; }
        set { SetParent(value, true); }
    }

    internal void SetParent(Transform p, bool keepWorld)
    {
        if (ReferenceEquals(p, parentT)) return;
        Vector3 wp = position, ws = lossyScale;
        Quaternion wr = rotation;
        bool wasActive = gameObject.activeInHierarchy;
        if (parentT is null) EngineLoop.Roots.Remove(gameObject);
        else parentT.children.Remove(this);
        parentT = p;
        if (p is null) EngineLoop.Roots.Add(gameObject);
        else p.children.Add(this);
        if (keepWorld)
        {
            position = wp;
            rotation = wr;
            localScale = p is null ? ws : Div(ws, p.lossyScale);
        }
        bool active = gameObject.activeInHierarchy;
        if (active && !wasActive) gameObject.AwakeTree();
        else if (wasActive && !active) EngineLoop.StopInactiveRoutines();
    }

    // A child name or an "a/b" path; inactive children count.
    public Transform Find(string name)
    {
        Transform t = this;
        foreach (string part in name.Split('/'))
        {
            Transform next = null;
            foreach (Transform c in t.children)
                if (c.gameObject.name == part) { next = c; break; }
            if (next is null) return null;
            t = next;
        }
        return t;
    }

    public Transform FindChild(string name) => Find(name);

    public Transform GetChild(int index) => children[index];

    public int GetChildCount() => children.Count;

    public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
}
