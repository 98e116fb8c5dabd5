// Stands in for NGUI 2.x widgets and containers: they hold what would be drawn (text, sprite, texture,
// colour, alpha, depth); nothing is rendered. UIGrid lays its children out.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    Color mColor = new Color(1f, 1f, 1f, 1f);
    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int depth { get; set; }
    public virtual Material material { get; set; }
    /// <summary>Nothing to redraw here.</summary>
    public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }
    string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
    public Effect effectStyle { get; set; }
    public Color effectColor { get; set; }
    // This project's own label additions: gradient begin/end colours (Color32 converts implicitly) and outline width.
    public Color bColor { get; set; } = new Color(1f, 1f, 1f, 1f);
    public Color eColor { get; set; } = new Color(1f, 1f, 1f, 1f);
    public float EffectPix { get; set; }
}

public class UISprite : UIWidget
{
    public string spriteName { get; set; } = "";
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite
{
    float mFill = 1f;
    public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
    Texture mTex;
    /// <summary>The texture drawn: the material's when there is one.</summary>
    public Texture mainTexture
    {
        get { return material != null ? material.mainTexture : mTex; }
        set { if (material != null) material.mainTexture = value; else mTex = value; }
    }
}

public class UIPanel : MonoBehaviour { }
public class UIDragPanelContents : MonoBehaviour { }
public class UIButtonScale : MonoBehaviour { }
public class UIButtonOffset : MonoBehaviour { }

public class UIScrollBar : MonoBehaviour
{
    float mValue;
    public float scrollValue { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

/// <summary>Places the active children in cells, in one row (or column), on Start and when repositionNow is set.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow = false;

    protected void Start() { Reposition(); }

    protected void Update()
    {
        if (repositionNow) { repositionNow = false; Reposition(); }
    }

    public void Reposition()
    {
        int x = 0;
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, 0f, z) : new Vector3(0f, -cellHeight * x, z);
            x++;
        }
    }
}
