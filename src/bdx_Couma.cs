/*
 * A chip whose sprite name is set from its number and whose draw depth is set from Cen. MoveTo
 * glides it from one transform's pose to another's over a given time. With a time of 0 or less, or
 * an inactive object, it snaps straight to the target.
 */
using UnityEngine;
using System.Collections;

public class bdx_Couma : MonoBehaviour {

	public GameObject imt;
	public UISlicedSprite PaiRender;
	private byte Cmval;
	
	public byte Cmbhao{
		get{
			return Cmval;
		}
		set{
			Cmval=value; 
			PaiRender.spriteName=Cmval.ToString();
		}
	}
	
	public int Cen{
		set{
			PaiRender.depth=value;
		}
	}
	
	public void MoveTo(Transform fromTrans, Transform toTrans, float time){
		if(time>0&&this.gameObject.activeSelf){
			StartCoroutine(moveTrans(fromTrans, toTrans, time));
		}else{
			transform.position=toTrans.position;
			transform.rotation=toTrans.rotation;
		}
	}
	
	/// <summary>
	/// The start and end poses are read once, so later moves of either transform are ignored. Lerp
	/// and Slerp clamp t, so an elapsed time that overshoots on the last frame still ends exactly
	/// on the target.
	/// </summary>
	IEnumerator moveTrans(Transform fromTrans,Transform toTrans,float time){
		float val=0;
		float smoothval=0;
		float bTime=Time.time;
		Vector3 fpos=fromTrans.position;
		Vector3 tpos=toTrans.position;
		Quaternion fqua=fromTrans.rotation;
		Quaternion tquat=toTrans.rotation;
		while(val < time){
			val = Time.time - bTime;
			smoothval = val / time;
			transform.position = Vector3.Lerp(fpos, tpos, smoothval);
			transform.rotation = Quaternion.Slerp(fqua, tquat, smoothval);
			yield return 2;
		}
	}
}
