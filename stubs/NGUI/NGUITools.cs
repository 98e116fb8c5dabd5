// Stands in for NGUI 2.x helpers NGUITools and NGUIMath (the members this project calls).
using UnityEngine;

public static class NGUITools
{
    /// <summary>Random int from min to max, both included.</summary>
    public static int RandomRange(int min, int max)
    {
        if (min >= max) return min;
        return UnityEngine.Random.Range(min, max + 1);
    }
}

public static class NGUIMath
{
    /// <summary>
    /// Bounds, in root's space, of the active widgets from child down. A widget's size is its local scale
    /// (NGUI 2.x sizes widgets by scale); a label is as wide as its text: one font size (scale) per
    /// wide character, half of it per ASCII character. Positions add up the local positions up to root.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled) continue;
            Transform t = w.transform;
            Vector3 size = t.localScale;
            UILabel l = w as UILabel;
            if (l != null)
            {
                float em = 0f;
                foreach (char c in l.text) em += c < 128 ? 0.5f : 1f;
                size = new Vector3(em * size.x, size.y, 0f);
            }
            Vector3 p = Vector3.zero;
            for (Transform s = t; s != null && s != root; s = s.parent) p = p + s.localPosition;
            Vector3 lo = new Vector3(p.x - size.x / 2, p.y - size.y / 2, p.z), hi = new Vector3(p.x + size.x / 2, p.y + size.y / 2, p.z);
            min = any ? Vector3.Min(min, lo) : lo;
            max = any ? Vector3.Max(max, hi) : hi;
            any = true;
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}
