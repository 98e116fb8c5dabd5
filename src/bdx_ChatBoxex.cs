/*
 * Routes chat messages to bubbles. Awake hooks ShowChatBox to the chat event, and the clear-game
 * event removes both handlers. Only messages with type 3, frmId 0 and type2 not 2 are handled. The
 * sender's name is cut out of the text and compared with the nickname of player 0 or player 1,
 * whichever index matches the banker index. A match shows the text in that side's bubble for ten
 * seconds, and any other sender's full message goes to bdx_PlayerLiaoT.
 */
using UnityEngine;

public class bdx_ChatBoxex : MonoBehaviour {
    private const float ShowTime = 10f;
	public UIGameTip[] ChatBox;
	
	private static bdx_ChatBoxex chatBoxex;
	
	private static UIGameTip[] staticChatBox = null;

	private byte zhuangjia{
		get{
			return bdx_GameRun.Self.Zhuangindex;
		}
	}
	
	void Awake(){
		staticChatBox = ChatBox;
		MessageLogic.event_MoreChat += new Event_MoreChat(this.ShowChatBox);
		MessageLogic.event_ClearGame += new Event_Function(MessageLogic_event_ClearGame);
	}

	private void MessageLogic_event_ClearGame()
	{
		// A new delegate made from the same target and method counts as equal, so this removes the
		// handlers that Awake added.
		MessageLogic.event_MoreChat -= new Event_MoreChat(this.ShowChatBox);
		MessageLogic.event_ClearGame -= new Event_Function(MessageLogic_event_ClearGame);
	}
	
	public static bdx_ChatBoxex Self{
		get{
			return chatBoxex;
		}
	}
	
	// Use this for initialization
	void Start () {
		if(chatBoxex==null){
			chatBoxex=this;
		}
	}
	
	public static void ShowChatBox(int index, string msg) {
	}
	
	public void ShowChatBox(int type, int type2, int siteIndex, int frmId, int uid, string pmsg){
		if (type == 3 && frmId == 0 && type2 != 2)
		{
			string msg = pmsg;
			// The text must have a ']' before "[-]". Example: "[c]Name[-]hello" gives the name
			// "Name" and the text "hello".
			int first = msg.IndexOf("]");
			int start = msg.IndexOf("[-]");
			string PlayerName = msg.Substring(first+1, start-first-1);
			string mesg = msg.Substring(start+3, msg.Length-(start+3));
			
			string nick = null;
			if(zhuangjia == 0){
				// The nickname is cut at its first NUL; if it has none, nick stays null, the match
				// fails and the message goes to PlayPTPXX.
				int index = Desk.Players[0].Nick.IndexOf('\0', 0);
				if(index >= 0)
					nick = Desk.Players[0].Nick.Substring(0, index);
			}else{
				int index = Desk.Players[1].Nick.IndexOf('\0', 0);
				if(index >= 0)
					nick = Desk.Players[1].Nick.Substring(0, index);
			}
				
			int len = PlayerName.IndexOf('\0', 0);
			if(len >= 0)
				PlayerName = PlayerName.Substring(0, len);
			
			if(zhuangjia == 0)
			{
				if(PlayerName.Equals(nick)){
				    staticChatBox[0].ShowTip(mesg, ShowTime);
				}else{
					bdx_PlayerLiaoT.Self.PlayPTPXX(msg);
				}
			}else{
				if(PlayerName.Equals(nick)){
				    staticChatBox[1].ShowTip(mesg, ShowTime);
				}else{
					bdx_PlayerLiaoT.Self.PlayPTPXX(msg);
				}
			}
		}
	}
}
