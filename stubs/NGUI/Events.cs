// Stands in for NGUI 2.x input components: UIEventListener, UICheckbox and UIImageButton react to the
// OnClick / OnHover(bool) / OnPress(bool) messages the host sends to their object.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onHover;
    public BoolDelegate onPress;

    public void OnClick() { if (onClick != null) onClick(gameObject); }
    public void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    public void OnPress(bool isDown) { if (onPress != null) onPress(gameObject, isDown); }

    /// <summary>The object's listener, added on first use.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener l = go.GetComponent<UIEventListener>();
        return l != null ? l : go.AddComponent<UIEventListener>();
    }
}

/// <summary>
/// A toggle: a click flips it; within a radio group (checkboxes sharing radioButtonRoot) checking one
/// unchecks the others and a checked one cannot be unchecked. Each change after
/// Start shows/hides checkSprite and sends eventReceiver the message functionName with the new state.
/// </summary>
public class UICheckbox : MonoBehaviour
{
    public UISprite checkSprite;
    public Transform radioButtonRoot;
    public bool startsChecked = true;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";

    bool mChecked;
    bool mStarted;

    public bool isChecked
    {
        get { return mStarted ? mChecked : startsChecked; }
        set
        {
            if (!mStarted) { startsChecked = value; return; }
            if (value || radioButtonRoot == null) Set(value);
        }
    }

    protected void Start()
    {
        mStarted = true;
        mChecked = startsChecked;
        if (mChecked) UncheckOthers();
        ShowSprite();
    }

    public void OnClick() { if (enabled) isChecked = !isChecked; }

    void Set(bool state)
    {
        if (mChecked == state) return;
        if (state) UncheckOthers();
        mChecked = state;
        ShowSprite();
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, state);
    }

    void UncheckOthers()
    {
        if (radioButtonRoot == null) return;
        foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>())
            if (cb != this && cb.radioButtonRoot == radioButtonRoot)
            {
                if (cb.mStarted) cb.Set(false); else cb.startsChecked = false;
            }
    }

    void ShowSprite() { if (checkSprite != null) checkSprite.alpha = mChecked ? 1f : 0f; }
}

/// <summary>
/// Swaps its target sprite among normal/hover/pressed on hover and press; with IsEnable false
/// (this project's addition) it shows disEnableSprite and ignores hover and press.
/// </summary>
public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disEnableSprite;

    bool mEnable = true;
    public bool IsEnable { get { return mEnable; } set { mEnable = value; Show(value ? normalSprite : disEnableSprite); } }

    protected void Awake() { if (target == null) target = GetComponentInChildren<UISprite>(); }

    public void OnHover(bool isOver) { if (mEnable) Show(isOver ? hoverSprite : normalSprite); }
    public void OnPress(bool isDown) { if (mEnable) Show(isDown ? pressedSprite : normalSprite); }

    void Show(string sprite)
    {
        if (target == null) Awake();
        if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
    }
}
