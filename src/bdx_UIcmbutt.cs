using UnityEngine;
using System.Collections;

/// <summary>
/// Signature of the static chip events; the handler receives the button that raised it.
/// </summary>
public delegate void bdx_uicmEvents(bdx_UIcmbutt uicm);
/// <summary>
/// UI筹码选择.
/// </summary>
public class bdx_UIcmbutt : MonoBehaviour
{
    /// <summary>
    /// 显示头像图片.
    /// </summary>
	public UISlicedSprite face;
    /// <summary>
    /// 选择状态特效！
    /// </summary>
	public Transform lizi;
    /// <summary>
    /// 碰撞区域.
    /// </summary>
	public Collider coder;
    /// <summary>
    /// 携带的底注数值.
    /// </summary>
	public int val;
    /// <summary>
    /// 携带的筹码编号.
    /// </summary>
    public byte cmbianhao;
    /// <summary>
    /// 是否有点击筹码改变功能.
    /// </summary>
	public bool eventmouse = false;
    /// <summary>
    /// 是否选择了此筹码.
    /// </summary>
	private bool iselected;
    /// <summary>
    /// 点击事件回调.
    /// </summary>
	public static event bdx_uicmEvents uiCmClick;
    /// <summary>
    /// 鼠标浮动事件回调.
    /// </summary>
	public static event bdx_uicmEvents uiCmMouseIn;
    /// <summary>
    /// 鼠标移开事件回调.
    /// </summary>
	public static event bdx_uicmEvents uiCmMouseOut;

	void Start()
	{
		isXuanz(iselected);
	}
	/// <summary>
	/// 鼠标点击筹码按钮执行！
	/// </summary>
	void OnMouseDown()
	{
		// Fires only when eventmouse is set and someone is subscribed. The events are static, so
		// every subscriber receives the events of every button.
		if (eventmouse && uiCmClick != null)
		{
			uiCmClick(this);
		}
	}
	/// <summary>
	/// 鼠标浮动鼠标执行！
	/// </summary>
	void OnMouseEnter()
	{
		if (eventmouse && uiCmMouseIn != null)
		{
			uiCmMouseIn(this);
		}
	}
	/// <summary>
	/// 鼠标离开筹码按钮执行！
	/// </summary>
	void OnMouseExit()
	{
		if (eventmouse && uiCmMouseOut != null)
		{
			uiCmMouseOut(this);
		}
	}
    /// <summary>
    /// 选择了此筹码！.
    /// </summary>
    /// <value><c>true</c> if iselected; otherwise, <c>false</c>.</value>
	public bool ISelected
	{
		// Write-only; setting it also shows or hides the selection effect.
		set{
			iselected = value;
			isXuanz (value);
		}
	}
    /// <summary>
    /// 选择状态下的特效显示！
    /// </summary>
    /// <param name="show"></param>
	void isXuanz(bool show)
	{
		lizi.gameObject.SetActive(show);
	}
	/// <summary>
	/// 特效动画.
	/// </summary>
	/// <returns></returns>
	IEnumerator lizianim()
	{
		// Rotates the effect while selected and stops once ISelected is set false.
		while (iselected)
		{
			lizi.Rotate( Vector3.forward * Time.deltaTime * 200);
			yield return 2;
		}
	}
}
