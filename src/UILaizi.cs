/*
 * Shows the room name and a multiplier label; ShowBeilv plays a sound and a half-second animation
 * that reveals the multiplier set by SetBeilv.
 */
using UnityEngine;
using System.Collections;

public class UILaizi : MonoBehaviour
{
	private UILabel lbbei;
	
	private Transform imgAni;

	private UILabel roomName;

	private UILabel fanjianroom;
	
	private static UILaizi self = null;

	public static UILaizi Self {
		get {
			return self;
		}		
	}
	void Start ()
	{
		// Unlike the other panels, Self is replaced by every instance that starts.
		self = this;
		lbbei = transform.FindChild ("lbJiabei").GetComponent<UILabel> ();
		// fanjianroom and roomName look up the same lbRoomName label.
		fanjianroom = transform.FindChild ("lbRoomName").GetComponent<UILabel> ();
		imgAni = transform.FindChild ("imgAni"); 
		roomName = transform.FindChild ("lbRoomName").GetComponent<UILabel> (); 
		Hide();
	}

	public void SetLaizi (byte val) {
	}

	//获取房间名字
	void Getroom(){
		// Leaves the previous name in place when no current room type is returned.
		if (Room.GetCurrRoomType()!=null)
		{
			fanjianroom.text = Room.GetCurrRoomType().RoomName;
		}
	}

	public void SetBeilv(int val) {
		// A value of 4 displays X 4.
		lbbei.text = "X " + val.ToString ();
	}

	public void ShowLaizi () {
		gameObject.SetActive(true);
		Getroom();
		lbbei.gameObject.SetActive(false);
		imgAni.gameObject.SetActive(false);
	}

	public void ReShow() {
		gameObject.SetActive(true);
		imgAni.gameObject.SetActive(false);
	}

	public void Hide ()
	{
		gameObject.SetActive(false);
	}

	public void ShowBeilv () {
		StartCoroutine (showBeilv ());
	}

	IEnumerator showBeilv ()
	{
		bdx_SoundHelper.Self.PlaySound ("btnChi", bdx_SoundType.uiSound);
		imgAni.gameObject.SetActive (true);
		lbbei.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		// The multiplier label stays visible after the animation ends, and JiabeiAni is hidden as
		// well.
		imgAni.gameObject.SetActive (false);
		JiabeiAni.Self.Hide();
	}
}
