/*
 * Handles the game's command-4 messages in both directions. Start subscribes DealGameMsg to
 * MessageLogic's message-arrival event. DealGameMsg routes each arriving message by sub-command to
 * a DealMsg_4_x reader, which pulls fields from the MessageDate in wire order and passes them to
 * bdx_GameRun, bdx_UIUserInfo, bdx_Prop or bdx_UIbuttHelper through their Self instances. The
 * SendMsg_4_x methods write a head with command 4 and a sub-command, then the payload, and hand
 * the message to MessageManage. The static self is shared state: the first instance to run Start
 * sets it, and it decides which instance handles messages.
 */
using UnityEngine;
using System.Collections.Generic;
public class bdx_GameMsg:MonoBehaviour
{
		
		/// <summary>
		/// Null until the first instance's Start runs; MessageLogic_event_ClearGame does not reset
		/// it, so Self keeps pointing at that instance afterwards.
		/// </summary>
		private static bdx_GameMsg self=null;
	
		public static bdx_GameMsg Self {
				get {
						return self;
				}
		}
	
		// Use this for initialization
		void Start ()
		{
				// Only the first instance becomes Self; every instance subscribes below, but only Self
				// handles the messages.
				if(self==null){
						self=this;
				}
				// Each instance adds its own pair of handlers, so each instance's clear handler
				// removes only its own pair.
				MessageLogic.event_MessageArrivaled += new Event_MessageArrivaled (DealGameMsg);
				MessageLogic.event_ClearGame += new Event_Function (MessageLogic_event_ClearGame);
		}

		void MessageLogic_event_ClearGame ()
		{
				// Removing a newly created delegate still works because C# delegate removal
				// matches on target object and method, so this drops exactly the handlers Start
				// added for this instance.
				MessageLogic.event_MessageArrivaled -= new Event_MessageArrivaled (DealGameMsg);
				MessageLogic.event_ClearGame -= new Event_Function (MessageLogic_event_ClearGame);
		}
	
		private void DealGameMsg (MessageDate msg)
		{
				// Instances other than Self are still subscribed and receive every message, so
				// this check stops a message from being processed more than once.
				if(self!=this){
						return;
				}
				// Messages with any other main command are ignored. Sub-command 60 and any
				// unlisted sub-command fall through with nothing read.
				if (msg.MessageCmd == 4) {
						switch (msg.MessageSCmd) {
								case 1:
										{
												DealMsg_4_1 (msg);
										}
										break;
								case 2:
										{
												DealMsg_4_2 (msg);
										}
										break;
								case 3:
										{
												DealMsg_4_3 (msg);
										}
										break;
								case 4:
										{
												DealMsg_4_4 (msg);
										}
										break;
								case 5:
										{
												DealMsg_4_5 (msg);
										}
										break;
								case 11:
										{
												DealMsg_4_11 (msg);
										}
										break;
								case 12:
										{
												DealMsg_4_12 (msg);
										}
										break;
								case 13:
										{
												DealMsg_4_13(msg);
										}
										break;
								case 22:
										{
												DealMsg_4_22(msg);
										}
										break;
								case 23:
										{
												DealMsg_4_23(msg);
										}
										break;
								case 30:
										{
												DealMsg_4_30(msg);
										}
										break;
								case 31:
										{
												DealMsg_4_31(msg);
										}
										break;
								case 32:
										{
												DealMsg_4_32(msg);
										}
										break;
								case 33:
										{
												DealMsg_4_33(msg);
										}
										break;
								
								case 50:
										{
												DealMsg_4_50 (msg);
										}
										break;
								case 60:
										break;
								default:
										break;	
						}
				}
		}
	
		//准备发送
		public void SendMsg_4_1 (bool isReady)
		{
				MessageDate msg = new MessageDate ();
				MessageManage.InitMessageHead (msg, 4, 1);
			// The payload is a single byte: 20 when isReady is true, otherwise 10.
			byte state=10;
				if (isReady) {
					state=20;
				}
				msg.WriteDate (state);
				MessageManage.SendMessage (msg);
		}
	
