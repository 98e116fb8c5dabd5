// Stands in for Unity's engine API: the base Object (destroyed objects equal null, Destroy,
// Instantiate with a deep clone of a GameObject hierarchy, DontDestroyOnLoad) and script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class AddComponentMenu : Attribute
{
    public AddComponentMenu(string menuName) { }
}

public class SerializeField : Attribute { }

public class HideInInspector : Attribute { }

public class Object
{
    [NonSerialized] internal bool destroyed;
    string objName;

    public virtual string name { get { return objName; } set { objName = value; } }

    public static bool operator ==(Object a, Object b)
    {
        bool an = a is null, bn = b is null;
        if (an || bn) return (an || a.destroyed) && (bn || b.destroyed);
        return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);

    public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;

    public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

    public override string ToString() => name + " (" + GetType().Name + ")";

    public static void Destroy(Object obj) => Destroy(obj, 0f);

    // Takes effect at the end of the frame in which t seconds of game time have passed.
    public static void Destroy(Object obj, float t)
    {
        if (obj != null) EngineLoop.doomed.Add(new KeyValuePair<Object, double>(obj, EngineLoop.now + t));
    }

    public static void DontDestroyOnLoad(Object target)
    {
        GameObject g = target as GameObject ?? (target as Component)?.gameObject;
        if (g is null) return;
        while (!(g.transform.parentT is null)) g = g.transform.parentT.gameObject;
        // Unity ignores DontDestroyOnLoad on an object that has a parent and only warns. This stub
        // climbs to the root and keeps that whole hierarchy.
        g.keepOnLoad = true;
    }

    public static Object Instantiate(Object original) => Clone(original, false, default, default);

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        return Clone(original, true, position, rotation);
    }

    static Object Clone(Object original, bool place, Vector3 pos, Quaternion rot)
    {
        if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject src = original as GameObject ?? (original as Component)?.gameObject;
        if (src is null)
        {
            Object o = (Object)original.MemberwiseClone();
            o.name = original.name + "(Clone)";
            return o;
        }
        Dictionary<Object, Object> map = new();
        GameObject copy = CopyTree(src, null, map);
        copy.name = src.name + "(Clone)";
        if (place)
        {
            copy.transform.localPosition = pos;
            copy.transform.localRotation = rot;
        }
        foreach (var kv in map)
            if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map);
        if (copy.activeInHierarchy) copy.AwakeTree();
        return map[original];
    }

    static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
    {
        var g = new GameObject(s.name) { layer = s.layer, tag = s.tag };
        g.activeSelf = s.activeSelf;
        Transform a = s.transform, b = g.transform;
        map[s] = g;
        map[a] = b;
        if (!(parent is null)) b.SetParent(parent, false);
        b.localPosition = a.localPosition;
        b.localRotation = a.localRotation;
        b.localScale = a.localScale;
        foreach (Component c in s.components)
        {
            if (c is Transform) continue;
            var n = (Component)Activator.CreateInstance(c.GetType(), true);
            g.Attach(n);
            map[c] = n;
        }
        foreach (Transform ch in a.children) CopyTree(ch.gameObject, b, map);
        return g;
    }

    // Copies every instance field (public and private) but engine bookkeeping and delegates;
    // references into the cloned hierarchy are remapped, arrays/lists/serializable classes copied.
    static void CopyFields(object from, object to, Dictionary<Object, Object> map)
    {
        // Unity's Instantiate copies only serialized fields, meaning public ones or those marked
        // SerializeField. This copies private fields as well and skips only NonSerialized and
        // delegate fields.
        for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
    }

    static object CopyValue(object v, Dictionary<Object, Object> map)
    {
        switch (v)
        {
            case null:
            case string _:
                return v;
            case Object o:
                return map.TryGetValue(o, out Object m) ? m : o;
            case Array a when a.Rank == 1:
                var arr = (Array)a.Clone();
                for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                return arr;
            case IList l when v.GetType().IsGenericType:
                var list = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) list.Add(CopyValue(e, map));
                return list;
            case IDictionary d:
                return Activator.CreateInstance(v.GetType(), d);
        }
        Type t = v.GetType();
        if (!t.IsClass || !t.IsDefined(typeof(SerializableAttribute), false) || v is Delegate) return v;
        object c = RuntimeHelpers.GetUninitializedObject(t);
        CopyFields(v, c, map);
        return c;
    }
}
