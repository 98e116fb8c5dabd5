using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The mahjong table parts (JOBS.md M1-M8) and NGUI's inventory example (N1), each from the host's
// scene with the calls the missing mahjong core would make (example/MahjongCommands.cs), and the
// rules they rest on.
public class MahjongTests
{
    const string Load = "load mj\nwait 0.5\n";
    const string Sheet = "mj/UI/Center/UISuanfen/";

    static string Text(TestKit kit, string path)
    {
        return kit.Find(path).GetComponent<UILabel>().text;
    }

    static bool On(TestKit kit, string path)
    {
        return kit.Find(path).activeSelf;
    }

    // RetSuanfen turns one winner's three flag words (hand shapes, modifiers, kong level) into
    // hand names with multipliers, their product, the capped mark and the hu sound, once
    // GameString has loaded its table.
    [Theory]
    [InlineData(0x8000L, 0L, 0L, 16, "屁胡 X1", 1, false, 70)]
    [InlineData(0x4L, 0x1L, 0L, 16, "碰碰胡 X2, 清一色 X4", 8, false, 72)]
    [InlineData(0x4L, 0x1L, 0L, 8, "碰碰胡 X2, 清一色 X4", 8, true, 72)]
    [InlineData(0x800L, 0L, 0L, 16, "三元七对 X16", 16, true, 76)]
    [InlineData(0x400L, 0L, 0L, 64, "双龙七对 X16", 16, false, 76)]
    [InlineData(0x8000L, 0x10000000L, 0x100L, 64, "杠上开花 X8", 8, false, 77)]
    [InlineData(0x8000L, 0x10000000L, 0x1L, 64, "杠上开花 X2", 2, false, 77)]
    [InlineData(0x8000L, 0x04000000L, 0x1000L, 64, "抢杠胡 X16", 16, false, 58)]
    [InlineData(0x8000L, 0xC00000L, 0L, 64, "卡五星 X2, 明四归一 X2", 4, false, 73)]
    [InlineData(0x8000L, 0x1000L, 0L, 64, "屁胡 X1", 1, false, 70)]
    public void RetSuanfenDecodesWinnersFlagsIntoHandNames(long h0, long h1, long h2, int cap, string names, int fan, bool capped, int sound)
    {
        GameString.Init();
        RetSuanfen sf = new RetSuanfen();
        sf.fengdinglevel = cap;
        sf.Sethutype(h0, h1, h2, 1);
        sf.AllAddAniString(1);
        List<string> got = new List<string>();
        for (int i = 0; i < sf.ani0[1].Count; i++)
        {
            got.Add(sf.ani0[1][i] + " " + sf.ani1[1][i]);
        }
        Assert.Equal(names, string.Join(", ", got));
        Assert.Equal(fan, sf.Allfanshu[1]);
        Assert.Equal(capped, sf.isfengding[1]);
        Assert.Equal(sound, sf.huSoundId);
        // a kong-draw win is self-drawn; robbing a kong is paid like a discard; 0x1000 in the
        // modifiers only marks liangdao
        Assert.Equal((h1 & 0x10000000L) != 0 ? 1 : 4, sf.zimo);
        Assert.Equal((h1 & 0x04000000L) != 0, sf.isdianpao);
        Assert.Equal(h1 == 0x1000L, sf.isliangdao[1]);
    }