		public void SendMsg_4_2 ()
		{
				MessageDate msg = new MessageDate ();
				MessageManage.InitMessageHead (msg, 4, 2);
				// Sub-commands 2, 3, 22, 32 and 33 all send the single byte 1 as payload; only the
				// sub-command in the head differs.
				byte b = 1;
				msg.WriteDate (b);
				MessageManage.SendMessage (msg);
		}
		public void SendMsg_4_3 ()
		{
				MessageDate msg = new MessageDate ();
				MessageManage.InitMessageHead (msg, 4, 3);
				byte b = 1;
				msg.WriteDate (b);
				MessageManage.SendMessage (msg);
		}
		public void SendMsg_4_4(byte type,long coin)
		{
				MessageDate msg = new MessageDate ();
				MessageManage.InitMessageHead (msg, 4, 4);
				// The order of writes defines the payload layout: type first, then coin.
				msg.WriteDate (type);
				msg.WriteDate (coin);
				MessageManage.SendMessage (msg);
		}
	
		public void SendMsg_4_13(byte pot,int val,byte coinunit)
		{
				MessageDate msg = new MessageDate ();
				MessageManage.InitMessageHead (msg, 4, 13);
				// Writes pot, val and coinunit in the same order DealMsg_4_13 reads them after its
				// leading type byte.
				msg.WriteDate (pot);
				msg.WriteDate (val);
				msg.WriteDate (coinunit);
				MessageManage.SendMessage (msg);
		}
		public void SendMsg_4_22 ()
		{
				MessageDate msg = new MessageDate ();
				MessageManage.InitMessageHead (msg, 4, 22);
				byte b = 1;
				msg.WriteDate (b);
				MessageManage.SendMessage (msg);
		}

		//聊天
		public void SendMsg_4_30(byte type)
		{
				
				MessageDate msg=new MessageDate();
				MessageManage.InitMessageHead(msg,4,30);
				msg.WriteDate(type);
				MessageManage.SendMessage(msg);
		}
		
		//道具列表
		public void SendMsg_4_32()
		{
				MessageDate msg=new MessageDate();
				MessageManage.InitMessageHead(msg,4,32);
				byte b = 1;
				msg.WriteDate(b);				
				MessageManage.SendMessage(msg);
		}
		
		//使用道具
		public void SendMsg_4_33()
		{
				MessageDate msg=new MessageDate();
				MessageManage.InitMessageHead(msg,4,33);
				byte b = 1;
				msg.WriteDate(b);				
				MessageManage.SendMessage(msg);
		}
	
		// 上下庄
		public void SendMsg_4_5(byte type)
		{
				MessageDate msg =new MessageDate();
				MessageManage.InitMessageHead(msg,4,5);
				msg.WriteDate(type);
				
				MessageManage.SendMessage(msg);
		}
	
		private void DealMsg_4_1 (MessageDate msg)
		{
				// Reads the site id and ready mark and maps the site to a player index; nothing is
				// passed on from here.
				byte siteId = msg.ReadByte ();
				//类型
				byte readyMark = msg.ReadByte ();
				byte playerIndex = Desk.GetPlayerIndexBySiteId (siteId);
		}
	
