/*
 * Wraps the object's active state. IsVisible stores the requested value and applies it, and
 * SetActive changes the object only when its state differs.
 */
using UnityEngine;

public class UIControl : MonoBehaviour
{
    [HideInInspector]
    public UIWindows parentWindows;//父面板指向

    private bool mVisible = true;//IsVisible的缓存
    public void SetActive(bool act)
    {
        if (this.gameObject.activeSelf !=  act)
        {
            this.gameObject.SetActive(act);
        }
    }
    /// <summary>
    /// 负责控制是否可见
    /// </summary>
    public bool IsVisible
    {
        get { return mVisible; }
        set
        {
            mVisible = value;
            SetActive(mVisible);
        }
    }
}
