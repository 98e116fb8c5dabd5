using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the hall's windows. Each registers itself under its object's name on Awake and then
/// hides, so windows are built active (Unity wakes only active objects) and opened by name.
/// </summary>
public class UIWindows : MonoBehaviour
{
    public static Dictionary<string, UIWindows> ListWindows = new Dictionary<string, UIWindows>();

    public UIPanel panel;
    private bool m_IsVisible;

    public bool IsVisible
    {
        get { return m_IsVisible; }
    }

    void Awake()
    {
        OnAwake();
    }

    protected virtual void OnDestroy()
    {
        UIWindows w;
        if (ListWindows.TryGetValue(gameObject.name, out w) && ReferenceEquals(w, this))
        {
            ListWindows.Remove(gameObject.name);
        }
    }

    /// <summary>
    /// Registers the window (a later window of the same name replaces it) and hides it.
    /// Subclasses call this first, then look up their children.
    /// </summary>
    public virtual void OnAwake()
    {
        ListWindows[gameObject.name] = this;
        if (panel == null)
        {
            panel = GetComponent<UIPanel>();
        }
        foreach (UIControl c in GetComponentsInChildren<UIControl>())
        {
            c.parentWindows = this;
        }
        m_IsVisible = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows or hides at once, or with the window's UIAniTransform (from = open, to = shut): it
    /// scales open, or shut and then hides the window. IsShowBack is the caller's wish for the
    /// hall's background, which the windows that use one pass on to UIHall themselves.
    /// </summary>
    public virtual void SetVisible(bool Show, bool IsShowBack)
    {
        m_IsVisible = Show;
        UIAniTransform ani = GetComponent<UIAniTransform>();
        if (ani != null && ani.from != null && ani.to != null && (Show || gameObject.activeSelf))
        {
            ani.Play(!Show);
            if (!Show)
            {
                return;
            }
        }
        if (gameObject.activeSelf != Show)
        {
            gameObject.SetActive(Show);
        }
        if (Show && panel != null)
        {
            panel.enabled = true;
        }
    }

    /// <summary>
    /// Lets the child btnClose hide the window.
    /// </summary>
    protected void BindClose()
    {
        UIEventListener.Get(transform.FindChild("btnClose").gameObject).onClick = btnClose_OnClick;
    }

    private void btnClose_OnClick(GameObject obj)
    {
        SetVisible(false, false);
    }

    public static void SetWindowsVisible(string name, bool visible)
    {
        ListWindows[name].SetVisible(visible, visible);
    }
}
