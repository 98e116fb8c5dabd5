/*
 * Drives the room-list window: it lists up to three rooms from a room list, greys out the rooms
 * the current player cannot enter and sends the enter request for a clicked room. Init must run
 * first; it binds the static widget fields once and subscribes to MessageLogic events.
 * InitRoomList then stores the list and player, and ShowRoomState, which also runs on coin changes
 * and each time the window opens, recomputes slot states. When no shown room can be entered,
 * SetBtn_DiBaoState swaps the desk buttons for up to four fallback buttons (safe box, top-up,
 * registration and the btn_0 action) and a tip message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIFrmRoom : UIWindows
{
    /// <summary>
    /// Set only at the end of Init, so the event subscriptions and widget lookups happen once per
    /// run even when Init is called repeatedly.
    /// </summary>
    public static bool IsInitTransform = false;
    /// <summary>
    /// Holds the same list object passed to InitRoomList, so Clear empties the caller's list too.
    /// </summary>
    private static List<RoomType> roomList = null;
    /// <summary>
    /// Three slots, created in Init; slot i is bound to child "btnRoom" + i.
    /// </summary>
    private static UIBtnRoom[] btnRoom = null;
    /// <summary>
    /// Recommended-game buttons: Room4_show labels index 0 with Game2Name, index 1 with GameName,
    /// and index 2 with a given title, also storing a url.
    /// </summary>
    public static UIImageButton[] btnRoom4Arr = new UIImageButton[3];

    private static Player EnterPlayer;

    private static GameObject UIRoomGameObject;
    private static UILabel RoomTip;
    private static UIImageButton btnDeskCreate;
    private static UIImageButton btnDeskFind;
    private static UICheckbox checkWin;
    /// <summary>
    /// Fallback buttons btn_0 to btn_3, wired in Init to btnFun0_OnClick to btnFun3_OnClick by
    /// index.
    /// </summary>
    private static GameObject[] btnFun = new GameObject[4];
    /// <summary>
    /// Normal, hover, pressed and disabled sprite names, in that order, read from slot 0 in Init.
    /// </summary>
    private static string[] RoomSpriteName = new string[4];
    private static UILabel[] lbMoreGame = new UILabel[3];
    /// <summary>
    /// Set only by Room4_show for type 1; sm_MoreGame does nothing while it is empty.
    /// </summary>
    private static string urlMoreGame = string.Empty;
    /// <summary>
    /// 初始化。
    /// </summary>
    public static void Init()
    {
        if (!IsInitTransform)
        {
            // The handlers are static, so subscribing once here is enough for every later use of
            // the window.
            MessageLogic.event_DeskPlayerChangeInfo += new Event_Player_Change(MessageLogic_event_DeskPlayerChangeInfo);
            MessageLogic.event_DecodeMsg_2_11 += new Event_DecodeMsg_2_11(MessageLogic_event_DecodeMsg_2_11);
            MessageLogic.event_MessageArrivaled += new Event_MessageArrivaled(MessageLogic_event_MessageArrivaled);
            btnRoom = new UIBtnRoom[3];

            Transform childTrans;
            Transform trans = UIWindows.ListWindows["roomList"].transform;
            UIRoomGameObject = trans.gameObject;

            RoomTip = trans.FindChild("RoomTip").GetComponent<UILabel>();

            GameObject btnObj;

            /* 关闭按钮 */
            btnObj = trans.FindChild("btn_close").gameObject;
            UIEventListener listen = UIEventListener.Get(btnObj);
            listen.onClick = btn_close_OnClick;

            /* 创建桌子、查找桌子按钮 */
            btnDeskCreate = trans.FindChild("btnDeskCreate").GetComponent<UIImageButton>();
            listen = UIEventListener.Get(btnDeskCreate.gameObject);
            listen.onClick = btnDeskCreate_OnClick;
            btnDeskFind = trans.FindChild("btnDeskFind").GetComponent<UIImageButton>();
            listen = UIEventListener.Get(btnDeskFind.gameObject);
            listen.onClick = btnDeskFind_OnClick;

            checkWin = trans.FindChild("CheckboxWindows").GetComponent<UICheckbox>();

            /* 游戏规则 */
            btnObj = trans.FindChild("LabelRule").gameObject;
            listen = UIEventListener.Get(btnObj);
            listen.onClick = LabelRule_OnClick;

            /* 选项按钮 */
            for (int i = 0; i < btnFun.Length; i++)
            {
                // FindChild throws on a missing child only when the returned null is dereferenced,
                // which the next lines do at once, so all four children btn_0 to btn_3 must exist.
                btnFun[i] = trans.transform.FindChild("btn_" + i).gameObject;
                listen = UIEventListener.Get(btnFun[i]);
                if (i == 0)
                {
                    listen.onClick = btnFun0_OnClick;
                }
                else if (i == 1)
                {
                    listen.onClick = btnFun1_OnClick;
                }
                else if (i == 2)
                {
                    listen.onClick = btnFun2_OnClick;
                }
                else if (i == 3)
                {
                    listen.onClick = btnFun3_OnClick;
                }
            }

            /* 初始化推荐游戏 */
            for (int i = 0; i < 3; i++)
            {
                btnRoom4Arr[i] = trans.FindChild("btnRoom4_" + i).GetComponent<UIImageButton>();
                lbMoreGame[i] = btnRoom4Arr[i].transform.Find("Label").GetComponent<UILabel>();
            }
            // Only this initial state shows button 2; Room4_show hides all three again and shows
            // the one matching the panel config.
            btnRoom4Arr[0].gameObject.SetActive(false);
            btnRoom4Arr[1].gameObject.SetActive(false);
            btnRoom4Arr[2].gameObject.SetActive(true);

            /* 初始化房间 */
            for (int i = 0; i < 3; i++)
            {
                btnRoom[i] = new UIBtnRoom();
                childTrans = trans.FindChild("btnRoom" + i);
                btnRoom[i].roomImgBtn = childTrans.GetComponent<UIImageButton>();
                btnRoom[i].roomBoxCollider = childTrans.GetComponent<BoxCollider>();


                btnRoom[i].roomBackGround = childTrans.FindChild("Background").GetComponent<UISprite>();
                btnRoom[i].roomLable = childTrans.FindChild("Label").GetComponent<UILabel>();
                btnRoom[i].roomDesc = childTrans.FindChild("LabelDesc").GetComponent<UILabel>();
                btnRoom[i].RoomDiJin = childTrans.FindChild("LabelRoomType").GetComponent<UILabel>();
                btnRoom[i].roomImgBei = childTrans.FindChild("img_Bei").GetComponent<UISprite>();
                btnRoom[i].roomImgBuFengDing = childTrans.FindChild("img_buFengDing").GetComponent<UISprite>();

                listen = UIEventListener.Get(childTrans.gameObject);

                listen.onClick = Room_OnClick;

                // Touch screens send no hover events, so pressing a room shows and releasing hides
                // its tip there.
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
                {
                    listen.onPress = Room_MouseOver;
                }
                else
                {
                    listen.onHover = Room_MouseOver;
                }

            }


            // Must be read before any ShowRoomState call, because that call overwrites the slot
            // sprites; read later from a greyed slot 0, all four names would be the disabled
            // sprite.
            RoomSpriteName[0] = btnRoom[0].roomImgBtn.normalSprite;
            RoomSpriteName[1] = btnRoom[0].roomImgBtn.hoverSprite;
            RoomSpriteName[2] = btnRoom[0].roomImgBtn.pressedSprite;
            RoomSpriteName[3] = btnRoom[0].roomImgBtn.disEnableSprite;

            IsInitTransform = true;
        }
    }

    private static void MessageLogic_event_MessageArrivaled(MessageDate Msg)
    {
        // Reply 2/12 layout read here: an int room index, a byte limit, eight skipped bytes, then
        // three strings each read with the argument 128.
        if (Msg.MessageCmd == 2 && Msg.MessageSCmd == 12)
        {
            int RoomIndex = Msg.ReadInt32();
            byte maxDiJing = Msg.ReadByte();

            // sizeof(byte) * 8 is 8, so exactly eight bytes are discarded to reach the strings.
            for (int i = 0; i < sizeof(byte) * 8; i++)
            {
                Msg.ReadByte();
            }

            String Desc1 = Msg.ReadUTf8String(128);
            String Desc2 = Msg.ReadUTf8String(128);
            String Desc3 = Msg.ReadUTf8String(128);

            // listIndex indexes Room.RoomList; the room's slot counts only the shown rooms before it.
            int listIndex = Room.GetIndesByRoomIndex(RoomIndex);
            int slot = Room.GetSlotByIndex(Room.RoomList, listIndex);
            if (listIndex >= 0)
            {
                Room.RoomList[listIndex].roomDesc1 = Desc1;
                Room.RoomList[listIndex].roomDesc2 = Desc2;
                Room.RoomList[listIndex].roomDesc3 = Desc3;
                Room.RoomList[listIndex].max_Dijing = maxDiJing;

                // The room data is stored even before Init or InitRoomList; only the tip cache
                // needs the slot array and player.
                if (btnRoom != null && slot >= 0 && slot < btnRoom.Length && EnterPlayer != null)
                {
                    btnRoom[slot].RoomTip = Room.GetRoomTip(EnterPlayer, Room.RoomList[listIndex]);
                }
            }

        }
    }

    /// <summary>
    /// Reply to the enter request: ret 1 with opt 1 hides the hall; opt 2 reopens a list; otherwise
    /// ret 2 shows desc. For ret 2 and opt 2 the second branch wins and no message box appears.
    /// </summary>
    private static void MessageLogic_event_DecodeMsg_2_11(int ret, int opt, CurrRoomInfo roomInfo, string desc)
    {
        if (ret == 1 && opt == 1)
        {
            UIHall.SetHallHidden();
        }
        else if (opt == 2)
        {
            // With no playable room the top-up window is shown instead, unless that panel is
            // configured hidden.
            if (check_canEnterGame())
            {
                UIWindows.SetWindowsVisible("roomList", true);
            }
            else
            {
                if (MessageLogic.IsHidden_InputPanel)
                {
                    UIWindows.SetWindowsVisible("roomList", true);
                }
                else
                {
                    UIWindows.SetWindowsVisible("InputMoney", true);
                }
            }
        }
        else if (ret == 2)
        {
            HallMsgBox.ShowMsxBox(desc, null);
        }
    }

    /// <summary>
    /// Returns true at the first listed room with non-negative RoomState that checkCanPlayGame
    /// accepts; roomList must be set, or Count throws.
    /// </summary>
    private static bool check_canEnterGame()
    {
        bool canEnter = false;
        for (int i = 0; i < roomList.Count; i++)
        {
            if (roomList[i].RoomState < 0)
            {
                continue;
            }
            if (Room.checkCanPlayGame(EnterPlayer, roomList[i]))
            {
                canEnter = true;
                break;
            }
        }
        return canEnter;
    }

    private static void MessageLogic_event_DeskPlayerChangeInfo(Player p, int type)
    {
        // Refreshes only for coin changes of player index 0 while the room window is visible;
        // ShowRoomState runs again when it opens.
        if (type == (int)Play_ChangeType.Play_ChangeType_coin && p.PlayerIndex == 0 && UIWindows.ListWindows["roomList"].IsVisible)
        {
            ShowRoomState();
        }
    }

    /// <summary>
    /// Slots are filled in list order with rooms whose RoomState is non-negative. Example: states
    /// [0, -1, 2, 5, 1] fill slots 0, 1, 2 with list entries 0, 2 and 3; entry 4 gets no slot.
    /// </summary>
    public static void InitRoomList(List<RoomType> room, Player player)
    {
        Init();
        roomList = room;
        EnterPlayer = player;
        int count = 0;
        for (int i = 0; i < room.Count; i++)
        {
            if (room[i].RoomState < 0)
            {
                continue;
            }
            btnRoom[count].roomLable.text = room[i].RoomName;
            btnRoom[count].roomDesc.text = Room.GetLimitDesc(room[i]);
            btnRoom[count].RoomDiJin.text = Room.GetRoomDiJingDes(room[i]);
            // The Bei icon shows for RoomPower above 1; the buFengDing icon shows when IsFengDing
            // is 0.
            btnRoom[count].roomImgBei.enabled = room[i].RoomPower > 1;
            btnRoom[count].roomImgBuFengDing.enabled = room[i].IsFengDing == 0;

            count++;
            if (count == btnRoom.Length)
            {
                break;
            }
        }
        // Slots left without a room lose the texts and icons of an earlier list.
        for (int i = count; i < btnRoom.Length; i++)
        {
            btnRoom[i].roomLable.text = btnRoom[i].roomDesc.text = btnRoom[i].RoomDiJin.text = string.Empty;
            btnRoom[i].roomImgBei.enabled = btnRoom[i].roomImgBuFengDing.enabled = false;
        }
        ShowRoomState();
    }

    /// <summary>
    /// Returns true when no shown room can be entered; that value also decides the fallback buttons
    /// in SetBtn_DiBaoState. Needs Init to have bound RoomTip and btnRoom.
    /// </summary>
    public static bool ShowRoomState()
    {
        bool noRoomEnterable = true;
        RoomTip.text = string.Empty;

        // Panel config maps to Room4_show types: opt 0 gives -1 (nothing shown), opt 1 gives 0,
        // any other value gives 1. Example: opt 2 gives type 1.
        int type = MessageLogic.RoomPanelConfig_opt == 1 ? 0 : 1;
        if (MessageLogic.RoomPanelConfig_opt == 0)
        {
            type = -1;
        }

        Room4_show(type, MessageLogic.RoomPanelConfig_title, MessageLogic.RoomPanelConfig_url);

        // With no list every slot is switched off and the fallback buttons are left unchanged,
        // since SetBtn_DiBaoState is not called.
        if (roomList == null)
        {
            for (int i = 0; i < btnRoom.Length; i++)
            {
                btnRoom[i].roomImgBtn.IsEnable = false;
                btnRoom[i].roomBoxCollider.enabled = false;
            }
            noRoomEnterable = true;
            return noRoomEnterable;
        }
        int index = 0;
        for (int i = 0; i < roomList.Count; i++)
        {
            if (roomList[i].RoomState < 0)
            {
                continue;
            }
            // The tip is refreshed for every shown room, enterable or not, so hovering a greyed
            // slot explains why.
            btnRoom[index].RoomTip = Room.GetRoomTip(EnterPlayer, roomList[i]);
            // A room the player cannot enter shows the disabled sprite in every state and loses
            // its press effects.
            if (Room.checkCanEnterRoom(EnterPlayer, roomList[i]) == false)
            {
                btnRoom[index].roomImgBtn.GetComponent<UIButtonScale>().enabled = false;
                btnRoom[index].roomImgBtn.GetComponent<UIButtonOffset>().enabled = false;

                btnRoom[index].roomImgBtn.target.spriteName = RoomSpriteName[3];
                btnRoom[index].roomImgBtn.normalSprite = RoomSpriteName[3];
                btnRoom[index].roomImgBtn.hoverSprite = RoomSpriteName[3];
                btnRoom[index].roomImgBtn.pressedSprite = RoomSpriteName[3];
                btnRoom[index].roomImgBtn.disEnableSprite = RoomSpriteName[3];
                // The collider stays on so hover tips still work; Room_OnClick checks again before
                // sending anything.
                btnRoom[index].roomBoxCollider.enabled = true;
            }
            else
            {
                btnRoom[index].roomImgBtn.GetComponent<UIButtonScale>().enabled = true;
                btnRoom[index].roomImgBtn.GetComponent<UIButtonOffset>().enabled = true;

                btnRoom[index].roomImgBtn.target.spriteName = RoomSpriteName[0];
                btnRoom[index].roomImgBtn.normalSprite = RoomSpriteName[0];
                btnRoom[index].roomImgBtn.hoverSprite = RoomSpriteName[1];
                btnRoom[index].roomImgBtn.pressedSprite = RoomSpriteName[2];
                btnRoom[index].roomImgBtn.disEnableSprite = RoomSpriteName[3];
                btnRoom[index].roomImgBtn.IsEnable = true;
                btnRoom[index].roomBoxCollider.enabled = true;
                // One enterable room is enough to keep the desk buttons and hide the fallback
                // ones.
                noRoomEnterable = false;
            }
            index++;
            if (index == btnRoom.Length)
            {
                break;
            }
        }
        // Slots beyond the visible room count are switched off, as with no room list.
        for (int i = index; i < btnRoom.Length; i++)
        {
            btnRoom[i].roomImgBtn.IsEnable = false;
            btnRoom[i].roomBoxCollider.enabled = false;
        }
        SetBtn_DiBaoState(noRoomEnterable);
        return noRoomEnterable;
    }

    /// <summary>
    /// Turns on the fallback buttons and tip when no room is enterable, and the desk create/find
    /// buttons otherwise.
    /// </summary>
    private static void SetBtn_DiBaoState(bool noRoomEnterable)
    {
        RoomTip.enabled = noRoomEnterable;
        if (noRoomEnterable)
        {
            // A trial player gets only btn_2, which opens registration, with its own tip.
            if (MessageLogic.IsTryPlayer())
            {
                btnFun[2].SetActive(true);
                btnFun[0].SetActive(false);
                btnFun[1].SetActive(false);
                btnFun[3].SetActive(false);
                RoomTip.text = ConstString.Constring.strRoomTip1;
                RoomTip.enabled = true;
            }
            else
            {
                bool canEnterWithSafeBox = false;
                // canEnterWithSafeBox means the coins in the safe box (m_Coin2) would let the player enter some
                // room, so the safe-box shortcut is offered in place of the first button.
                if (EnterPlayer.m_Coin2 > 0)
                {
                    // Walks the same non-negative-state rooms as ShowRoomState; a room found here
                    // puts the safe-box button btn_3 in place of btn_0.
                    for (int i = 0; i < roomList.Count; i++)
                    {
                        if (roomList[i].RoomState < 0)
                        {
                            continue;
                        }

                        if (Room.checkCanEnterRoom(EnterPlayer, roomList[i], true))
                        {
                            canEnterWithSafeBox = true;
                            break;
                        }
                    }
                }
                if (canEnterWithSafeBox)
                {
                    btnFun[0].SetActive(false);
                    // btn_1, which opens the top-up window, and the tip text both depend on
                    // whether that panel is configured hidden.
                    if (!MessageLogic.IsHidden_InputPanel)
                    {
                        btnFun[1].SetActive(true);
                    }
                    else
                    {
                        btnFun[1].SetActive(false);
                    }
                    btnFun[2].SetActive(false);
                    btnFun[3].SetActive(true);

                    if (!MessageLogic.IsHidden_InputPanel)
                    {
                        RoomTip.text = ConstString.Constring.strRoomTip2;
                    }
                    else
                    {
                        RoomTip.text = ConstString.Constring.strRoomTip9;
                    }
                }
                else
                {
                    btnFun[0].SetActive(true);
                    if (!MessageLogic.IsHidden_InputPanel)
                    {
                        btnFun[1].SetActive(true);
                    }
                    else
                    {
                        btnFun[1].SetActive(false);
                    }
                    btnFun[2].SetActive(false);
                    btnFun[3].SetActive(false);
                    if (!MessageLogic.IsHidden_InputPanel)
                    {
                        RoomTip.text = ConstString.Constring.strRoomTip3;
                    }
                    else
                    {
                        RoomTip.text = ConstString.Constring.strRoomTip10;
                    }
                }
                RoomTip.enabled = true;
            }


            // With nothing enterable, all room colliders go off, so even tips stop and clicks
            // cannot reach Room_OnClick.
            for (int i = 0; i < btnRoom.Length; i++)
            {
                btnRoom[i].roomBoxCollider.enabled = false;
            }

            btnDeskCreate.gameObject.SetActive(false);
            btnDeskFind.gameObject.SetActive(false);
        }
        else
        {
            btnFun[0].SetActive(false);
            btnFun[1].SetActive(false);
            btnFun[2].SetActive(false);
            btnFun[3].SetActive(false);
            // The desk buttons are always shown here but are clickable only when some list entry
            // allows creating a desk.
            bool show=CheckShowCreateDesk();
            btnDeskCreate.gameObject.SetActive(true);
            btnDeskCreate.IsEnable = show;
            btnDeskCreate.GetComponent<BoxCollider>().enabled = show;
            btnDeskFind.gameObject.SetActive(true);
            btnDeskFind.IsEnable = show;
            btnDeskFind.GetComponent<BoxCollider>().enabled =show;
        }
    }

    /// <summary>
    /// Checks every entry, including those with negative RoomState that have no slot; roomList must
    /// not be null.
    /// </summary>
    private static bool CheckShowCreateDesk()
    {
        for (int i = 0; i < roomList.Count; i++)
        {
            if(roomList[i].IsCreate)
                return true;
        }
        return false;
    }

    public override void SetVisible(bool Show, bool IsShowBack)
    {
        bool first = false;
        // first is true only on a hidden-to-shown change, so repeated show calls do not refresh
        // the slots again.
        if (Show && !IsVisible)
        {
            first = true;
        }

        base.SetVisible(Show, IsShowBack);
        UIHall.SetBackgroundVisible(IsShowBack);

        if (first)
        {
            ShowRoomState();
            // On non-pad devices the fullscreen checkbox mirrors the stored IsFull of player 0
            // each time the window opens; on pads it is hidden.
            if (!GameSDK.IsPad()) {
                checkWin.isChecked = Desk.Players[0].IsFull;
            }
            else{
                checkWin.gameObject.SetActive(false);
            }
        }

    }

    private static void ApplyEnterRoom(byte opt, int roomIndex, int roomId)
    {
        // The request is sent first; the fullscreen setting is then handled locally and sent on
        // its own only if it changed.
        MessageLogic.SendMsg_2_11(1, roomIndex, roomId, 0, 0, 0);
        if (!GameSDK.IsPad()) {
            // Only windowed mode is switched to fullscreen here; an unchecked box never leaves
            // fullscreen from this method.
            if (Screen.fullScreen == false && checkWin.isChecked)
            {
                UIFrmTop.SetFull(checkWin.isChecked);
            }

            // st is 0 when checked and 1 when unchecked. Example: checked with IsFull false sends
            // st 0 and stores IsFull true, so entering again sends nothing.
            if (checkWin.isChecked != Desk.Players[0].IsFull)
            {
                int st = 0;
                if (checkWin.isChecked == false)
                {
                    st = 1;
                }
                MessageLogic.SendMsg_2_3(1, st);
                Desk.Players[0].IsFull = checkWin.isChecked;
            }
        }
    }

    private static void Room_OnClick(GameObject obj)
    {
        // While a game is running, a room click only shows a tip.
        if (MessageLogic.IsInGameing)
        {
            RoomTip.text = ConstString.Constring.strRoomTip8;
            RoomTip.enabled = true;
            return;
        }

        for (int i = 0; i < btnRoom.Length; i++)
        {
            if (obj == btnRoom[i].roomImgBtn.gameObject)
            {

                // Slot i shows the i-th room with a non-negative RoomState.
                int k = Room.GetIndexBySlot(roomList, i);
                // The check is repeated because greyed slots keep their collider and still receive
                // clicks.
                if (k >= 0 && Room.checkCanEnterRoom(EnterPlayer, roomList[k]))
                {
                    // Puts back the normal sprite, clearing the pressed look, before the enter
                    // request goes out.
                    btnRoom[i].roomImgBtn.target.spriteName = btnRoom[i].roomImgBtn.normalSprite;
                    ApplyEnterRoom(1, roomList[k].RoomIndex, roomList[k].RoomId);
                }
                break;
            }
        }
    }


    private static void Room_MouseOver(GameObject obj, bool IsOver)
    {
        for (int i = 0; i < btnRoom.Length; i++)
        {
            if (obj == btnRoom[i].roomImgBtn.gameObject)
            {
                // Shows the slot's cached tip when the pointer enters (or the press starts) and
                // hides it on leave or release.
                if (IsOver)
                {
                    RoomTip.text = btnRoom[i].RoomTip;
                    RoomTip.enabled = true;
                }
                else
                {
                    RoomTip.enabled = false;
                }
                break;
            }
        }
    }

    /// <summary>
    /// 关闭。
    /// </summary>
    /// <param name="obj"></param>
    private static void btn_close_OnClick(GameObject obj)
    {
        UIWindows.ListWindows["roomList"].SetVisible(false, false);
    }

    private static void btnFun0_OnClick(GameObject obj)
    {
        // Sends request 2/30 only when m_Coin5 is positive; otherwise only the tip text changes.
        if (EnterPlayer.m_Coin5 > 0)
        {
            MessageLogic.SendMsg_2_30();
        }
        else
        {
            RoomTip.text = ConstString.Constring.strRoomTip7;
        }
    }

    private static void btnFun1_OnClick(GameObject obj)
    {
        UIWindows.ListWindows["InputMoney"].SetVisible(true, true);
    }

    private static void btnFun2_OnClick(GameObject obj)
    {
        UIWindows.ListWindows["Regeist"].SetVisible(true, true);
        // Game info is cleared after the registration window opens.
        MessageLogic.instance.OnClearGameInfo();
    }

    private static void btnFun3_OnClick(GameObject obj)
    {
        UIWindows.ListWindows["SafeBox"].SetVisible(true, true);
    }

    /// <summary>
    /// Same in-game guard as Room_OnClick, then loads the second game.
    /// </summary>
    private void sm_EnterGame2()
    {
        if (MessageLogic.IsInGameing)
        {
            RoomTip.text = ConstString.Constring.strRoomTip8;
            RoomTip.enabled = true;
            return;
        }
        MessageLogic.getInstance().LoadGame2();
    }

    private void sm_EnterGame1()
    {
        // This guard asks bdx_GameRun instead of MessageLogic.IsInGameing.
        if (bdx_GameRun.Self.getUserIngame())
        {
            RoomTip.text = ConstString.Constring.strRoomTip8;
            RoomTip.enabled = true;
            return;
        }
        MessageLogic.getInstance().LoadGame1();
    }

    private void sm_MoreGame()
    {
        if (urlMoreGame.Equals(string.Empty))
        {
            return;
        }
        Application.OpenURL(urlMoreGame);
    }

    private static void LabelRule_OnClick(GameObject obj)
    {
        UIWindows.ListWindows["GameRule"].SetVisible(true, true);
    }

    /// <summary>
    /// 显示推荐游戏
    /// </summary>
    public static void Room4_show(int type, string title, string url)
    {
        // All three are hidden first, so at most one is shown afterwards; a type other than -1, 0
        // or 1 leaves all hidden. title must not be null, since Equals is called on it.
        btnRoom4Arr[0].gameObject.SetActive(false);
        btnRoom4Arr[1].gameObject.SetActive(false);
        btnRoom4Arr[2].gameObject.SetActive(false);

        switch (type)
        {
            case -1:
                break;
            case 0:
                // Outside Game2 the button for Game2 is offered; inside it, index 1 with GameName
                // is offered instead.
                if (GameConfig.Game2ID != MessageLogic.getInstance().currGameId)
                {
                    btnRoom4Arr[0].gameObject.SetActive(true);
                    if (!title.Equals(string.Empty))
                    {
                        lbMoreGame[0].text = title;
                    }
                    else
                    {
                        lbMoreGame[0].text = GameConfig.Game2Name;
                    }
                }
                else
                {
                    btnRoom4Arr[1].gameObject.SetActive(true);
                    if (!title.Equals(string.Empty))
                    {
                        lbMoreGame[1].text = title;
                    }
                    else
                    {
                        lbMoreGame[1].text = GameConfig.GameName;
                    }
                }
                break;
            case 1:
                if (GameConfig.Game2ID != MessageLogic.getInstance().currGameId)
                {
                    btnRoom4Arr[2].gameObject.SetActive(true);
                    // An empty title keeps the label's existing text here, unlike the other cases,
                    // which fall back to a game name.
                    if (!title.Equals(string.Empty))
                    {
                        lbMoreGame[2].text = title;
                    }
                    // Stored only outside Game2; inside Game2 the url is not stored and any
                    // earlier value stays.
                    urlMoreGame = url;
                }
                else
                {
                    btnRoom4Arr[1].gameObject.SetActive(true);
                    if (!title.Equals(string.Empty))
                    {
                        lbMoreGame[1].text = title;
                    }
                    else
                    {
                        lbMoreGame[1].text = GameConfig.GameName;
                    }
                }
                break;
        }
    }

    private static void btnDeskCreate_OnClick(GameObject obj) {
        UIFrmCreateDesk.self.SetVisible(true, true);
    }
    private static void btnDeskFind_OnClick(GameObject obj) {
        UIFrmFindDesk.self.SetVisible(true,true);
    }

    public static void Clear()
    {
        if (roomList != null)
        {
            // After this ShowRoomState takes the null-list path and switches every slot off.
            roomList.Clear();
        }
        roomList = null;
    }

}
