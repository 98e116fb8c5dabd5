/*
 * Shows one of four fixed tips; a positive time schedules a hide, which only takes effect while
 * ispaidui is false.
 */
using UnityEngine;
using System.Collections;

public class UIFrmTips : MonoBehaviour
{

	private UILabel lbTip;

	private static UIFrmTips self = null;

	private bool ispaidui;

	public static UIFrmTips Self {
		get {
			return self;
		}
		
	}

	void Start ()
	{
		if (self == null) {
			self = this;
		}
		lbTip = gameObject.transform.FindChild ("lbTip").GetComponent<UILabel> ();
		HideTip ();
	}

	public void ShowTip (int type, float time)
	{
		gameObject.SetActive(true);
		if (type == 1) {
			ispaidui=true;
			lbTip.text = GameString.cnString.Tp_paidui;
		}
		else if (type == 2) {
			ispaidui=false;
			lbTip.text = GameString.cnString.Tp_likai;
		}
		else if (type == 3) {
			ispaidui=true;
			lbTip.text = GameString.cnString.Tp_wait;
		}
		if(type == 4){
			ispaidui=true;
			lbTip.text = GameString.cnString.gametip_exitDesk;
		}
		// Only type 2 clears ispaidui, so tips of types 1, 3 and 4 stay up until HideTip; any
		// other type keeps the previous text and flag.
		if (time > 0) {
			StartCoroutine(Hide(time));
		}
	}
	
	IEnumerator Hide (float tm)
	{
		yield return new WaitForSeconds(tm);
		// The flag is read when the wait ends, so a later ShowTip decides the outcome.
		if (!ispaidui) {
			HideTip ();
		}
	}

	public void HideTip ()
	{
		gameObject.SetActive(false);
	}
}