		//入桌应答
		private void DealMsg_4_2 (MessageDate msg)
		{
				// Fields must be read in exactly this order, since MessageDate is read
				// sequentially and one missed or extra read shifts every later field.
				long zjmenkan = msg.ReadInt64 ();
				byte state = msg.ReadByte ();
				int zhuang_uid = msg.ReadInt32 ();
				byte junum = msg.ReadByte ();
				byte playerNum = msg.ReadByte ();
				// Table sizes come from byte counts, so each table holds 0 to 255 rows; a count of
				// 0 gives an empty array and the loop reads nothing.
				List<byte>[] xzpai = new List<byte>[playerNum];

				for (int i = 0; i < playerNum; i++) {
						byte siteid = msg.ReadByte ();
						byte first = msg.ReadByte ();
						byte second = msg.ReadByte ();
						// Rows keep the order they were sent in; each carries its site id, which
						// the hands are matched by.
						xzpai [i] = new List<byte> ();
						xzpai [i].Add (siteid);
						xzpai [i].Add (first);
						xzpai [i].Add (second);
				}

				//下注设置   根据不同的情况设置界面
				byte alltime = msg.ReadByte ();
				byte lefttime = msg.ReadByte ();
				long zjallcoin = msg.ReadInt64 ();
				long leftjzcoin = msg.ReadInt64 ();
				byte poolnum = msg.ReadByte ();
				// Each pot row is two consecutive Int64 values, the pot's total and the own stake, stored in that order.
				List<long>[] pool = new List<long>[poolnum];
				for (int i = 0; i < poolnum; i++) {
						pool [i] = new List<long> ();
						pool [i].Add (msg.ReadInt64 ());
						pool [i].Add (msg.ReadInt64 ());
				}
				bdx_GameRun.Self.G_indesk (zjmenkan, state, zhuang_uid, junum, xzpai, alltime, lefttime, zjallcoin, leftjzcoin, pool);
		}
	
		private void DealMsg_4_3 (MessageDate msg)
		{
				byte siteId = msg.ReadByte ();
				Player zhuangPlayer = new Player ();
				// The dealer's profile fields are read in a fixed order that must match the
				// sender's layout.
				zhuangPlayer.m_Uid = msg.ReadInt32 ();
				zhuangPlayer.Nick = msg.ReadUTf8String (32);
				zhuangPlayer.TouX = msg.ReadInt32 ();
				zhuangPlayer.Usex = msg.ReadByte ();
				zhuangPlayer.Title = msg.ReadInt32 ();
				zhuangPlayer.chatLevel = msg.ReadInt32 ();
				zhuangPlayer.playerType = msg.ReadInt32 ();
				zhuangPlayer.m_Coin0 = msg.ReadInt64 ();
				zhuangPlayer.m_Coin5 = msg.ReadInt64 ();
				zhuangPlayer.m_Coin3 = msg.ReadInt64 ();
				zhuangPlayer.m_Coin6 = msg.ReadInt64 ();
				zhuangPlayer.GameWinNum = msg.ReadInt32 ();
				zhuangPlayer.GameLoseNum = msg.ReadInt32 ();
				zhuangPlayer.m_Coin7 = msg.ReadInt64 ();
				zhuangPlayer.Ip = msg.ReadInt32 ();
				byte index = 0;
				// A uid of 0 or less leaves the desk unchanged and skips G_ShangZhuang. If the
				// player in slot 0 is not the dealer, the dealer fills slot 1 and index 1 is
				// passed. If the uids match, index stays 0.
				if (zhuangPlayer.m_Uid > 0) {
						if (Desk.Players [0].Uid != zhuangPlayer.Uid) {
								Desk.Players [1] = zhuangPlayer;
								bdx_UIUserInfo.Self.ShowZjInfo ();
								index = 1;
						}
						bdx_GameRun.Self.G_ShangZhuang (index, siteId);
				}

		}
	