    // M1: the sheet of a self-drawn pong-hand flush: names, rows, marks, counted-up totals (a
    // zero total stays empty), then the ready bar (no desk, coins left).
    [Fact]
    public void M1ScoreSheetShowsHandRowsAndTotalsThenTheReadyBar()
    {
        using (TestKit kit = new TestKit())
        {
            Desk.InDesk = false;
            Room.currRoomInfo = new CurrRoomInfo();
            string decoded = kit.Run(Load + "sheet 0 0x4 0x40000001 0 120 -120 0 cap=8");
            Assert.Equal("seat 0: 碰碰胡 X2 清一色 X4 = X8 capped, zimo 0, feeder 4, sound 72", decoded);
            kit.Run("wait 4");
            Assert.Equal("碰碰胡", Text(kit, Sheet + "user0/UIhu0/Label0"));
            Assert.Equal("X4", Text(kit, Sheet + "user0/UIhu1/Label1"));
            Assert.False(On(kit, Sheet + "user0/UIhu2"));
            Assert.Equal("自摸", Text(kit, Sheet + "user0/lbzimo"));
            Assert.True(On(kit, Sheet + "user0/fengding"));
            Assert.Equal("-120", Text(kit, Sheet + "user1/q_hu/Label1"));
            Assert.Equal("+120", Text(kit, Sheet + "user0/lbdefen"));
            Assert.Equal("-120", Text(kit, Sheet + "user1/lbdefen"));
            Assert.Equal("", Text(kit, Sheet + "user2/lbdefen"));
            Assert.False(On(kit, "mj/UI/UIMainOper/btnReady"));
            kit.Run("wait 5");
            Assert.True(On(kit, "mj/UI/UIMainOper/btnReady"));
        }
    }

    // Slip 8.7 (UISuanfen part): a total past 2^24 kept its digits only on the "+" side; the
    // "-" side went through float.
    [Fact]
    public void M1LossBeyondFloatPrecisionKeepsItsDigits()
    {
        using (TestKit kit = new TestKit())
        {
            kit.Run(Load + "sheet 0 0x8000 0 0 16777217 -16777217 0\nwait 4");
            Assert.Equal("+16777217", Text(kit, Sheet + "user0/lbdefen"));
            Assert.Equal("-16777217", Text(kit, Sheet + "user1/lbdefen"));
        }
    }

    // Which claim buttons each offer shows (pass always; liangdao after the others).
    [Theory]
    [InlineData("chi_m:5", "btnChi btnGuo")]
    [InlineData("peng:6 hu:6", "btnPeng btnHu btnGuo")]
    [InlineData("bgang:6 laizig:9 pizi:8", "btnGang btnGuo")]
    [InlineData("liangdao:0 ting:0 buhua:0 jiabei:0", "btnGuo btnLiang")]
    public void ClaimButtonsShownForOperations(string ops, string buttons)
    {
        using (TestKit kit = new TestKit())
        {
            Assert.Equal("buttons: " + buttons, kit.Run(Load + "oper " + ops));
        }
    }

    // M2: a peng offer laid out right to left, a hover marks the two hand tiles, the click sends
    // 4_21 with the operation and tile; two chi options open the picker, whose tile sends its own.
    [Fact]
    public void M2ClaimSends4_21WithOperationAndTile()
    {
        using (TestKit kit = new TestKit())
        {
            kit.Run(Load + "hand 3 4 6 6 6 13\noper chi_l:5 peng:6\nsent");
            Assert.Equal(-160f, kit.Find("mj/UI/UIOperHelper/btnChi").transform.localPosition.x);
            Assert.Equal(-80f, kit.Find("mj/UI/UIOperHelper/btnPeng").transform.localPosition.x);
            Assert.Equal("hand: 3 4 6* 6* 6 13", kit.Run("hover mj/UI/UIOperHelper/btnPeng on\nhand"));
            Assert.Contains("4_21 4 6", kit.Run("click mj/UI/UIOperHelper/btnPeng\nsent").Split('\n'));
            Assert.Equal("hand: 3 4 6 6 6 13", kit.Run("hand"));
            Assert.False(On(kit, "mj/UI/UIOperHelper/btnPeng"));

            kit.Run("oper chi_l:5 chi_r:3\nclick mj/UI/UIOperHelper/btnChi");
            Assert.Equal("3", kit.Find("mj/UI/UIOperHelper/operSelect/pai3").GetComponent<UISprite>().spriteName);
            Assert.Contains("4_21 3 3", kit.Run("click mj/UI/UIOperHelper/operSelect/pai3\nsent").Split('\n'));
        }
    }

