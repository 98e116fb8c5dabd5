/*
 * Holds shared hall constants and static switches that any code may change. OptSafebox returns
 * MessageLogic's in-game flag.
 */
using UnityEngine;

public class HallConfig {
	
	public const int DESK_MINNUM = 3;
	public const int DESK_MAXNUM = 3;
	
	public const string Android_Msg_Obj = "com.utils.Utils";
	public const string URL_Iphone_payBack_ = "http://www.gamehall.example/Mobile/charge/iphoneBack.html";
	public const string tmpKey = "YOUR_TMP_KEY";
	
	public static bool UIFrmTimePrize_Enable;
	
	public static string packageName = "com.jalrevex.tc.xiaogkwx.xiaogkwxProxyActivity";
	
	public static bool UIFrmChat_Enable = true;
	public static bool UIFrmChatBtns_Enable = true;
	
	public static bool OptSafebox(){
		return MessageLogic.IsInGameing;
	}
}