		private void DealMsg_4_4 (MessageDate msg)
		{
				byte ret = msg.ReadByte ();
				byte type = msg.ReadByte ();
				byte myset = msg.ReadByte ();
				byte eleNum = msg.ReadByte ();//数量
		
				bool IsHave=false;
				List<bdx_Zjmember> list = new List<bdx_Zjmember> ();
				for (int i = 0; i < eleNum; i++) {
						bdx_Zjmember zjm =new bdx_Zjmember();
						// Entries are numbered from 1 in arrival order, and IsHave records whether
						// the player in slot 0 is among them.
						zjm.bianhao = i + 1;
						zjm.name = msg.ReadUTf8String (32);
						zjm.uid=msg.ReadInt32();
						if (zjm.uid == Desk.Players [0].Uid) {
								IsHave=true;
						}
						zjm.coin = msg.ReadInt64 ();
						list.Add (zjm);
				}
				// An entry for the slot 0 player is appended only when that player is absent and
				// both ret and type are 1. For example, ret 1, type 1 and three non-matching
				// entries give a fourth entry numbered 4, holding that player's Nick, Uid and
				// m_Coin0.
				if (!IsHave) {
						if(ret==1&&type==1){
							IsHave=false;
						}else{
							IsHave=true;
						}
				}
				if (!IsHave) {
						bdx_Zjmember zjm  = new bdx_Zjmember ();

						// The appended entry takes the number after the server's last entry.
						zjm.bianhao = eleNum + 1;
						zjm.name = Desk.Players[0].Nick;
						zjm.uid=Desk.Players[0].Uid;
						zjm.coin=Desk.Players[0].m_Coin0;
						list.Add (zjm);
				}
				bdx_GameRun.Self.G_xinliebiao (ret, type, myset, list);
		}
	
		private void DealMsg_4_11 (MessageDate msg)
		{
				byte gamenum = msg.ReadByte ();
				long allxzcoin = msg.ReadInt64 ();
				byte saiziNum = msg.ReadByte ();
				List<byte> saizi = new List<byte> ();
				// The dice values follow as saiziNum single bytes, passed to G_Gamego in the order
				// they arrive.
				for (int i = 0; i < saiziNum; i++) {
						saizi.Add (msg.ReadByte ());
				}
				bdx_GameRun.Self.G_Gamego (gamenum, allxzcoin, saizi);
		}
	
		//通知庄家，通知dll模块下注
		private void DealMsg_4_12 (MessageDate msg)
		{
				// pos must still be read to reach time, although only time is passed on.
				byte pos = msg.ReadByte ();
				byte time = msg.ReadByte ();
				bdx_GameRun.Self.G_xiazu (time);
		}
	
		//通知闲家，通知下注
		private void DealMsg_4_13 (MessageDate msg)
		{
				// Reads type, then the same pot, val and coinunit triple that SendMsg_4_13 writes,
				// followed by the pot total and the remaining coin.
				byte type = msg.ReadByte ();
				byte pot = msg.ReadByte ();
				int val = msg.ReadInt32 ();
				byte coinunit = msg.ReadByte ();
				long potallcoin=msg.ReadInt64();
				long leftcoin=msg.ReadInt64();
				bdx_GameRun.Self.G_playerxiazu (type, pot, val, coinunit,potallcoin,leftcoin);
		}
	
		//coinlist 所有不同的coinunit集合
		private void DealMsg_4_22 (MessageDate msg)
		{
				byte type = msg.ReadByte ();
				byte _coinLength = msg.ReadByte ();
				List<long> coinlist = new List<long> ();
				// The list holds _coinLength Int64 values, and one more Int64 for leftcoin follows
				// it.
				for (int i = 0; i < _coinLength; i++) {
						coinlist.Add (msg.ReadInt64 ());
				}
				long leftcoin = msg.ReadInt64 ();
				bdx_GameRun.Self.G_xaizuupdate (type,leftcoin,coinlist);
		}
	
		private void DealMsg_4_23 (MessageDate msg)
		{
				byte cardNum = msg.ReadByte ();
				// Unlike the hands in DealMsg_4_2, these are indexed by site id in an array sized
				// by the hand count. All three bytes are read even for skipped rows, which keeps
				// the stream aligned. For example, cardNum 3 with site ids 0, 2 and 5 fills slots
				// 0 and 2, skips site 5 and leaves slot 1 null.
				List<byte>[] cardlist = new List<byte>[cardNum];
				for (int i = 0; i < cardNum; i++) {
						byte siteid=msg.ReadByte ();
						byte first = msg.ReadByte ();
						byte second = msg.ReadByte ();
						if (siteid >= cardlist.Length) {
								continue;
						}
						cardlist[siteid] = new List<byte> ();
						cardlist[siteid].Add (first);
						cardlist[siteid].Add (second);
				}
				bdx_GameRun.Self.G_fanpai (cardlist);
		}
	
