/*
 * Moves the banker marker onto a seat and marks whose turn it is. transSeat[2] is the banker
 * marker: it takes the banker seat's pose while that seat's own marker is hidden. ShowOper loops
 * the animation on the current player's bar and sets the previous bar to play once. lastOperIndex
 * 5 means no bar is active yet.
 */
using UnityEngine;

public class bdx_DeskShowOper : MonoBehaviour {
	
	public Transform[] transSeat = new Transform[5];
	public Transform[] colorBar = new Transform[4];
	private byte lastOperIndex = 5;

	void Start () {
		if(self==null){
			self=this;
		}
		transSeat[2].gameObject.SetActive(false);
	}
	
	private static bdx_DeskShowOper self=null;
	public static bdx_DeskShowOper Self{get{return self;}}
	
	public void Init(){
		lastOperIndex = 5;
		for(int i = 0; i < 2; i ++){
			colorBar[i].animation["currOperAni"].wrapMode = WrapMode.Once;
		}
		
		for(int i = 0; i < 2; i ++){
			transSeat[i].gameObject.SetActive(true);
		}
		transSeat[2].gameObject.SetActive(false);
	}
	
	public void ShowSeat(byte zhuangindex){

		// Only site ids 1 and 2 turn the board; any other id keeps the current rotation.
		switch(Desk.Players[0].Siteid) 
		{
		case 1:
			base.transform.rotation = Quaternion.Euler(new Vector3(270f,180,0));
			break;
		case 2:
		    base.transform.rotation = Quaternion.Euler(new Vector3(270f,0,0));
			break;
		}

		transSeat[2].gameObject.SetActive(true);
		transSeat[2].transform.position = transSeat[zhuangindex].transform.position;
		transSeat[2].transform.rotation = transSeat[zhuangindex].transform.rotation;
		transSeat[zhuangindex].gameObject.SetActive(false);
	}
	//显示庄闲操作
	public void ShowOper(byte playerIndex){
		if(playerIndex != lastOperIndex){
			// Only bars 0 and 1 are switched back, matching what Init resets.
			if(lastOperIndex < 2){
			    colorBar[lastOperIndex].animation["currOperAni"].wrapMode = WrapMode.Once;
            }
			colorBar[playerIndex].animation["currOperAni"].wrapMode = WrapMode.Loop;
			colorBar[playerIndex].animation.Play();
			lastOperIndex = playerIndex;
		}
	}
}
