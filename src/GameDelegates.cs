using System.Collections.Generic;

// The game's delegate types: one file for all of them, as their handlers in src take them.

/// <summary>OK/Cancel callback of HallMsgBox (may be null).</summary>
public delegate void ExeFunction();

/// <summary>Parameterless notice, e.g. MessageLogic.event_ClearGame.</summary>
public delegate void Event_Function();

/// <summary>Desk notice: 1 = arrived at the desk, 2 = game entered, 4 = left the game, 5 = chat.</summary>
public delegate void Event_Desk(int type, string desc);

public delegate void Event_Player_Change(Player p, int type);

public delegate void Event_ChangeDeskColor(byte type, int index);

/// <summary>Sound settings: type 1 = effect channels, 2 = background music.</summary>
public delegate void Event_SetSound(int type, bool On_Off, float value);

/// <summary>Login result; ret 1 = success.</summary>
public delegate void Event_LoginGame(int ret, Player p);

public delegate void Event_DecodeMsg_2_11(int ret, int opt, CurrRoomInfo roomInfo, string desc);

public delegate void Event_MessageArrivaled(MessageDate Msg);

public delegate void Event_InputMoney();

public delegate void Event_Prize(int type, int num);

public delegate void Event_DecodeMsg_2_50(int type, List<MatchCoin> list);

public delegate void Event_MoreChat(int type, int type2, int siteIndex, int frmId, int uid, string pmsg);

public delegate void matchWitchOnClick(GameMatchInfo match);

public delegate void Event_Chat(int type, int type2, int siteIndex, int frmId, string msg);

public delegate void Event_Score(bool boo);

public delegate void Event_DecodeMsg_2_60(List<achieve> list);

public delegate void Event_ScreenType(ScreenType stype);

public delegate void Event_MatchInfo(GameMatchInfo match);

public delegate void Event_AwardImg(GameAwards award);

public delegate void Event_Majiang(Majiang mj);
