/*
 * Turns each incoming message into the hall's events and shared static state, and builds the
 * outgoing hall and desk requests. OnMessage first hands the raw message to every
 * event_MessageArrivaled subscriber, rewinds it, then dispatches on cmd and scmd to code that
 * reads the fields in exactly the order the sender wrote them. The login, room-entry and desk
 * decoders update static fields (login data, Room, Desk seats, IsInGameing) before raising their
 * event, so handlers already see the new state. A successful room entry additively loads the
 * matching game scene once and records that frame in HoldFrame. Each request is built with NewMsg,
 * written field by field, and passed to MessageManage.SendMessage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hall's side of the protocol: raises event_MessageArrivaled for every message, decodes the
/// hall and desk messages into its other events (README "Messages" lists each one), sends the
/// 2_x and 3_x requests and keeps the login and game state the scripts read.
/// </summary>
public class MessageLogic
{
    public static event Event_MessageArrivaled event_MessageArrivaled;
    public static event Event_LoginGame event_LoginGame;
    public static event Event_Function event_ClearGame;
    public static event Event_SetSound event_SetSound;
    public static event Event_DecodeMsg_2_11 event_DecodeMsg_2_11;
    public static event Event_InputMoney event_InputMoney;
    public static event Event_DecodeMsg_2_50 event_DecodeMsg_2_50;
    public static event Event_Prize event_Prize;
    public static event Event_DecodeMsg_2_60 event_DecodeMsg_2_60;
    public static event Event_Desk event_Desk;
    public static event Event_Player_Change event_DeskPlayerChangeInfo;
    public static event Event_ChangeDeskColor event_ChangeDeskColor;
    public static event Event_Score event_Score;
    public static event Event_Chat event_Chat;
    public static event Event_MoreChat event_MoreChat;

    /// <summary>
    /// Created when the class is first used; getInstance returns this same object.
    /// </summary>
    public static MessageLogic instance = new MessageLogic();

    /// <summary>cg.loginState / LoginState value from the login message.</summary>
    public static int m_LoginState;
    /// <summary>
    /// Set by OnGameStart; cleared by the game-over methods, OnClearGameInfo and a desk message of
    /// type 4.
    /// </summary>
    public static bool IsInGameing;
    public static bool IsHidden_InputPanel;
    public static int RoomPanelConfig_opt;
    public static string RoomPanelConfig_title = string.Empty;
    public static string RoomPanelConfig_url = string.Empty;
    /// <summary>Round-end state of the mahjong game; 8 asks for another draw.</summary>
    public static int G_SuanFenOverState;
    /// <summary>The frame a game scene was loaded in: the rest of the queue waits for a later frame, whose Starts (the
    /// new scene's, which subscribe) run before any Update.</summary>
    public static int HoldFrame = -1;

    private static bool isTryPlayer;
    /// <summary>
    /// serverTime and serverTimeAt are set together by a successful login and read only through
    /// Time_Server.
    /// </summary>
    private static int serverTime;
    private static float serverTimeAt;
    private static readonly HashSet<string> loadedScenes = new HashSet<string>();

    /// <summary>Id of the game being played (GameConfig.GameID or Game2ID).</summary>
    public int currGameId;

    public static MessageLogic getInstance()
    {
        return instance;
    }

    /// <summary>Server clock in seconds: the login's value, running on with the game's time.</summary>
    public static int Time_Server
    {
        // Example: the login reports 1000 at Time.time 20.5; at Time.time 35.9 the result is 1000
        // + (int)15.4 = 1015, because the cast drops the fraction.
        get { return serverTime + (int)(Time.time - serverTimeAt); }
    }

    /// <summary>A trial (guest) account, as the login said; the room list then offers only registering.</summary>
    public static bool IsTryPlayer()
    {
        return isTryPlayer;
    }

    public static void OnGameStart()
    {
        IsInGameing = true;
    }

    public static void OnGameOver_NoTick()
    {
        IsInGameing = false;
    }

    /// <summary>Ends the game; 0 when the player can play on (shows the ready button), 1 when the room's coins are gone.</summary>
    public static int OnGameOver()
    {
        IsInGameing = false;
        // Seat 0 holds the logged-in player, filled by DecodeLogin. With no current room this
        // returns 0 without looking at coins.
        if (Room.currRoomInfo != null && Desk.Players[0].GetCoin(Room.currRoomInfo.coinType) <= 0)
        {
            return 1;
        }
        return 0;
    }

    public static void OnSuanFenOver()
    {
        IsInGameing = false;
    }

    /// <summary>Drops the game: every table script unsubscribes on event_ClearGame.</summary>
    public void OnClearGameInfo()
    {
        // Flags are cleared before the event, so handlers already see the game and desk as left.
        IsInGameing = false;
        Desk.InDesk = false;
        if (event_ClearGame != null)
        {
            event_ClearGame();
        }
    }

    /// <summary>Opens the betting table beside the hall (loaded once).</summary>
    public void LoadGame1()
    {
        currGameId = GameConfig.GameID;
        LoadOnce("bdx");
    }

    /// <summary>Opens the mahjong table beside the hall (loaded once).</summary>
    public void LoadGame2()
    {
        currGameId = GameConfig.Game2ID;
        LoadOnce("mj");
    }

    private static void LoadOnce(string scene)
    {
        // HashSet.Add returns false for a scene already loaded, so a second call neither reloads
        // it nor moves HoldFrame.
        if (loadedScenes.Add(scene))
        {
            Application.LoadLevelAdditive(scene);
            HoldFrame = Time.frameCount;
        }
    }

    /// <summary>Forgets the loaded game scenes (a new engine world).</summary>
    public static void ResetScenes()
    {
        // After this, the next LoadGame1 or LoadGame2 loads its scene again.
        loadedScenes.Clear();
        HoldFrame = -1;
    }

    private static MessageDate NewMsg(byte cmd, byte scmd)
    {
        MessageDate msg = new MessageDate();
        // MessageManage.InitMessageHead fills in cmd and scmd; the body starts empty.
        MessageManage.InitMessageHead(msg, cmd, scmd);
        return msg;
    }

    /// <summary>Full-screen choice: (1, st) st 0 = full screen, 1 = windowed.</summary>
    public static void SendMsg_2_3(int type, int st)
    {
        MessageDate msg = NewMsg(2, 3);
        // Each int goes out as 4 little-endian bytes, so this body is 8 bytes and the order must
        // match what the server reads.
        msg.WriteDate(type);
        msg.WriteDate(st);
        MessageManage.SendMessage(msg);
    }

    /// <summary>Enter (opt 1) or leave (opt 2) a room, or cancel ready (opt 3).</summary>
    public static void SendMsg_2_11(byte opt, int roomIndex, int roomId, byte b1, byte b2, int i2)
    {
        MessageDate msg = NewMsg(2, 11);
        // Body layout: byte, int, int, byte, byte, int, which makes 15 bytes in all.
        msg.WriteDate(opt);
        msg.WriteDate(roomIndex);
        msg.WriteDate(roomId);
        msg.WriteDate(b1);
        msg.WriteDate(b2);
        msg.WriteDate(i2);
        MessageManage.SendMessage(msg);
    }

    public static void SendMsg_2_21(int match_type, int bsIndex, int matchId)
    {
        MessageDate msg = NewMsg(2, 21);
        msg.WriteDate(match_type);
        msg.WriteDate(bsIndex);
        msg.WriteDate(matchId);
        MessageManage.SendMessage(msg);
    }

    /// <summary>Asks for relief coins.</summary>
    public static void SendMsg_2_30()
    {
        MessageManage.SendMessage(NewMsg(2, 30));
    }

    /// <summary>(2) claims the game-count prize.</summary>
    public static void SendMsg_2_50(int type)
    {
        MessageDate msg = NewMsg(2, 50);
        msg.WriteDate(type);
        MessageManage.SendMessage(msg);
    }

    /// <summary>Desk request: type 1 = sit/ready, 2 = stand up.</summary>
    public static void SendMsg_3_1(byte type, int deskId, int val)
    {
        MessageDate msg = NewMsg(3, 1);
        msg.WriteDate(type);
        msg.WriteDate(deskId);
        msg.WriteDate(val);
        MessageManage.SendMessage(msg);
    }

    /// <summary>(1) after a round's scoring: the game is counted.</summary>
    public static void SendMsg_3_5(int type)
    {
        MessageDate msg = NewMsg(3, 5);
        msg.WriteDate(type);
        MessageManage.SendMessage(msg);
    }

    private static string Text(MessageDate m, int len)
    {
        // The full fixed-width field is consumed either way; only the trailing zero padding is
        // removed from the text.
        return m.ReadUTf8String(len).TrimEnd('\0');
    }

    /// <summary>Raises event_MessageArrivaled, then decodes the message if it is one of README's events.</summary>
    public void OnMessage(MessageDate m)
    {
        if (event_MessageArrivaled != null)
        {
            // Subscribers may read from the message, so the rewind below is needed; without it the
            // decoders would start wherever a subscriber stopped.
            event_MessageArrivaled(m);
        }
        m.ResetRead();
        // Example: cmd 2, scmd 11 gives 211; cmd 5, scmd 3 gives 503. Keys without a case raise
        // only the raw event.
        switch (m.MessageCmd * 100 + m.MessageSCmd)
        {
            case 101: DecodeLogin(m); break;
            case 102: OnClearGameInfo(); break;
            case 103:
                {
                    int type = m.ReadInt32();
                    bool on = m.ReadByte() != 0;
                    // The sender puts the float's 32-bit pattern in an int field;
                    // Int32BitsToSingle reinterprets those bits rather than converting the number.
                    float value = BitConverter.Int32BitsToSingle(m.ReadInt32());
                    if (event_SetSound != null) event_SetSound(type, on, value);
                }
                break;
            case 201: DecodeRoomList(m); break;
            case 211: Decode_2_11(m); break;
            case 231:
                if (event_InputMoney != null) event_InputMoney();
                break;
            case 250:
                {
                    int type = m.ReadInt32();
                    // The count is a single byte, so a list holds at most 255 entries, each 12
                    // bytes (4 for type, 8 for amount).
                    int n = m.ReadByte();
                    List<MatchCoin> list = new List<MatchCoin>();
                    for (int i = 0; i < n; i++)
                    {
                        MatchCoin c = new MatchCoin();
                        c.coinType = m.ReadInt32();
                        c.coinNum = m.ReadInt64();
                        list.Add(c);
                    }
                    if (event_DecodeMsg_2_50 != null) event_DecodeMsg_2_50(type, list);
                }
                break;
            case 251:
                {
                    int type = m.ReadInt32();
                    int num = m.ReadInt32();
                    if (event_Prize != null) event_Prize(type, num);
                }
                break;
            case 260:
                {
                    // Each entry is two ints, 8 bytes.
                    int n = m.ReadByte();
                    List<achieve> list = new List<achieve>();
                    for (int i = 0; i < n; i++)
                    {
                        achieve a = new achieve();
                        a.id = m.ReadInt32();
                        a.val = m.ReadInt32();
                        list.Add(a);
                    }
                    if (event_DecodeMsg_2_60 != null) event_DecodeMsg_2_60(list);
                }
                break;
            case 302:
                {
                    int type = m.ReadInt32();
                    // Every 302 carries the 128-byte text, so it is read whatever the type.
                    string desc = Text(m, 128);
                    // Types 1 and 2 mark the player as seated; type 4 marks them as gone and ends
                    // the game. Any other type only raises the event.
                    if (type == 1 || type == 2)
                    {
                        Desk.InDesk = true;
                    }
                    else if (type == 4)
                    {
                        Desk.InDesk = false;
                        IsInGameing = false;
                    }
                    if (event_Desk != null) event_Desk(type, desc);
                }
                break;
            case 303:
                {
                    // The first read goes into a throwaway object, only to learn the seat index
                    // and to reach the type that follows the player data.
                    Player p = new Player().Read(m);
                    int type = m.ReadInt32();
                    // For an index past the seats, the handler receives the throwaway player
                    // instead of a seat's object.
                    if (p.PlayerIndex < Desk.Players.Length)
                    {
                        // fill the seat's own object, so every holder of it sees the change
                        m.ResetRead();
                        // This rereads from the start, so the read position again ends after the
                        // player data; type was already taken from the first pass.
                        p = Desk.Players[p.PlayerIndex].Read(m);
                    }
                    if (event_DeskPlayerChangeInfo != null) event_DeskPlayerChangeInfo(p, type);
                }
                break;
            case 304:
                {
                    byte type = m.ReadByte();
                    int index = m.ReadInt32();
                    if (event_ChangeDeskColor != null) event_ChangeDeskColor(type, index);
                }
                break;
            case 306:
                {
                    bool boo = m.ReadByte() != 0;
                    if (event_Score != null) event_Score(boo);
                }
                break;
            case 502:
                {
                    // Messages 502 and 503 share these four ints; 503 adds a uid before the
                    // 128-byte text.
                    int type = m.ReadInt32(), type2 = m.ReadInt32(), site = m.ReadInt32(), frm = m.ReadInt32();
                    string text = Text(m, 128);
                    if (event_Chat != null) event_Chat(type, type2, site, frm, text);
                }
                break;
            case 503:
                {
                    int type = m.ReadInt32(), type2 = m.ReadInt32(), site = m.ReadInt32(), frm = m.ReadInt32();
                    int uid = m.ReadInt32();
                    string text = Text(m, 128);
                    if (event_MoreChat != null) event_MoreChat(type, type2, site, frm, uid, text);
                }
                break;
        }
    }

    private void DecodeLogin(MessageDate m)
    {
        int ret = m.ReadInt32();
        // Only a successful login (ret 1) writes into seat 0's own object. Any other result reads
        // into a fresh player, so seat 0 stays unchanged.
        Player p = ret == 1 ? Desk.Players[0] : new Player();
        p.Read(m);
        // The index is forced to 0 whatever value was read.
        p.PlayerIndex = 0;
        // Every field is read before ret is checked, so a failed login reply must carry the same
        // full layout or ReadLE throws.
        int loginState = m.ReadInt32();
        bool trial = m.ReadByte() != 0;
        int time = m.ReadInt32();
        int opt = m.ReadInt32();
        string title = Text(m, 128);
        string url = Text(m, 128);
        bool hideInput = m.ReadByte() != 0;
        bool timePrize = m.ReadByte() != 0;
        int gameId = m.ReadInt32();
        if (ret == 1)
        {
            m_LoginState = loginState;
            isTryPlayer = trial;
            serverTime = time;
            // Pairs the server time with the local clock so that Time_Server can run on from it.
            serverTimeAt = Time.time;
            RoomPanelConfig_opt = opt;
            RoomPanelConfig_title = title;
            RoomPanelConfig_url = url;
            IsHidden_InputPanel = hideInput;
            HallConfig.UIFrmTimePrize_Enable = timePrize;
            // This id later decides which scene a room entry loads.
            currGameId = gameId;
        }
        if (event_LoginGame != null)
        {
            event_LoginGame(ret, p);
        }
    }

    private void DecodeRoomList(MessageDate m)
    {
        // One-byte count, at most 255 rooms; each entry is 77 bytes.
        int n = m.ReadByte();
        List<RoomType> list = new List<RoomType>();
        for (int i = 0; i < n; i++)
        {
            RoomType r = new RoomType();
            r.RoomIndex = m.ReadInt32();
            r.RoomId = m.ReadInt32();
            r.RoomName = Text(m, 32);
            r.RoomState = m.ReadInt32();
            r.RoomPower = m.ReadInt32();
            r.IsFengDing = m.ReadInt32();
            r.IsCreate = m.ReadByte() != 0;
            r.coinType = m.ReadInt32();
            r.MinCoin = m.ReadInt64();
            r.MaxCoin = m.ReadInt64();
            r.DiJing = m.ReadInt64();
            list.Add(r);
        }
        // The old list is replaced as a whole, not merged.
        Room.RoomList = list;
        // The room window is refreshed only when it is registered in UIWindows.
        if (UIWindows.ListWindows != null && UIWindows.ListWindows.ContainsKey("roomList"))
        {
            UIFrmRoom.InitRoomList(Room.RoomList, Desk.Players[0]);
        }
    }

    private void Decode_2_11(MessageDate m)
    {
        int ret = m.ReadInt32();
        int opt = m.ReadInt32();
        CurrRoomInfo info = new CurrRoomInfo();
        info.roomIndex = m.ReadInt32();
        info.coinType = m.ReadInt32();
        int deskId = m.ReadInt32();
        byte deskType = m.ReadByte();
        int owner = m.ReadInt32();
        int baseRate = m.ReadInt32();
        string desc = Text(m, 128);
        // State is stored only for a successful enter (opt 1). A leave, a cancel or a failure only
        // reaches the event, with info filled but not stored.
        bool entered = ret == 1 && opt == 1;
        if (entered)
        {
            Room.currRoomInfo = info;
            Desk.Deskid = deskId;
            Desk.DeskType = deskType;
            Desk.Owner = owner;
            Desk.BaseRate = baseRate;
        }
        // The event comes after the Desk and Room fields are set and before the scene load starts.
        if (event_DecodeMsg_2_11 != null)
        {
            event_DecodeMsg_2_11(ret, opt, info, desc);
        }
        if (entered)
        {
            // Game2ID opens the mahjong scene and any other id the betting one. Because of
            // LoadOnce, entering another room reloads nothing.
            if (currGameId == GameConfig.Game2ID)
            {
                LoadGame2();
            }
            else
            {
                LoadGame1();
            }
        }
    }
}