    // A false win sends nothing for the win, shows its notice and passes when nothing is left;
    // else the other offers stay.
    [Fact]
    public void FalseWinShowsNoticeAndPasses()
    {
        using (TestKit kit = new TestKit())
        {
            string sent = kit.Run(Load + "oper hu:6 zahu\nsent\nclick mj/UI/UIOperHelper/btnHu\nsent");
            Assert.Equal("4_21 0 0", sent.Substring(sent.IndexOf("4_21")));
            Assert.True(On(kit, "mj/UI/UIOperHelper/lbZhahu"));
            kit.Run("oper hu:6 peng:6 zahu\nclick mj/UI/UIOperHelper/btnHu");
            Assert.True(On(kit, "mj/UI/UIOperHelper/btnPeng"));
            Assert.False(On(kit, "mj/UI/UIOperHelper/btnHu"));
        }
    }

    // Liangdao: only the concealable tiles take input; once chosen and confirmed, the discard
    // candidates (without them) are raised and the rest stay grey.
    [Fact]
    public void LiangdaoChoosesConcealedTriplesThenDiscards()
    {
        using (TestKit kit = new TestKit())
        {
            kit.Run(Load + "hand 3 4 6 6 6 13 31\nliang 6 6,13,31\noper liangdao:0\nclick mj/UI/UIOperHelper/btnLiang");
            Assert.Equal("请选择要暗扑的牌", Text(kit, "mj/UI/UIOperHelper/liangPanel/lbLiang"));
            Assert.Equal("hand: 3x# 4x# 6 6 6 13x# 31x#", kit.Run("hand"));
            Assert.Equal("hand: 3x# 4x# 6^ 6^ 6^ 13x# 31x#", kit.Run("mouse mj/hands/pai3 down\nhand"));
            Assert.Equal("hand: 3x# 4x# 6x# 6x# 6x# 13^ 31^", kit.Run("click mj/UI/UIOperHelper/liangPanel/btnQueding\nhand"));
            Assert.Equal("请选择要打出的牌", Text(kit, "mj/UI/UIOperHelper/liangPanel/lbLiang"));
        }
    }

    // M3: the ready bar with its countdown; ready sends 4_1 (a player not idle at the desk), the
    // countdown running out sends not-ready and brings the start button.
    [Fact]
    public void M3ReadyBarAndItsCountdown()
    {
        using (TestKit kit = new TestKit())
        {
            Assert.Equal("bar: btnReady btnLeave", kit.Run(Load + "bar 2"));
            Assert.Equal("换桌", Text(kit, "mj/UI/UIMainOper/btnLeave/Label"));
            Assert.Contains("4_1 20", kit.Run("sent\nclick mj/UI/UIMainOper/btnReady\nsent").Split('\n'));
            Assert.False(On(kit, "mj/UI/UIDaojishi"));
            kit.Run("sent\nbar 2\nwait 10.5");
            Assert.Contains(kit.Run("sent").Split('\n'), l => l.StartsWith("3_1 2 "));
            Assert.True(On(kit, "mj/UI/UIMainOper/btnBegin"));
            Assert.Equal("开始", Text(kit, "mj/UI/UIMainOper/btnBegin/Label"));
        }
    }

    // M1's other next steps and M3's room-card desk: at a desk the sheet ends with 4_100, away
    // from one with 3_1 when a draw is asked for; a room-card countdown cancels with 2_11.
    [Fact]
    public void M1M3NextStepsAndRoomCardCancel()
    {
        using (TestKit kit = new TestKit())
        {
            Room.currRoomInfo = new CurrRoomInfo();
            Desk.InDesk = true;
            Assert.Contains("4_100", kit.Run(Load + "sheet 0 0x8000 0 0 2 -1 -1 send\nwait 9\nsent").Split('\n'));
            Desk.InDesk = false;
            Assert.Contains("3_1 1 0 0 0 0 0 0 0 0", kit.Run("sheet 0 0x8000 0 0 2 -1 -1 over=8\nwait 9\nsent").Split('\n'));
            kit.Run("desk 1 0\nbar 2\nwait 10.5");
            Assert.Contains(kit.Run("sent\ndesk 0").Split('\n'), l => l.StartsWith("2_11 3 "));
        }
    }

