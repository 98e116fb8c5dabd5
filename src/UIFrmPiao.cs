/*
 * Offers the piao choice after Show. Each button, or the countdown's timeout through
 * sm_btn0_click, sends a choice code with the stored maximum, stops the countdown and closes the
 * panel.
 */
using UnityEngine;

public class UIFrmPiao : MonoBehaviour
{

	[SerializeField]
	private UILabel lbBtnPiao1;
	[SerializeField]
	private UILabel lbBtnPiao2;

	private byte piaoMaxVal;
	
	private static UIFrmPiao self = null;
	
	public static UIFrmPiao Self {
		get {
			return self;
		}
		
	}
	void Start ()
	{
		if (self == null) {
			self = this;
		}
		gameObject.SetActive(false);
	}
	
	public void Show (byte piaoMax)
	{
		piaoMaxVal = piaoMax;
		// A maximum of 0 sends choice 1 at once and never opens the panel.
		if (piaoMax == 0) {
			//直接选择不飘
			GameMsg.Self.SendMsg_4_9(piaoMaxVal,1);
		} else {
			// For a maximum of 3 the two buttons read 2 and 3.
			lbBtnPiao1.text = GameString.cnString.Sf_piao + " " + (piaoMax-1).ToString ();
			lbBtnPiao2.text = GameString.cnString.Sf_piao + " " + piaoMax.ToString ();
			gameObject.SetActive (true);
		}
	}

	public void sm_btn0_click ()
	{
		GameMsg.Self.SendMsg_4_9 (piaoMaxVal, 1);
		UIDaojishi.Self.Hide ();
		gameObject.SetActive (false);
	}

	void sm_btn1_click ()
	{
		GameMsg.Self.SendMsg_4_9 (piaoMaxVal, 2);
		UIDaojishi.Self.Hide ();
		gameObject.SetActive (false);
	}

	void sm_btn2_click ()
	{
		GameMsg.Self.SendMsg_4_9 (piaoMaxVal, 3);
		UIDaojishi.Self.Hide ();
		gameObject.SetActive (false);
	}
}
