/*
 * Shows the local time as hours and minutes in the attached label, refreshed every sixty seconds
 * from Start.
 */
using UnityEngine;
using System;
	
public class UISysTime : MonoBehaviour {
	
	private UILabel lbTime;
	void Start(){
		lbTime=transform.GetComponent<UILabel>();
		InvokeRepeating("updateTime", 0f, 60f); 
	}
	void updateTime(){
		lbTime.text=DateTime.Now.ToString("HH:mm");
	}
}