    // M4, the countdown's default action: a claim passes (4_21 OPER_GUO); the second missed
    // turn in a row switches to auto-play; the piao choice defaults to none (4_9 max 1); the
    // discard picks the raised tile or the last.
    [Fact]
    public void M4CountdownRunsOutToTheDefaultAction()
    {
        using (TestKit kit = new TestKit())
        {
            kit.Run(Load + "oper peng:6\nsent\nwait 4.5");
            Assert.Equal("4", Text(kit, "mj/UI/UIDaojishi/zi"));
            // time added to the running countdown
            UIDaojishi.Self.ShowOperAddTime(2);
            kit.Run("wait 1");
            Assert.Equal("5", Text(kit, "mj/UI/UIDaojishi/zi"));
            Assert.Contains("4_21 0 0", kit.Run("wait 5\nsent").Split('\n'));
            Assert.False(On(kit, "mj/UI/UIOperHelper/btnGuo"));
            kit.Run("oper peng:6\nwait 9");
            Assert.True(On(kit, "mj/UI/UIMainOper/btnUnAuto"));

            kit.Run("piao 3\nsent\ncount 5 3\nwait 3.5");
            Assert.Contains("4_9 3 1", kit.Run("sent").Split('\n'));
            Assert.False(On(kit, "mj/UI/UIFrmPiao"));

            Assert.EndsWith("\nhand: 3 4 6; chosen 6", kit.Run("hand 3 4 6 turn\ncount 2 2\nwait 2.5\nhand"));
        }
    }

    // M5: a seat's tag (nick and the room's coin), its frame on hover.
    [Fact]
    public void M5PlayerTagAndHoverFrame()
    {
        using (TestKit kit = new TestKit())
        {
            kit.Run(Load + "tag 1 Alice 2500");
            Assert.Equal("[f0f0f0]Alice[-]   [f8AA00]2500[-]", Text(kit, "mj/UI/UIUserInfo/user1/name"));
            Assert.False(On(kit, "mj/UI/UIUserInfo/frm1"));
            kit.Run("hover mj/UI/UIUserInfo/user1 on");
            Assert.True(On(kit, "mj/UI/UIUserInfo/frm1"));
            Assert.Equal("ID:1001", Text(kit, "mj/UI/UIUserInfo/frm1/lbid"));
            Assert.Equal("lv1", kit.Find("mj/UI/UIUserInfo/frm1/lvimg").GetComponent<UISprite>().spriteName);
            kit.Run("hover mj/UI/UIUserInfo/user1 off");
            Assert.False(On(kit, "mj/UI/UIUserInfo/frm1"));
        }
    }

    // M6: the multiplier panel flashes, the double-stake pop-up, a concealed kong's scores.
    [Fact]
    public void M6MultiplierPanelAndPopUps()
    {
        using (TestKit kit = new TestKit())
        {
            kit.Run(Load + "laizi show\nlaizi bei 4\nlaizi flash");
            Assert.Equal("X 4", Text(kit, "mj/UI/UILaizi/lbJiabei"));
            Assert.True(On(kit, "mj/UI/UILaizi/imgAni"));
            kit.Run("jiabei 8");
            Assert.True(On(kit, "mj/UI/JiabeiAni"));
            Assert.Equal("8", Text(kit, "mj/UI/JiabeiAni/lbBei"));
            kit.Run("wait 0.5");
            Assert.False(On(kit, "mj/UI/UILaizi/imgAni"));
            Assert.False(On(kit, "mj/UI/JiabeiAni"));

            kit.Run("rate 10 2\nkong agang 1 0 0x2");
            Assert.Equal("+320", Text(kit, "mj/UI/showUserFen/fen1/lbFen"));
            Assert.Equal("-160", Text(kit, "mj/UI/showUserFen/fen0/lbFen"));
            kit.Run("kong mgang 2 0 0");
            Assert.Equal("+40", Text(kit, "mj/UI/showUserFen/fen2/lbFen"));
            Assert.False(On(kit, "mj/UI/showUserFen/fen1"));
            kit.Run("wait 1.6");
            Assert.False(On(kit, "mj/UI/showUserFen/fen2"));
        }
    }