		//jidan  默认1
		private void DealMsg_4_30 (MessageDate msg)
		{
				byte type = msg.ReadByte ();
				// playerIndex is read only to step past it to coin.
				byte playerIndex = msg.ReadByte ();
				int coin = msg.ReadInt32 ();
				bdx_GameRun.Self.G_jidan (type, coin);
		}
	
		private void DealMsg_4_31 (MessageDate msg)
		{
				byte playerIndex = msg.ReadByte ();//玩家位置 -1表示没有玩家用到道具
				string useresName = msg.ReadUTf8String (32);
				bdx_Prop.Self.showprop (playerIndex, useresName);
		}
	
		private void DealMsg_4_32 (MessageDate msg)
		{
				byte propNum = msg.ReadByte ();//道具数量
				// Slots are addressed by the position sent with each id. A position at or beyond
				// propNum is dropped after its id has been read, and any slot with no entry keeps
				// 0.
				int[] proplist = new int[propNum];
				for (int i = 0; i < propNum; i++) {
						byte pos=msg.ReadByte();
						int propId = msg.ReadInt32 ();//道具id
						if (pos < proplist.Length) {
								proplist [pos] = propId;
						}
				}
				bdx_Prop.Self.Xuanwendanji (proplist);
		}
	
		//道具配置信息
		private void DealMsg_4_33 (MessageDate msg)
		{
				byte num = msg.ReadByte ();
				List<int>[] proplist = new List<int>[num];
				// Each row holds five ints in this order: two Int32 values, then three bytes
				// widened to int.
				for (int i = 0; i < num; i++) {
						proplist [i] = new List<int> ();
						proplist [i].Add (msg.ReadInt32 ());
						proplist [i].Add (msg.ReadInt32 ());
						proplist [i].Add ((int)msg.ReadByte ());//priceType
						proplist [i].Add ((int)msg.ReadByte ());//isin
						proplist [i].Add ((int)msg.ReadByte ());
				}
				long _silvery = msg.ReadInt64 ();//银子
				bdx_UIbuttHelper.Self.Getcmpeizhi (proplist);

		}
	
		//通知结算分数
		private void DealMsg_4_50 (MessageDate msg)
		{
				// The settlement table and the dealer table use the same row layout: a byte
				// widened to long, then two Int64 values. The dealer table starts right after the
				// last row of the first table.
				byte Num = msg.ReadByte ();
				List<long>[] list = new List<long>[Num];
				for (int i = 0; i < Num; i++) {
						list [i] = new List<long> ();
						list [i].Add ((long)msg.ReadByte ());
						list [i].Add (msg.ReadInt64 ());
						list [i].Add (msg.ReadInt64 ());
				}
				byte zjnum = msg.ReadByte ();
				List<long>[] zjlist = new List<long>[zjnum];
				for (int i = 0; i < zjnum; i++) {
					zjlist [i] = new List<long> ();
					zjlist [i].Add ((long)msg.ReadByte ());
					zjlist [i].Add (msg.ReadInt64 ());
					zjlist [i].Add (msg.ReadInt64 ());
				}
				bdx_GameRun.Self.G_suangfen (Num, list, zjlist);
		}
	
		//处理主动下庄、取消
		private	void DealMsg_4_5 (MessageDate msg)
		{
				// The payload is the single type byte, the same layout SendMsg_4_5 writes.
				byte type = msg.ReadByte ();
				bdx_GameRun.Self.G_ZJxzhuang (type);
		}
}
