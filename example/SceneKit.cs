using System;
using System.Reflection;
using UnityEngine;

// Small helpers the scene builders share: objects made the way a Unity scene holds them.
public static class SceneKit
{
    static readonly MethodInfo addGeneric = FindAddGeneric();

    static MethodInfo FindAddGeneric()
    {
        foreach (MethodInfo m in typeof(GameObject).GetMethods())
        {
            if (m.Name == "AddComponent" && m.IsGenericMethodDefinition && m.GetParameters().Length == 0)
            {
                return m;
            }
        }
        return null;
    }

    // Adds a component of a type known only at run time (through the generic AddComponent<T>).
    public static Component Add(GameObject go, Type type)
    {
        try
        {
            return (Component)addGeneric.MakeGenericMethod(type).Invoke(go, null);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }

    // A child of parent (a root when parent is null) with the components added in order.
    public static GameObject Node(Transform parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent;
        }
        foreach (Type t in components)
        {
            Add(go, t);
        }
        return go;
    }

    // A child with one component, which is returned.
    public static T Node<T>(Transform parent, string name) where T : Component
    {
        return Node(parent, name, typeof(T)).GetComponent<T>();
    }

    public static UILabel Label(Transform parent, string name, string text = "")
    {
        UILabel l = Node<UILabel>(parent, name);
        l.text = text;
        return l;
    }

    public static UISprite Sprite(Transform parent, string name, string spriteName = "")
    {
        UISprite s = Node<UISprite>(parent, name);
        s.spriteName = spriteName;
        return s;
    }

    // A clickable child: it carries a BoxCollider, as NGUI buttons do.
    public static GameObject Button(Transform parent, string name)
    {
        return Node(parent, name, typeof(BoxCollider));
    }

    // A clickable child wired as a scene's UIButtonMessage/hover hooks wire it: see Wire.
    public static GameObject Button(Transform parent, string name, Component target, string click, string hoverIn = null, string hoverOut = null)
    {
        return Wire(Button(parent, name), target, click, hoverIn, hoverOut);
    }

    // What a scene's UIButtonMessage/hover hooks do: the button's click (and hover) call the target's
    // methods by name. A button may carry several such hooks.
    public static GameObject Wire(GameObject b, Component target, string click, string hoverIn = null, string hoverOut = null)
    {
        UIEventListener l = UIEventListener.Get(b);
        if (click != null)
        {
            l.onClick += g => target.SendMessage(click);
        }
        if (hoverIn != null)
        {
            l.onHover += (g, on) => target.SendMessage(on ? hoverIn : hoverOut);
        }
        return b;
    }
}