    // M7: a touch raises the tile under the finger when lifted (a slide follows the finger);
    // touching the raised tile chooses it.
    [Fact]
    public void M7TouchesRaiseThenChooseAHandTile()
    {
        using (TestKit kit = new TestKit())
        {
            kit.Run(Load + "hand 3 4 6 13 14 turn");
            Assert.Equal("hand: 3 4 6^ 13 14", kit.Run("touch 2"));
            Assert.Equal("hand: 3 4 6 13 14^", kit.Run("touch 0 3 4"));
            Assert.Equal("hand: 3 4 6 13 14^; chosen 14", kit.Run("touch 4"));
        }
    }

    // M8: panels and the hands camera follow the screen's aspect; a tile clip plays; the shadow
    // cameras render with their replacement shader.
    [Fact]
    public void M8ScreenAspectTileClipAndShadowCameras()
    {
        using (TestKit kit = new TestKit())
        {
            Assert.Equal("Maybe_16x9: score sheet x1.2, buttons x1.5, bar x1.5, tags x1.25, hands camera y 2.557 size 1.25",
                kit.Run(Load + "screen 1920 1080"));
            Assert.StartsWith("Maybe_4x3: score sheet x0.8", kit.Run("screen 1024 768"));
            Assert.Equal(ScreenType.Maybe_16x10, UIPad.GetScreenType(800, 1280));
            Assert.Equal(ScreenType.Maybe_Other, UIPad.GetScreenType(1000, 1000));
            Assert.Equal("pai3 plays mjDaopai", kit.Run("clip mjDaopai 3"));
            Assert.Contains("anim mj/hands/pai3 mjDaopai", EngineLoop.Log);
            Assert.Equal("cameraYingzi0: render Color shader yingzi, after Nothing", kit.Run("shadow").Split('\n')[0]);
        }
    }

    // N1: the character starts with items 0 and 1 equipped and attached; a random item goes to
    // its slot; a slot's item picked up is put down in storage.
    [Fact]
    public void N1InventoryEquipsAttachesAndStores()
    {
        using (TestKit kit = new TestKit())
        {
            kit.Run("load inventory\nwait 0.1");
            Assert.EndsWith("Sword", Text(kit, "inventory/UI/Equipment/Weapon/label"));
            Assert.EndsWith("Shield", Text(kit, "inventory/UI/Equipment/Shield/label"));
            Assert.NotNull(kit.Find("inventory/Character/WeaponPoint/SwordModel(Clone)"));
            for (int i = 0; i < 100 && Text(kit, "inventory/UI/Equipment/Head/label") == ""; i++)
            {
                kit.Run("click inventory/UI/btnRandom");
            }
            Assert.EndsWith("Helmet", Text(kit, "inventory/UI/Equipment/Head/label"));
            kit.Run("click inventory/UI/Equipment/Head\nclick inventory/UI/Storage/slot2");
            Assert.Equal("", Text(kit, "inventory/UI/Equipment/Head/label"));
            Assert.EndsWith("Helmet", Text(kit, "inventory/UI/Storage/slot2/label"));
            Assert.Null(kit.Find("inventory/Character/HeadPoint/HelmetModel(Clone)"));
        }
    }
}
