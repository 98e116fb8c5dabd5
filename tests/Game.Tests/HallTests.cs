using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The hall (JOBS.md H1-H11) from the host's scene against the stand-in server, and its rules:
// rooms by balance, shortcut buttons, the safe box's refusals, award pages by type, slip 5.
public class HallTests
{
    // TestKit with the game's static desk state cleared before and after (an earlier test may have
    // left the player at a table or in a game)
    class Kit : TestKit, IDisposable
    {
        /// <summary>
        /// Clear runs while the base-constructor argument is evaluated, so the static state is
        /// reset before TestKit's constructor starts. It passes the edit through unchanged.
        /// </summary>
        public Kit(Func<string, string> edit = null, bool repliesFirst = false) : base(1, Clear(edit), repliesFirst)
        {
        }

        static Func<string, string> Clear(Func<string, string> edit)
        {
            Desk.InDesk = false;
            MessageLogic.IsInGameing = false;
            Room.currRoomInfo = new CurrRoomInfo();
            return edit;
        }

        /// <summary>
        /// Listing IDisposable again on Kit re-implements the interface, so a using block on a Kit
        /// calls this method. It disposes the base kit first and then clears the static state
        /// again.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            Clear(null);
        }
    }

    static string Text(TestKit k, string path)
    {
        return k.Find(path).GetComponent<UILabel>().text;
    }

    static bool On(TestKit k, string path)
    {
        GameObject go = k.Find(path);
        // This is false both when the path finds nothing and when the object exists but is itself
        // inactive; activeSelf does not look at the parents.
        return go != null && go.activeSelf;
    }

    // the data file with the player's values replaced ("coin0": 500 ...)
    static Func<string, string> Player(params string[] pairs)
    {
        return text =>
        {
            // Pairs come as key then value. Only the first occurrence of "key": is replaced, up to
            // the next comma or newline, so the pair ("coin0", "500") turns "coin0": N, into
            // "coin0": 500,. A key absent from the text gives IndexOf -1, and IndexOfAny then
            // throws.
            for (int i = 0; i < pairs.Length; i += 2)
            {
                int at = text.IndexOf("\"" + pairs[i] + "\": ");
                int end = text.IndexOfAny(new char[] { ',', '\n' }, at);
                text = text.Substring(0, at) + "\"" + pairs[i] + "\": " + pairs[i + 1] + text.Substring(end);
            }
            return text;
        };
    }

    // what the game sends from now on, as "cmd_scmd" plus the body's leading ints
    static List<string> Sent()
    {
        List<string> sent = new List<string>();
        MessageManage.OnSend += m =>
        {
            string s = m.MessageCmd + "_" + m.MessageSCmd;
            // At most the first three 4-byte ints are read, and none when the body is shorter than
            // 4 bytes. For example, cmd 2 and scmd 50 with a body starting with the int 2 becomes
            // "2_50 2".
            for (int i = 0; m.Remaining >= 4 && i < 3; i++)
            {
                s += " " + m.ReadInt32();
            }
            m.ResetRead();
            sent.Add(s);
        };
        return sent;
    }

    static string Shortcuts(TestKit k)
    {
        string s = "";
        // Collects the numbers of the active shortcut buttons in order: "13" means btn_1 and btn_3
        // are shown, "" that none is.
        for (int i = 0; i < 4; i++)
        {
            s += On(k, "hall/roomList/btn_" + i) ? i.ToString() : "";
        }
        return s;
    }

    // Start-up: the login and the sound settings already wait when the first frame runs; they reach the
    // table behind the hall only once its scripts have started (the tutorial's pages, effects off).
    [Fact]
    public void StartHoldsTheLoginRepliesUntilTheTableHasStarted()
    {
        // The edit zeroes the win and loss counts and turns sound off, and true has the replies
        // waiting before the first frame. The two asserts then see those values applied at the
        // table.
        using (Kit k = new Kit(t => t.Replace("\"wins\": 3, \"losses\": 2", "\"wins\": 0, \"losses\": 0").Replace("\"sound\": true", "\"sound\": false"), true))
        {
            Assert.True(On(k, "bdx/NowTeach/panel"));
            Assert.False(bdx_SoundHelper.Self.OtherSoundEnable);
        }
    }

    [Fact]
    public void H1_RoomListFillsSlotsOpensClosesAndTips()
    {
        using (Kit k = new Kit())
        {
            k.Run("click hall/Camera/btnRooms");
            Assert.True(On(k, "hall/roomList") && On(k, "hall/Background"));
            // "Closed" (RoomState -1) is skipped
            Assert.Equal("Novice", Text(k, "hall/roomList/btnRoom0/Label"));
            Assert.Equal("Middle", Text(k, "hall/roomList/btnRoom1/Label"));
            Assert.Equal("Rich", Text(k, "hall/roomList/btnRoom2/Label"));
            // Novice admits 1000 to 100000 coins; the same ceiling refuses 200000 coins in H2.
            Assert.Equal("1000 - 100000", Text(k, "hall/roomList/btnRoom0/LabelDesc"));
            Assert.Equal("底注 1000", Text(k, "hall/roomList/btnRoom1/LabelRoomType"));
            Assert.True(k.Find("hall/roomList/btnRoom1/img_Bei").GetComponent<UISprite>().enabled);
            // Rich's slot gets the disabled frame. Slip5 shows its tip asking for 500000 coins,
            // well above the default 60000 carried.
            Assert.Equal("btn_room_dis", k.Find("hall/roomList/btnRoom2/Background").GetComponent<UISprite>().spriteName);
            // The tip shows only while a room button is hovered and carries that room's name and
            // stake. Hovering off hides it before the list is closed.
            k.Run("hover hall/roomList/btnRoom0 on");
            UILabel tip = k.Find("hall/roomList/RoomTip").GetComponent<UILabel>();
            Assert.True(tip.enabled);
            Assert.StartsWith("Novice：底注 100\n", tip.text);
            Assert.Contains("每局底注 100 金币", tip.text);
            k.Run("hover hall/roomList/btnRoom0 off\nclick hall/roomList/btn_close");
            Assert.False(tip.enabled);
            Assert.False(On(k, "hall/roomList") || On(k, "hall/Background"));
        }
    }

    [Fact]
    public void H2_EnteringARoomOpensTheTableOrShowsTheRefusal()
    {
        using (Kit k = new Kit())
        {
            List<string> sent = Sent();
            k.Run("click hall/Camera/btnRooms\nclick hall/roomList/btnRoom0");
            Assert.True(k.Until(() => Desk.IsInDesk()));
            k.Sync();
            Assert.NotNull(sent.Find(s => s.StartsWith("2_11")));
            // Slot 0 holds Novice, whose room index 1 is what both the client's current room and
            // the server's HallRoom record.
            Assert.Equal(1, Room.currRoomInfo.roomIndex);
            Assert.Equal(1, k.Server.HallRoom);
            Assert.False(On(k, "hall/roomList"));
            Assert.NotNull(k.Find("bdx"));
            Assert.Contains("4_2", sent);
            // a player who drops is not left seated
            MessageManage.Close();
            Assert.True(k.Until(() => k.Server.HallRoom == -1 && k.Server.TableSession == null));
        }
        using (Kit k = new Kit())
        {
            lock (k.Server.Lock)
            {
                // The server's balance is raised to 200000, above Novice's 100000 ceiling, before
                // the list opens. Entry is then refused with a message box, the server's room
                // stays -1 and no seat is taken.
                k.Server.User.Coin0 = 200000;
            }
            k.Run("click hall/Camera/btnRooms\nclick hall/roomList/btnRoom0");
            Assert.True(On(k, "hall/HallMsgBox"));
            Assert.Equal("金币超过 100000，不能进入Novice", Text(k, "hall/HallMsgBox/Label"));
            Assert.Equal(-1, k.Server.HallRoom);
            Assert.False(Desk.IsInDesk());
        }
    }

    [Fact]
    public void H3_ReliefShortcutGivesCoinsAndOpensTheRooms()
    {
        using (Kit k = new Kit(Player("coin0", "500", "coin2", "0")))
        {
            k.Run("click hall/Camera/btnRooms");
            // With 500 carried and an empty safe box, the list offers shortcuts 0 and 1.
            Assert.Equal("01", Shortcuts(k));
            Assert.Equal("金币不足，可以领取救济金，或者充值", Text(k, "hall/roomList/RoomTip"));
            k.Run("click hall/roomList/btn_0");
            // Shortcut 0 adds 5000, so the 500 carried becomes 5500. Once it is claimed no
            // shortcut is left, and a room can be entered.
            Assert.Equal("已领取救济金 5000 金币", Text(k, "hall/HallMsgBox/Label"));
            Assert.Equal(5500, Desk.Players[0].m_Coin0);
            Assert.Equal(29, Desk.Players[0].m_Coin5);
            Assert.Equal("", Shortcuts(k));
            k.Run("click hall/roomList/btn_1");
            k.Run("click hall/roomList/btnRoom0");
            Assert.True(k.Until(() => Desk.IsInDesk()));
        }
    }

    [Fact]
    public void ShortcutsByAccountAndSafeBox()
    {
        using (Kit k = new Kit(Player("coin0", "500", "coin2", "0", "trial", "true")))
        {
            k.Run("click hall/Camera/btnRooms");
            // A trial account gets only shortcut 2, and the room buttons lose their colliders so
            // they cannot be clicked. Shortcut 2 opens the registration window.
            Assert.Equal("2", Shortcuts(k));
            Assert.Equal("试玩账号不能进入房间，请先注册", Text(k, "hall/roomList/RoomTip"));
            Assert.False(k.Find("hall/roomList/btnRoom0").GetComponent<BoxCollider>().enabled);
            k.Run("click hall/roomList/btn_2");
            Assert.True(On(k, "hall/Regeist"));
        }
        using (Kit k = new Kit(Player("coin0", "500", "coin2", "200000")))
        {
            k.Run("click hall/Camera/btnRooms");
            // With a low balance but 200000 in the safe box, the shortcuts are 1 and 3 instead of
            // 0 and 1. Shortcut 3 opens the safe box's password panel and shortcut 1 the
            // InputMoney window.
            Assert.Equal("13", Shortcuts(k));
            Assert.Equal("金币不足，可从保险箱取出金币，或者充值", Text(k, "hall/roomList/RoomTip"));
            k.Run("click hall/roomList/btn_3");
            Assert.True(On(k, "hall/SafeBox/PanelInputPwd"));
            k.Run("click hall/roomList/btn_1");
            Assert.True(On(k, "hall/InputMoney"));
        }
        using (Kit k = new Kit())
        {
            k.Run("click hall/Camera/btnRooms");
            // With the default data no shortcut shows, and the create-desk button is visible.
            Assert.Equal("", Shortcuts(k));
            Assert.True(On(k, "hall/roomList/btnDeskCreate"));
        }
    }

    [Fact]
    public void RoomRulesByBalance()
    {
        Player p = new Player();
        p.m_Coin0 = 60000;
        p.m_Coin2 = 500000;
        List<RoomType> rooms = new List<RoomType>();
        // Each row is RoomIndex, RoomState, MinCoin, MaxCoin. Room 1 takes 1000 to 100000, room 2
        // is closed (state -1), and room 3 needs 500000 and has MaxCoin 0.
        foreach (long[] r in new long[][] { new long[] { 1, 0, 1000, 100000 }, new long[] { 2, -1, 0, 0 }, new long[] { 3, 0, 500000, 0 } })
        {
            RoomType t = new RoomType();
            t.RoomIndex = (int)r[0];
            t.RoomState = (int)r[1];
            t.MinCoin = r[2];
            t.MaxCoin = r[3];
            rooms.Add(t);
        }
        Assert.True(Room.checkCanEnterRoom(p, rooms[0]));
        Assert.False(Room.checkCanEnterRoom(p, rooms[1]));
        Assert.False(Room.checkCanPlayGame(p, rooms[1]));
        // At 60000 carried, room 3's 500000 minimum refuses entry; passing true as the third
        // argument lets it through.
        Assert.False(Room.checkCanEnterRoom(p, rooms[2]));
        Assert.True(Room.checkCanEnterRoom(p, rooms[2], true));
        p.m_Coin0 = 150000;
        // At 150000, room 1's 100000 ceiling refuses entry, while checkCanPlayGame and the call
        // with true still pass, and the tip points to a higher room.
        Assert.False(Room.checkCanEnterRoom(p, rooms[0]));
        Assert.True(Room.checkCanPlayGame(p, rooms[0]));
        Assert.True(Room.checkCanEnterRoom(p, rooms[0], true));
        Assert.Equal("金币超过 100000，请去更高级的房间", Room.GetRoomTip(p, rooms[0]));
        // Slots skip closed rooms and map to list positions. Slot 0 is position 0, and slot 1 is
        // position 2 because position 1 is closed. Slot 2 has no room, so it gives -1.
        // GetSlotByIndex works the other way and gives -1 for the closed position 1.
        Assert.Equal(2, Room.GetIndexBySlot(rooms, 1));
        Assert.Equal(-1, Room.GetIndexBySlot(rooms, 2));
        Assert.Equal(1, Room.GetSlotByIndex(rooms, 2));
        Assert.Equal(-1, Room.GetSlotByIndex(rooms, 1));
    }

    [Fact]
    public void Slip5_HiddenRoomsShiftTheSlotsAndASlotWithoutARoomIsOff()
    {
        using (Kit k = new Kit())
        {
            // list: Novice, Closed (hidden), Middle, Rich; the slots: Novice, Middle, Rich
            k.Run("click hall/Camera/btnRooms\nhover hall/roomList/btnRoom2 on");
            // btnRoom2 is the third slot, Rich, so its tip names Rich's 500000 minimum. btnRoom1
            // is Middle, with a stake of 1000.
            Assert.Equal("金币不足 500000，不能进入", Text(k, "hall/roomList/RoomTip"));
            k.Run("hover hall/roomList/btnRoom1 on");
            Assert.Contains("每局底注 1000 金币", Text(k, "hall/roomList/RoomTip"));
            k.Run("click hall/roomList/btnRoom1");
            Assert.True(k.Until(() => Desk.IsInDesk()));
            // Middle's room index is 3, which is neither its slot 1 nor its list position 2.
            Assert.Equal(3, Room.currRoomInfo.roomIndex);
        }
        // Rich hidden too: two rooms for three slots
        using (Kit k = new Kit(t => t.Replace("\"Rich\", \"roomState\": 0", "\"Rich\", \"roomState\": -1")))
        {
            k.Run("click hall/Camera/btnRooms");
            // With only two rooms the third slot is off: its collider and its image button are
            // both disabled.
            Assert.False(k.Find("hall/roomList/btnRoom2").GetComponent<BoxCollider>().enabled);
            Assert.False(k.Find("hall/roomList/btnRoom2").GetComponent<UIImageButton>().IsEnable);
        }
    }

    static void Pwd(TestKit k, string pwd)
    {
        // Types the password into the panel's Pwd field and presses OK.
        k.Run("send hall/SafeBox/PanelInputPwd Pwd " + pwd + "\nclick hall/SafeBox/PanelInputPwd/btnOk");
    }

    [Fact]
    public void H4_SafeBoxPasswordDepositWithdrawChange()
    {
        using (Kit k = new Kit())
        {
            k.Run("click hall/Camera/btnSafeBox");
            Assert.True(On(k, "hall/SafeBox/PanelInputPwd"));
            Assert.False(On(k, "hall/SafeBox/checkBox1"));
            Pwd(k, "888888");
            Assert.True(On(k, "hall/SafeBox/PanelTakeMoney") && On(k, "hall/SafeBox/checkBox1"));
            Assert.False(On(k, "hall/SafeBox/PanelInputPwd"));
            // The default password 888888 swaps the password panel for the take-money page, with
            // 200000 in the safe box.
            Assert.Equal("保险箱：200000", Text(k, "hall/SafeBox/PanelTakeMoney/LabelSafe"));
            k.Run("send hall/SafeBox/PanelTakeMoney Amount 40000\nclick hall/SafeBox/PanelTakeMoney/btnOk");
            // Taking 40000 leaves 160000 in the safe box and raises the 60000 carried to 100000.
            Assert.Equal("携带金币：100000", Text(k, "hall/SafeBox/PanelTakeMoney/LabelCoin"));
            Assert.Equal(160000, Desk.Players[0].m_Coin2);
            k.Run("click hall/SafeBox/checkBox1\nsend hall/SafeBox/PanelSaveMoney Amount 10000\nclick hall/SafeBox/PanelSaveMoney/btnOk");
            Assert.True(On(k, "hall/SafeBox/PanelSaveMoney"));
            Assert.Equal("操作成功", Text(k, "hall/SafeBox/PanelSaveMoney/LabelMsg"));
            // Saving 10000 brings the carried coins from 100000 to 90000 and the server's safe box
            // from 160000 to 170000.
            Assert.Equal(90000, Desk.Players[0].m_Coin0);
            Assert.Equal(170000, k.Server.User.Coin2);
            k.Run("click hall/SafeBox/checkBox3\nsend hall/SafeBox/PanelChangePwd NewPwd 4321\nsend hall/SafeBox/PanelChangePwd AgainPwd 4321\nclick hall/SafeBox/PanelChangePwd/btnOk");
            Assert.Equal("密码已修改", Text(k, "hall/SafeBox/PanelChangePwd/LabelMsg"));
            k.Run("click hall/SafeBox/btn_close\nclick hall/Camera/btnSafeBox");
            Pwd(k, "888888");
            // After the change the old password is refused and the new one, 4321, opens the box.
            Assert.Equal("密码错误", Text(k, "hall/SafeBox/PanelInputPwd/LabelMsg"));
            Pwd(k, "4321");
            Assert.True(On(k, "hall/SafeBox/PanelTakeMoney"));
        }
    }

    [Fact]
    public void SafeBoxRefusesWrongPasswordAndAmountOverBalance()
    {
        using (Kit k = new Kit())
        {
            k.Run("click hall/Camera/btnSafeBox");
            Pwd(k, "123");
            // A wrong password keeps the password panel open and leaves SafeBoxPwd empty.
            Assert.Equal("密码错误", Text(k, "hall/SafeBox/PanelInputPwd/LabelMsg"));
            Assert.True(On(k, "hall/SafeBox/PanelInputPwd"));
            Assert.Equal("", UIFrmSafeBox.SafeBoxPwd);
            Pwd(k, "888888");
            k.Run("send hall/SafeBox/PanelTakeMoney Amount 200001\nclick hall/SafeBox/PanelTakeMoney/btnOk");
            // One coin over each balance is refused: 200001 against the safe box's 200000, then
            // 60001 against the 60000 carried. The server's two balances stay as they were.
            Assert.Equal("金额超出余额", Text(k, "hall/SafeBox/PanelTakeMoney/LabelMsg"));
            k.Run("click hall/SafeBox/checkBox1\nsend hall/SafeBox/PanelSaveMoney Amount 60001\nclick hall/SafeBox/PanelSaveMoney/btnOk");
            Assert.Equal("金额超出余额", Text(k, "hall/SafeBox/PanelSaveMoney/LabelMsg"));
            Assert.Equal(60000, k.Server.User.Coin0);
            Assert.Equal(200000, k.Server.User.Coin2);
        }
    }

    static int Tiles(TestKit k)
    {
        int n = 0;
        for (int i = 0; i < 6; i++)
        {
            // Counts the visible tiles among the six widgets of a page.
            n += On(k, "hall/Award/UIAwardWidget" + i) ? 1 : 0;
        }
        return n;
    }

    [Fact]
    public void H5_AwardPagesAndDetails()
    {
        using (Kit k = new Kit())
        {
            k.Run("click hall/Camera/btnAward");
            Assert.Equal("1/2", Text(k, "hall/Award/LabelPage"));
            // Page 1 of 2 shows six tiles. The first tile opens the CoinAward page and the third
            // the AwardMore page.
            Assert.Equal(6, Tiles(k));
            Assert.Equal("10000金币", Text(k, "hall/Award/UIAwardWidget0/LabelCoin"));
            Assert.Equal("金币礼包 1万", Text(k, "hall/Award/UIAwardWidget0/LabelName"));
            k.Run("click hall/Award/UIAwardWidget0");
            Assert.True(On(k, "hall/CoinAward"));
            Assert.Equal("金币礼包 1万", Text(k, "hall/CoinAward/LabelName"));
            k.Run("click hall/Award/UIAwardWidget2");
            Assert.True(On(k, "hall/AwardMore"));
            Assert.Equal("80000金币", Text(k, "hall/AwardMore/LabelCoin"));
        }
    }

    [Fact]
    public void AwardPagingByType()
    {
        using (Kit k = new Kit())
        {
            k.Run("click hall/Camera/btnAward\nclick hall/Award/btnPageDown");
            Assert.Equal("2/2", Text(k, "hall/Award/LabelPage"));
            // All types together fill six tiles with one more on page 2, and paging down from the
            // last page stays on 2/2.
            Assert.Equal(1, Tiles(k));
            Assert.Equal("手表", Text(k, "hall/Award/UIAwardWidget0/LabelName"));
            k.Run("click hall/Award/btnPageDown");
            Assert.Equal("2/2", Text(k, "hall/Award/LabelPage"));
            // ticket tab: a new type starts on its page 1
            k.Run("click hall/Award/Checkbox4");
            Assert.Equal("1/1", Text(k, "hall/Award/LabelPage"));
            // Each type tab pages its own list: two ticket tiles, and a single tile under
            // Checkbox2.
            Assert.Equal(2, Tiles(k));
            Assert.Equal("80奖券", Text(k, "hall/Award/UIAwardWidget1/LabelCoin"));
            k.Run("click hall/Award/Checkbox2");
            Assert.Equal(1, Tiles(k));
            Assert.Equal("20金条", Text(k, "hall/Award/UIAwardWidget0/LabelCoin"));
        }
    }

    [Fact]
    public void H6_AchievementsFourAPage()
    {
        using (Kit k = new Kit())
        {
            k.Run("click hall/Camera/btnAchieve");
            // Four achievements fit a page. Page 1 runs from Achieve0 to Achieve3, and page 2
            // hides Achieve0 and shows Achieve4.
            Assert.Equal("1/2", Text(k, "hall/Achieve/LabelPage"));
            Assert.True(On(k, "hall/Achieve/Achieve3"));
            Assert.False(On(k, "hall/Achieve/Achieve4"));
            // 3 wins: the first level reached; 5 games of 10: not yet (grey, back frame)
            Assert.Equal("初出茅庐", Text(k, "hall/Achieve/Achieve0/LabelName"));
            Assert.Equal("累计赢得 [fff000]3[-] 局", Text(k, "hall/Achieve/Achieve0/LabelDesc"));
            Assert.Equal("500金币", Text(k, "hall/Achieve/Achieve0/LabelPrize"));
            // An achievement not reached yet has its description wrapped in [808080]…[-] and shows
            // the back frame.
            Assert.Equal("[808080]累计玩了 5 局[-]", Text(k, "hall/Achieve/Achieve1/LabelDesc"));
            Assert.True(k.Find("hall/Achieve/Achieve1/uiFrmBack").GetComponent<UISprite>().enabled);
            k.Run("click hall/Achieve/btnPageDown");
            Assert.Equal("2/2", Text(k, "hall/Achieve/LabelPage"));
            Assert.False(On(k, "hall/Achieve/Achieve0"));
            Assert.True(On(k, "hall/Achieve/Achieve4"));
        }
        // the window of a new hall pages too
        using (Kit k = new Kit())
        {
            k.Run("click hall/Camera/btnAchieve\nclick hall/Achieve/btnPageDown");
            Assert.Equal("2/2", Text(k, "hall/Achieve/LabelPage"));
        }
    }

    [Fact]
    public void H7_GameCountPrizeClaimed()
    {
        using (Kit k = new Kit())
        {
            Assert.True(On(k, "hall/TimePrize"));
            Assert.Equal("0/5 局，打满领奖励", Text(k, "hall/TimePrize/Label"));
            List<string> sent = Sent();
            // a round is counted at a table: the table sends 3_5 when it is scored
            k.Run("click hall/Camera/btnRooms\nclick hall/roomList/btnRoom0");
            // Each call followed by Sync adds one round to the count.
            MessageLogic.SendMsg_3_5(1);
            k.Sync();
            Assert.Equal("1/5 局，打满领奖励", Text(k, "hall/TimePrize/Label"));
            for (int i = 0; i < 4; i++)
            {
                MessageLogic.SendMsg_3_5(1);
                k.Sync();
            }
            // Five rounds send the claim 2_50 with first int 2, and the carried coins reach 63000.
            Assert.Contains("2_50 2", sent);
            Assert.Equal(63000, Desk.Players[0].m_Coin0);
            // back in the hall, the progress is still shown
            k.Run("click bdx/BtnLeaveRoom");
            Assert.True(On(k, "hall/roomList") && On(k, "hall/TimePrize"));
            // Leaving the table returns to the room list, and after the claim the count shows 0
            // again.
            Assert.Equal("0/5 局，打满领奖励", Text(k, "hall/TimePrize/Label"));
        }
        using (Kit k = new Kit(Player("timePrize", "false")))
        {
            // With timePrize false in the player data the row is not shown at all.
            Assert.False(On(k, "hall/TimePrize"));
        }
    }

    [Fact]
    public void H8_MessageBoxCallbacks()
    {
        using (Kit k = new Kit())
        {
            string called = "";
            HallMsgBox.ShowMsxBox("离开房间？", () => called += "ok", () => called += "cancel");
            Assert.Equal("离开房间？", Text(k, "hall/HallMsgBox/Label"));
            // With two callbacks the box shows OK and Cancel and hides the centre button. Cancel
            // runs only its own callback and closes the box.
            Assert.True(On(k, "hall/HallMsgBox/btn_Cancel") && !On(k, "hall/HallMsgBox/btnQuery_Center"));
            k.Run("click hall/HallMsgBox/btn_Cancel");
            Assert.Equal("cancel", called);
            Assert.False(On(k, "hall/HallMsgBox"));
            HallMsgBox.ShowMsxBox("已保存", () => called += ",ok");
            // With one callback only the centre button shows.
            Assert.True(On(k, "hall/HallMsgBox/btnQuery_Center") && !On(k, "hall/HallMsgBox/btn_Query"));
            k.Run("click hall/HallMsgBox/btnQuery_Center");
            Assert.Equal("cancel,ok", called);
            Assert.False(On(k, "hall/HallMsgBox"));
            // a callback may open the next box
            HallMsgBox.ShowMsxBox("离开房间？", () => HallMsgBox.ShowMsxBox("已离开", () => called += ",next"), null);
            k.Run("click hall/HallMsgBox/btn_Query");
            // The OK callback opens a second box. After the click that box is still open with its
            // own label, so closing the first box does not hide one opened from its callback.
            Assert.Equal("已离开", Text(k, "hall/HallMsgBox/Label"));
            k.Run("click hall/HallMsgBox/btnQuery_Center");
            Assert.Equal("cancel,ok,next", called);
        }
    }

    [Fact]
    public void H9_MatchRowAndCountdown()
    {
        using (Kit k = new Kit())
        {
            List<string> sent = Sent();
            Assert.Equal("午夜积分赛", Text(k, "hall/MatchList/MatchWidget/lableMatchName"));
            Assert.Equal("12人已报名", Text(k, "hall/MatchList/MatchWidget/lableApplyNum"));
            Assert.Equal("距离开赛 : 1小时", Text(k, "hall/MatchList/MatchWidget/lableLeftTime"));
            Assert.Equal("img_matchIco2", k.Find("hall/MatchList/MatchWidget/spriteIco").GetComponent<UISprite>().spriteName);
            k.Step(61);
            k.Sync();
            // After 61 s of steps the hall has sent a 2_21 whose first three ints are 1, 1 and 11.
            Assert.Contains("2_21 1 1 11", sent);
            // Sending OnClick to the row opens the match details with the entry fee.
            k.Run("send hall/MatchList/MatchWidget OnClick");
            Assert.True(On(k, "hall/MatchMore"));
            Assert.Equal("报名费： 1000金币", Text(k, "hall/MatchMore/LabelFee"));
        }
    }

    [Fact]
    public void H10_ClockAdAnimationCheckboxHover()
    {
        using (Kit k = new Kit())
        {
            // The clock label reads two-digit hours and minutes.
            Assert.Matches("^\\d\\d:\\d\\d$", Text(k, "hall/SysTime"));
            // no network: the ad's download fails and the object goes
            Assert.Null(k.Find("hall/loadAds"));
            k.Run("click hall/Camera/btnRule");
            Assert.Same(UIWindows.ListWindows["GameRule"], k.Find("hall/GameRule/Content").GetComponent<UIControl>().parentWindows);
            // Toggle on the open rule window scales it to 0 over 0.5 s and then deactivates it.
            k.Run("send hall/GameRule Toggle\nwait 0.5");
            Assert.False(On(k, "hall/GameRule"));
            Assert.Equal(0f, k.Find("hall/GameRule").transform.localScale.x);
            // opened again it scales back open; closed by the hall it scales shut and hides
            k.Run("click hall/Camera/btnRule\nwait 0.5");
            Assert.True(On(k, "hall/GameRule") && k.Find("hall/GameRule").transform.localScale.x == 1f);
            // SetHallHidden shuts the open rule window the same way within 0.5 s.
            UIHall.SetHallHidden();
            k.Step(0.5f);
            Assert.False(On(k, "hall/GameRule"));
            // Begin plays forward (shut) even after the window last scaled open in reverse
            k.Run("click hall/Camera/btnRule\nwait 0.5");
            UIAniTransform ani = k.Find("hall/GameRule").GetComponent<UIAniTransform>();
            // Begin with the window's own duration, from and to scales it shut, so the window ends
            // inactive.
            UIAniTransform.Begin(ani.gameObject, ani.duration, ani.from, ani.to);
            k.Step(0.5f);
            Assert.False(On(k, "hall/GameRule"));
            k.Run("click hall/Camera/btnRooms\nhover hall/roomList/CheckboxWindows on");
            UISprite mark = k.Find("hall/roomList/CheckboxWindows/Checkmark").GetComponent<UISprite>();
            // Hovering the checkbox shows its checkmark at alpha 1, and hovering off sets alpha 0.
            Assert.Equal(1f, mark.alpha);
            k.Run("hover hall/roomList/CheckboxWindows off");
            Assert.Equal(0f, mark.alpha);
        }
    }

    [Fact]
    public void H11_TableTipAndPiaoFromTheMahjongTable()
    {
        using (Kit k = new Kit())
        {
            // sm_EnterGame2 sent to the room list opens the mahjong table under "mj".
            k.Run("click hall/Camera/btnRooms\nsend hall/roomList sm_EnterGame2\nsent");
            Assert.NotNull(k.Find("mj"));
            k.Run("tip 2 1");
            // The tip command shows the Tp_likai text, and the panel hides within 1.5 s.
            Assert.Equal(GameString.cnString.Tp_likai, Text(k, "mj/UI/UIFrmTips/lbTip"));
            k.Run("wait 1.5");
            Assert.False(On(k, "mj/UI/UIFrmTips"));
            // Run returns the sent log for a sent command. Choosing piao 3 sends 4_9 with ints 3
            // and 1 and closes the piao panel.
            string sent = k.Run("piao 3\ncount 5 1\nwait 2\nsent");
            Assert.Contains("4_9 3 1", sent);
            Assert.False(On(k, "mj/UI/UIFrmPiao"));
        }
    }
}
