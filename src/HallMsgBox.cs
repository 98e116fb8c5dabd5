/*
 * Shows one shared modal message box through static methods, so any code can open it without
 * holding a reference. The single scene instance copies its inspector references into static
 * fields in Start and hides itself, so Start must run before either ShowMsxBox overload is called.
 * Each overload sets the text, chooses the button layout and stores the callbacks. The click
 * handlers hide the box first and then run the stored callback. Only one box exists at a time, and
 * every show call overwrites the previous text and callbacks.
 */
using UnityEngine;

public class HallMsgBox : MonoBehaviour {
	public UILabel lable;
    public BoxCollider btn_Query;
    public BoxCollider btnQuery_Center;
    public BoxCollider btn_Cancel;

    private static UIPanel static_panel;
    private static UILabel static_Lable;
    private static BoxCollider static_btn_Query;
    private static BoxCollider static_btnQuery_Center;
    private static BoxCollider static_btn_Cancel;

    private static ExeFunction m_QueryFun;
    private static ExeFunction m_CancelFun;

    private static GameObject m_gameobject;


	/// <summary>
	/// If more than one instance starts, the last Start to run owns the static references.
	/// </summary>
	void Start () 
    {
		static_Lable = lable;
		static_btn_Query = btn_Query;
		static_btnQuery_Center = btnQuery_Center;
		static_btn_Cancel = btn_Cancel;

        m_gameobject = gameObject;
		static_panel = gameObject.GetComponent<UIPanel>();
		SetAct (false);
	}

    static void SetAct(bool active)
    {
        m_gameobject.SetActive(active);
    }

    /// <summary>
    /// //将两个按钮都显示出来
    /// </summary>
    /// <param name="showTip"></param>
    /// <param name="QueryFun"></param>
    /// <param name="CancelFun"></param>
    public static void ShowMsxBox(string showTip, ExeFunction QueryFun, ExeFunction CancelFun)
    {
        // An empty tip returns early, leaving the box hidden and the earlier callbacks in place.
        if (showTip.Equals(string.Empty))
        {
            return;
        }
        SetAct(true);
        static_Lable.text = showTip;
        static_btn_Query.gameObject.SetActive(true);
        static_btn_Cancel.gameObject.SetActive(true);
        static_btnQuery_Center.gameObject.SetActive(false);
        static_panel.enabled = true;
        // Replaces the callbacks of a box that is still open, so only the latest pair can fire.
        m_QueryFun = QueryFun;
        m_CancelFun = CancelFun;
    }
    /// <summary>
    /// //只显示一个按钮，并且是在中间
    /// </summary>
    /// <param name="showTip"></param>
    /// <param name="QueryFun"></param>
    public static void ShowMsxBox(string showTip, ExeFunction QueryFun)
    {
        if (showTip.Equals(string.Empty))
        {
            return;
        }
        SetAct(true);
        static_Lable.text = showTip;
        static_btn_Query.gameObject.SetActive(false);
        static_btn_Cancel.gameObject.SetActive(false);
        static_btnQuery_Center.gameObject.SetActive(true);
        static_panel.enabled = true;
        m_QueryFun = QueryFun;
        // Cleared so that a cancel callback left over from an earlier two-button box cannot fire.
        m_CancelFun = null;
    }

    private void OnClickQuery()
    {
        // The box hides before the callback runs, so a callback may open a new box.
        SetAct(false);
        if (m_QueryFun != null)
        {
            m_QueryFun();
        }
    }

    private void OnClickCancel()
    {
        // Hides the box before the callback runs, as the query path does.
        SetAct(false);
        if (m_CancelFun != null)
        {
            m_CancelFun();
        }
    }

    /// <summary>
    /// Hides the box without running or clearing the stored callbacks.
    /// </summary>
    public static void Clear()
    {
        SetAct(false);
    }
}
