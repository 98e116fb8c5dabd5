/*
 * Drives the betting table through scripted UI input and hand-built server messages, then checks
 * scene objects and the requests the client sent. Each test builds a TestKit with a fresh engine,
 * an in-process server and a logged-in host. The constructor wraps the server's Received hook so
 * every request is also logged as "cmd_scmd" plus its first byte, and Sent and Count search that
 * log by prefix. Enter must run first to load the table. Feed pushes messages written by W
 * straight into the game, while Server.Run followed by Sync makes the server act and waits for its
 * replies to land.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The betting table (JOBS.md T1-T17) from the host's scene against the stand-in server, the rules the
// jobs rest on and the mended slips (issue 8: 1, 2, 3, 4, 6, 7, 8). The server's rounds are slowed
// to a stop unless a test runs them; the round's messages are then fed through MessageLogic.
public class TableTests : IDisposable
{
    /// <summary>
    /// Uid used for a bot in fed messages; Bot + 1 and Bot + 2 stand for other rows of the banker
    /// queue in T03.
    /// </summary>
    const int Bot = 2000000101;
    readonly TestKit kit;
    /// <summary>
    /// Filled from the server's Received callback and read by the test methods, so every access
    /// takes the list's lock.
    /// </summary>
    readonly List<string> sent = new List<string>();

    public TableTests()
    {
        // Set before the kit exists so its server starts with this scale; T07 lowers it to 0.3
        // before entering so the server plays its own rounds.
        StandInServer.TableTimeScale = 1000;
        kit = new TestKit();
        MessageLogic.IsInGameing = false; // static: a round of an earlier test may have left it set
        // Keeps the kit's handler, which counts handled requests for TestKit.Sync; if it were
        // dropped, Sync would wait out its full five-second timeout after every request.
        Action<StandInServer.Session, MessageDate> counted = kit.Server.Received;
        kit.Server.Received = (s, m) =>
        {
            counted(s, m);
            lock (sent)
            {
                // A request with a body logs as e.g. "4_4 0" (cmd 4, sub 4, first byte 0); an
                // empty one logs as just "4_2".
                sent.Add(m.MessageCmd + "_" + m.MessageSCmd + (m.Length > 0 ? " " + m.ReadByte() : ""));
            }
        };
    }

    public void Dispose()
    {
        // The scale is static, so without this reset the next test's server would start with this
        // test's value.
        StandInServer.TableTimeScale = 1;
        kit.Dispose();
    }

    // Opens the room list and enters the first room: the table loads and joins (event_Desk(1) -> 4_2).
    // The stand-in's bank is empty until its first round; unless told not to, the server then seats
    // its first queued bot and sends it (4_3), as that round would.
    void Enter(bool quiet = true, bool banker = true)
    {
        // kit.Run syncs after each click, so the join request and its replies have been handled
        // before the table object is looked up.
        kit.Run("click hall/Camera/btnRooms\nclick hall/roomList/btnRoom0");
        Assert.NotNull(kit.Find("bdx"));
        if (banker)
        {
            kit.Server.Run(() =>
            {
                // Runs on the server's side; the seated bot is removed from the queue so it is not
                // listed again among the waiting players.
                kit.Server.Banker = kit.Server.Queue[0];
                kit.Server.Queue.RemoveAt(0);
                kit.Server.SendBanker(kit.Server.TableSession);
            });
            // Waits until the 4_3 the server just sent has been read and handled by the game.
            kit.Sync();
        }
        if (quiet)
        {
            Quiet();
        }
    }

    // stops the bots' chatter (random props and emotes), which would mix into what a test looks at
    void Quiet()
    {
        bdx_JiQrenfahua.Self.QiDong = false;
        // Toggling the object off and on makes whatever its scripts do on disable and enable run
        // with QiDong already false.
        F("JiQrenfahua").SetActive(false);
        F("JiQrenfahua").SetActive(true);
    }

    bool Sent(string what)
    {
        lock (sent)
        {
            // Matches by prefix, so "4_3" is also met by "4_30", "4_32" or "4_33" entries, and
            // "4_4" by any 4_4 whatever its first byte.
            return sent.Any(x => x.StartsWith(what));
        }
    }

    GameObject F(string path)
    {
        return kit.Find("bdx/" + path);
    }

    bool On(string path)
    {
        // Uses activeInHierarchy, so a child that is itself active but sits under a hidden panel
        // counts as off.
        return F(path).activeInHierarchy;
    }

    string Text(string path)
    {
        return F(path).GetComponent<UILabel>().text;
    }

    string Sprite(string path)
    {
        return F(path).GetComponent<UISprite>().spriteName;
    }

    int Count(string what)
    {
        lock (sent)
        {
            return sent.Count(x => x.StartsWith(what));
        }
    }

    // components T under path, inactive ones too
    List<T> All<T>(string path) where T : Component
    {
        List<T> all = new List<T>();
        Collect(F(path).transform, all);
        return all;
    }

    /// <summary>
    /// Depth-first walk over t and all its descendants, active or not; GetComponent yields at most
    /// one T per object.
    /// </summary>
    static void Collect<T>(Transform t, List<T> all) where T : Component
    {
        T c = t.GetComponent<T>();
        if (c != null)
        {
            all.Add(c);
        }
        for (int i = 0; i < t.GetChildCount(); i++)
        {
            Collect(t.GetChild(i), all);
        }
    }

    int Shown(string path)
    {
        // Counts tiles whose own activeSelf is set, so a tile under an inactive parent still
        // counts.
        return All<bdx_Majiang>(path).Count(t => t.gameObject.activeSelf);
    }

    // writes byte, int, long and string (a 32-byte field) values in order
    static Action<MessageDate> W(params object[] v)
    {
        // The values are captured now and written when Feed calls the action, in argument order.
        // The checks match exact boxed types: a bare literal such as 3 goes out as an int, a byte
        // must be cast, and anything else must be a string.
        return m =>
        {
            foreach (object o in v)
            {
                if (o is byte) m.WriteDate((byte)o);
                else if (o is int) m.WriteDate((int)o);
                else if (o is long) m.WriteDate((long)o);
                else m.WriteDate((string)o, 32);
            }
        };
    }

    void Banker(int uid, string nick)
    {
        // Feeds a 4_3 banker message: a byte, the uid, the nick in a 32-byte field, then fixed
        // values in the order the game's 4_3 reader takes them.
        kit.Feed(4, 3, W((byte)1, uid, nick, 3, (byte)1, 0, 0, 0, 3000000L, 0L, 0L, 300L, 0, 0, 0L, 0));
    }

    void Round(byte round)
    {
        // Feeds a 4_11 round start carrying the given round byte; Round(0) is the first round of a
        // wall.
        kit.Feed(4, 11, W(round, 3000000L, (byte)2, (byte)2, (byte)5));
    }

    void NoErrors()
    {
        // The failure message joins every logged engine error so all of them show at once.
        Assert.True(EngineLoop.Errors.Count == 0, string.Join("\n", EngineLoop.Errors));
    }

    [Fact]
    public void T01_JoinLaysOutTableAndReconnectRebuildsItsStakes()
    {
        Enter();
        // Joining alone must already have sent 4_2, 4_33, 4_32 and a 4_4 whose first byte is 0.
        Assert.True(Sent("4_2") && Sent("4_33") && Sent("4_32") && Sent("4_4 0"));
        Assert.True(On("CMhelper/pots") && On("Zjliebiao/Showtran") && On("UIUserInfo/ZJ") && On("Prop/btnFlower"));
        // a snapshot with two of the hands (site ids 1 and 2) shows both
        kit.Feed(4, 2, W(50000L, (byte)bdx_GameState.SEND_TARGET_CARD, Bot, (byte)1, (byte)2, (byte)1, (byte)0, (byte)0,
            (byte)2, (byte)0, (byte)0, (byte)10, (byte)0, 3000000L, 2999000L, (byte)3, 0L, 0L, 0L, 0L, 0L, 0L));
        Assert.Equal(4, Shown("GameRun/hands"));
        // reconnect in round 1 while betting runs: 6 s left, own stake 200 of 500 on pot 1
        kit.Server.Run(() =>
        {
            kit.Server.TableState = bdx_GameState.SEND_TARGET_CARD;
            kit.Server.PotTotal[0] = 500;
            kit.Server.PlayerStake[0] = 200;
        });
        kit.Feed(4, 2, W(50000L, (byte)bdx_GameState.SEND_TARGET_CARD, Bot, (byte)1, (byte)4, (byte)0, (byte)0, (byte)0,
            (byte)1, (byte)0, (byte)0, (byte)2, (byte)0, (byte)0, (byte)3, (byte)0, (byte)0, (byte)10, (byte)6,
            3000000L, 2999000L, (byte)3, 500L, 200L, 300L, 0L, 200L, 0L));
        Assert.Equal(40 - (8 + 8), Shown("GameRun/walls"));
        Assert.Equal(8, Shown("GameRun/hands"));
        Assert.True(On("Daojishi"));
        Assert.Equal("500", Text("ShowXiazu/pot3/allcoin"));
        Assert.Equal("200", Text("ShowXiazu/pot3/playcoin"));
        Assert.Equal(2, F("CMhelper/chips1").transform.GetChildCount());
        // slip 6: the own stake is known again, so the player stays in the game and the next totals
        // draw no chips for it
        Assert.True(bdx_GameRun.Self.getUserIngame());
        kit.Feed(4, 22, W((byte)1, (byte)3, 500L, 300L, 200L, 2999000L));
        kit.Step(1);
        Assert.Equal(2, F("CMhelper/chips1").transform.GetChildCount());
        // issue 13: holding a pot after the re-entry repeats the bet, as in a fresh round
        kit.Run("mouse bdx/CMhelper/pots/pot0 enter\nmouse bdx/CMhelper/pots/pot0 down");
        // Three steps of 0.3 s, each followed by Sync, give the held button time to repeat, so at
        // least three 4_13 requests must reach the server.
        for (int i = 0; i < 3; i++)
        {
            kit.Step(0.3f);
            kit.Sync();
        }
        kit.Run("mouse bdx/CMhelper/pots/pot0 up");
        Assert.True(Count("4_13") >= 3, "held bet repeats");
        NoErrors();
    }

    [Fact]
    public void T02_BankerTakesTheBankForEitherSide()
    {
        Enter();
        Banker(Bot, "Lucky Wang");
        Assert.True(On("UIUserInfo/ZJ") && On("BtnLeaveRoom") && On("Prop/btnFlower"));
        Assert.Equal("Lucky Wang", Text("UIUserInfo/ZJ/lbName"));
        Assert.StartsWith("lv", Sprite("UIUserInfo/ZJ/lvimg"));
        Assert.False(On("UIdeskbutt/btnLeaveDesk"));
        // Feeding the player's own uid makes the player the banker, which hides the banker panel,
        // the leave and prop buttons and the chip row.
        Banker(kit.Server.User.Uid, kit.Server.User.Nick);
        Assert.False(On("UIUserInfo/ZJ") || On("BtnLeaveRoom") || On("UIbuttHelper") || On("Prop/btnFlower"));
        Assert.True(On("UIUserInfo/btnStayBanker") && On("UIplayBQ/Mban"));
        NoErrors();
    }

    [Fact]
    public void T03_QueueApplyCancelStayStepDown()
    {
        Enter();
        kit.Run("click bdx/Zjliebiao/Showtran/btnApply");
        Transform grid = F("Zjliebiao/Showtran/grid").transform;
        Assert.Equal(3, grid.GetChildCount());
        Assert.StartsWith("Player", grid.GetChild(2).Find("name").GetComponent<UILabel>().text);
        Assert.True(On("Zjliebiao/Showtran/btnCancel") && !On("Zjliebiao/Showtran/btnApply"));
        // slip 4: the player appended after two server rows is number 3
        kit.Feed(4, 4, W((byte)1, (byte)1, (byte)0, (byte)2, "Old Zhou", Bot + 1, 2000000L, "Mei", Bot + 2, 1500000L));
        kit.Step(0.1f);
        Assert.Equal("3", grid.GetChild(2).Find("biaohao").GetComponent<UILabel>().text);
        kit.Run("click bdx/Zjliebiao/Showtran/btnCancel");
        Assert.Equal(2, grid.GetChildCount());
        Assert.True(On("Zjliebiao/Showtran/btnApply"));
        // applied again, the player takes the bank at the next round; stays (4_5 1), then steps down (4_4 2)
        kit.Run("click bdx/Zjliebiao/Showtran/btnApply");
        kit.Server.Run(kit.Server.NextRound);
        kit.Sync();
        // Step advances only game time, so the server's timers stay put while the table plays
        // eight seconds of its round opening.
        kit.Step(8);
        Assert.True(On("UIUserInfo/btnStayBanker") && !On("UIUserInfo/ZJ"));
        kit.Run("click bdx/UIUserInfo/btnStayBanker\nclick bdx/UIUserInfo/btnStepDown");
        Assert.True(Sent("4_5 1") && Sent("4_4 2"));
        Assert.Equal(8, Shown("GameRun/hands")); // staying leaves the round on the table
        kit.Server.Run(kit.Server.NextRound);
        kit.Sync();
        Assert.False(On("UIUserInfo/btnStayBanker"));
        // TrimEnd strips the zero padding of the 32-byte name field the server sends.
        Assert.Equal("Old Zhou", Text("UIUserInfo/ZJ/lbName").TrimEnd('\0'));
        NoErrors();
    }

    [Fact]
    public void T04_RoundStartsWithDiceDealAndBanner()
    {
        Enter();
        Round(0);
        // slip 1: the first round of a wall keeps the round state that pays chips out
        Assert.Equal(bdx_GameState.G_XIAZU, bdx_GameRun.Self.CurrGameState);
        // After 4.2 s of game time the dice and banner are up and the deal has placed 8 hand tiles
        // and left 32 wall tiles.
        kit.Step(4.2f);
        Assert.True(On("GameRun/Saizi/touzi1") && On("ShowXiazu/kaisi"));
        Assert.Equal(8, Shown("GameRun/hands"));
        Assert.Equal(32, Shown("GameRun/walls"));
        kit.Step(4);
        kit.Sync();
        Assert.False(On("ShowXiazu/kaisi"));
        // Two 4_4 requests with first byte 0: one from joining (as T01 checks) and one more during
        // this round.
        Assert.Equal(2, Count("4_4 0"));
        NoErrors();
    }

    [Fact]
    public void T05_BettingWindowShowsTotalsAndClosesOnTheServersWord()
    {
        Enter();
        // the server takes bets with 370 on pot 1; the client polls its totals (4_22) each second
        kit.Server.Run(() =>
        {
            kit.Server.TableState = bdx_GameState.SEND_TARGET_CARD;
            kit.Server.PotTotal[0] = 370;
        });
        // 4_12 opens betting locally; Until then steps frames in real time until a 4_22 poll
        // answer brings the total of 370.
        kit.Feed(4, 12, W((byte)0, (byte)10));
        Assert.True(On("Daojishi"));
        Assert.True(kit.Until(() => Text("ShowXiazu/pot3/allcoin") == "370"));
        // 2999630 is 3000000 less the 370 staked on pot 1.
        Assert.Equal("2999630", Text("ShowXiazu/pot2/playcoin"));
        kit.Step(1.5f);
        // 370 is drawn as four chips with faces 2, 3, 4 and 5, in sorted name order.
        Assert.Equal(new[] { "2", "3", "4", "5" }, Chips(1));
        // Only the server's state changes here and no message is fed, so the countdown closing
        // shows the client learned it from its own polling.
        kit.Server.Run(() => kit.Server.TableState = bdx_GameState.SEND_CARD_BACK);
        Assert.True(kit.Until(() => !On("Daojishi")));
        NoErrors();
    }

    [Fact]
    public void T06_ChipRowsArePickedByBalanceAndAChipIsChosen()
    {
        Enter();
        Assert.Equal(new[] { "cm2", "cm4", "cm6" }, Faces());
        Assert.Same(F("UIbuttHelper/cmbutt1").GetComponent<bdx_UIcmbutt>(), bdx_GameRun.Self.CM);
        kit.Run("mouse bdx/UIbuttHelper/cmbutt0 down\nmouse bdx/UIbuttHelper/cmbutt2 down");
        Assert.Same(F("UIbuttHelper/cmbutt0").GetComponent<bdx_UIcmbutt>(), bdx_GameRun.Self.CM);
        Assert.True(On("UIbuttHelper/cmbutt0/lizi") && !On("UIbuttHelper/cmbutt1/lizi"));
        // playcm rebuilds the rows for a balance; at 6000000 only two faces fill and the third
        // sprite is disabled, which Faces reports as null.
        bdx_UIbuttHelper.Self.playcm(6000000, 1);
        Assert.Equal(new[] { "cm12", "cm13", null }, Faces());
        // slip 3: the built-in table has a row for 1,000,000-2,000,000 besides 2,000,000-5,000,000
        F("UIbuttHelper").SendMessage("WriteCm");
        bdx_UIbuttHelper.Self.playcm(1500000, 1);
        Assert.Equal(new[] { "cm9", "cm11", "cm12" }, Faces());
        bdx_UIbuttHelper.Self.playcm(3000000, 1);
        Assert.Equal(new[] { "cm10", "cm12", "cm13" }, Faces());
        NoErrors();
    }

    string[] Faces()
    {
        // Reads the face sprite of each of the three chip buttons; a disabled sprite yields null,
        // so an unfilled row shows in the array.
        return Enumerable.Range(0, 3).Select(i => F("UIbuttHelper/cmbutt" + i + "/face").GetComponent<UISprite>())
            .Select(s => s.enabled ? s.spriteName : null).ToArray();
    }

    [Fact]
    public void T07_BetByClickAndHoldIsTakenFromCoinsAndARefusalShowsItsNotice()
    {
        // At 0.3 the server runs its rounds on its own timers, so the betting window opens without
        // a fed message; Until allows 10 s of real time for it.
        StandInServer.TableTimeScale = 0.3;
        Enter();
        Assert.True(kit.Until(() => On("Daojishi"), 10));
        kit.Sync();
        Assert.Equal("买定离手，快下注", Text("ChatBoxex/ChatBox1/Label")); // T11: the bot banker calls for bets
        kit.Run("mouse bdx/CMhelper/pots/pot0 enter\nmouse bdx/CMhelper/pots/pot0 down");
        kit.Step(0.5f);
        kit.Run("mouse bdx/CMhelper/pots/pot0 up");
        // At least 200 means the hold repeated the bet; that amount must show on the pot label and
        // be taken off the 60000 start balance both on screen and on the server.
        long staked = kit.Server.PlayerStake[0];
        Assert.True(staked >= 200, "held bet repeats");
        Assert.Equal(staked.ToString(), Text("ShowXiazu/pot3/playcoin"));
        Assert.Equal((60000 - staked).ToString(), Text("UIUserInfo/My/coin"));
        Assert.Equal((60000 - staked).ToString(), Text("UIUserInfo/mydetail/lbCoin"));
        Assert.Equal(60000 - staked, kit.Server.User.Coin0);
        Assert.True(F("CMhelper/chips1").transform.GetChildCount() >= 2);
        // With the server's coins at zero the next bet is refused: the notice label's alpha above
        // 0.5 shows it faded in, and pot index 1 gets no stake.
        kit.Server.Run(() => kit.Server.User.Coin0 = 0);
        kit.Run("mouse bdx/CMhelper/pots/pot1 down\nmouse bdx/CMhelper/pots/pot1 up");
        kit.Step(0.5f);
        Assert.True(F("UIbuttHelper/Tishi_2").GetComponent<UILabel>().bColor.a > 0.5f);
        Assert.Equal(0, kit.Server.PlayerStake[1]);
        NoErrors();
    }

    [Fact]
    public void T08_RevealShowsPointsByThePointRule()
    {
        Enter();
        Round(0);
        kit.Step(7);
        // banker a pair, pot 1 a 2 with an 8, pot 2 3+9, pot 3 the white tile with a 4; a row with
        // seat 9 is read and skipped
        kit.Feed(4, 23, W((byte)5, (byte)9, (byte)33, (byte)33, (byte)0, (byte)32, (byte)32, (byte)1, (byte)33, (byte)39,
            (byte)2, (byte)34, (byte)40, (byte)3, (byte)7, (byte)35));
        // Eleven seconds of game time cover the reveal before its labels are read.
        kit.Step(11);
        // The banker's result lands on pot2's label, seat 1's on pot3, seat 2's on pot0 and seat
        // 3's on pot1.
        Assert.Equal("豹子", Text("ShowXiazu/pot2/Diannum/Label"));
        Assert.Equal("天杠", Text("ShowXiazu/pot3/Diannum/Label"));
        Assert.Equal("2点", Text("ShowXiazu/pot0/Diannum/Label"));
        Assert.Equal("4点", Text("ShowXiazu/pot1/Diannum/Label"));
        Assert.Contains("anim bdx/ShowXiazu/pot2/Diannum baozi", EngineLoop.Log);
        Assert.Contains("sound sound/11", EngineLoop.Log);
        // The server's own scoring on the same tile pairs: 32+32 scores 12, 33+39 scores 11, 34+40
        // scores 2 and 7+35 scores 4, matching the labels above.
        Assert.Equal(new[] { 12, 11, 2, 4 }, new[] { StandInServer.Points(32, 32), StandInServer.Points(33, 39),
            StandInServer.Points(34, 40), StandInServer.Points(7, 35) });
        NoErrors();
    }

    [Fact]
    public void T09_SettlementPaysChipsShowsPlusMinusAndHistory()
    {
        Enter();
        Round(0);
        for (int i = 0; i < 3; i++)
        {
            // Three accepted bets of 100 on pot 1; the first long climbs 100, 200, 300 across the
            // messages.
            kit.Feed(4, 13, W(bdx_PlayerXiazhuType.SUCCESS, (byte)1, 100, (byte)4, 100L * (i + 1), 3000000L));
        }
        kit.Step(0.6f);
        // The first chip's resting spot and the player's chip position are taken before settlement
        // so the chip's movement can be measured.
        Transform first = F("CMhelper/chips1").transform.GetChild(0);
        Vector3 rest = first.position, to = F("CMhelper/mypos").transform.position;
        kit.Feed(4, 50, W((byte)3, (byte)2, 300L, 300L, (byte)1, 100L, 100L, (byte)1, 100L, 100L,
            (byte)3, (byte)1, 300L, 300L, (byte)2, 0L, 0L, (byte)2, 0L, 0L));
        // At 2.85 s the chips are in flight, so the first chip must be at least 0.5 units nearer
        // the player's spot than where it rested.
        kit.Step(2.85f);
        // slip 2: the first chip of the pot flies to the winner too
        Assert.True((first.position - to).magnitude < (rest - to).magnitude - 0.5f, "first chip on its way");
        kit.Step(1.5f);
        Assert.Equal("+300", Text("UISuanfen/play0/labelanim/Label"));
        Assert.Equal("-100", Text("UISuanfen/play1/labelanim/Label"));
        Assert.Equal(new[] { "win", "lose", "lose" }, new[] { "tian", "di", "ren" }.Select(n => Sprite("UISuanfen/Zhanji/grid/0/" + n)));
        kit.Sync();
        // After settlement the client sends 4_3, 3_5 and a 4_4 with first byte 0; by prefix, "4_3"
        // is also met by the 4_3x requests sent at join.
        Assert.True(Sent("4_3") && Sent("3_5") && Sent("4_4 0"));
        // slip 7: amounts past 2^24 keep their digits
        kit.Feed(4, 50, W((byte)3, (byte)1, 0L, 0L, (byte)1, 0L, 0L, (byte)1, 0L, 0L,
            (byte)3, (byte)2, 0L, 20000001L, (byte)1, 0L, 0L, (byte)1, 0L, 0L));
        kit.Step(3.5f);
        // 20000001 is above 2^24 = 16777216, past which a float no longer holds every integer; the
        // label must show all eight digits.
        Assert.Equal("-20000001", Text("UISuanfen/play0/labelanim/Label"));
        NoErrors();
    }

    [Fact]
    public void T10_PropsShowPriceFlyAndCost()
    {
        Enter();
        // a price row for a place past the three props is read and skipped
        kit.Feed(4, 32, W((byte)4, (byte)9, 7, (byte)0, 500, (byte)1, 1000, (byte)2, 2000));
        kit.Run("hover bdx/Prop/btnEgg on");
        Assert.Equal("道具单价：1000金币", Text("Prop/Danjia"));
        kit.Run("hover bdx/Prop/btnEgg off");
        Assert.Equal("", Text("Prop/Danjia"));
        kit.Run("click bdx/Prop/btnFlower");
        Assert.True(Sent("4_30 0"));
        // The flower costs 500, taking 60000 down to 59500 both on screen and on the server.
        Assert.Equal("59500", Text("UIUserInfo/My/coin"));
        Assert.Equal(59500, kit.Server.User.Coin0);
        Assert.Equal("flower", All<UISprite>("Prop/flying")[0].spriteName);
        Assert.Contains("向庄家送了", All<UILabel>("PlayerLiaoT")[0].text);
        NoErrors();
    }

    [Fact]
    public void T11_EmotesAndBankerBubbles()
    {
        Enter();
        Banker(kit.Server.User.Uid, kit.Server.User.Nick); // the banker's emote panel
        kit.Run("click bdx/UIplayBQ/Mban/BQ_2");
        Assert.True(On("UIplayBQ/ShowBq"));
        Assert.StartsWith("BQ_2_", Sprite("UIplayBQ/ShowBq"));
        Banker(Bot, "Lucky Wang");
        // A 5_3 chat: four ints and the bot's uid, then a 128-byte text whose color tags and
        // zero-padded name the bubble must strip, leaving only the message after it.
        kit.Feed(5, 3, m =>
        {
            W(3, 3, 1, 0, Bot)(m);
            m.WriteDate("[ffff00]Lucky Wang" + new string('\0', 22) + "[-]" + "大家好", 128);
        });
        Assert.True(On("ChatBoxex/ChatBox1"));
        Assert.Equal("大家好", Text("ChatBoxex/ChatBox1/Label"));
        // After 10.5 s of game time the bubble has closed on its own.
        kit.Step(10.5f);
        Assert.False(On("ChatBoxex/ChatBox1"));
        NoErrors();
    }

    [Fact]
    public void T12_BotsThrowPropsAndABotBankerShowsEveryEmote()
    {
        // Entered without Quiet so the bots' flag is checked at its start-up value before being
        // silenced.
        Enter(false);
        Assert.True(bdx_JiQrenfahua.Self.QiDong);
        Quiet();
        // Calls Readdaoj directly so a bot throws a prop at once.
        F("JiQrenfahua").SendMessage("Readdaoj");
        Assert.True(F("Prop/flying").transform.GetChildCount() > 0);
        // slip 8: every emote a bot banker picks is one that plays
        for (int i = 0; i < 12; i++)
        {
            // Twelve picks with 2.5 s of game time between them; each must show a sprite from BQ_1
            // to BQ_4.
            F("JiQrenfahua").SendMessage("ReadBQing");
            Assert.True(On("UIplayBQ/ShowBq"), "emote " + i);
            Assert.Matches("^BQ_[1-4]_", Sprite("UIplayBQ/ShowBq"));
            kit.Step(2.5f);
        }
        NoErrors();
    }

    [Fact]
    public void T13_FirstLoginPagesThenTheScriptedRound()
    {
        // Runs before any table is entered; zero wins and losses make the login the server resends
        // count as a first one, which opens the teaching pages.
        Quiet();
        kit.Server.Run(() =>
        {
            kit.Server.User.Wins = kit.Server.User.Losses = 0;
            kit.Server.SendLogin(kit.Server.Sessions[0]);
        });
        kit.Sync();
        Assert.True(On("NowTeach/panel") && On("NowTeach/btnNext"));
        Assert.False(UIHall.static_hallUICamera.enabled);
        kit.Run("click bdx/NowTeach/btnNext\nwait 0.5");
        // One Next, after a 0.5 s wait, leaves the panel at x = -610.
        Assert.Equal(-610f, F("NowTeach/panel").transform.localPosition.x);
        kit.Run("click bdx/NowTeach/btnStart");
        Assert.False(On("NowTeach/panel"));
        kit.Step(7);
        Assert.Equal("1dao", Text("UIUserInfo/ZJ/lbName"));
        Assert.True(On("TeachAni/tech1"));
        kit.Run("mouse bdx/UIbuttHelper/cmbutt0 down");
        Assert.True(On("TeachAni/tech2"));
        kit.Run("mouse bdx/CMhelper/pots/pot1 down\nmouse bdx/CMhelper/pots/pot1 up");
        Assert.Equal(bdx_GameRun.Self.CM.val.ToString(), Text("ShowXiazu/pot0/playcoin"));
        // Forty seconds of game time play the scripted round through to its settlement.
        kit.Step(40);
        kit.Sync();
        Assert.Contains("sound sound/tongpei", EngineLoop.Log);
        Assert.True(On("TeachAni/tech4"));
        // the scripted round's requests (4_3, 3_5, 4_4) come from the hall: the server neither counts nor answers them
        Assert.Equal(0, kit.Server.User.Played);
        Assert.Equal("1dao", Text("UIUserInfo/ZJ/lbName"));
        NoErrors();
    }

    [Fact]
    public void T14_PlayerAndBankerPanels()
    {
        Enter();
        Assert.Equal("Player", Text("UIUserInfo/My/name"));
        Assert.Equal("60000", Text("UIUserInfo/My/coin"));
        Assert.Equal("head_2_1", Sprite("UIUserInfo/My/headimg"));
        kit.Run("click bdx/UIUserInfo/My");
        Assert.True(On("UIUserInfo/mydetail"));
        Assert.Equal("ID:10001", Text("UIUserInfo/mydetail/lbid"));
        Banker(Bot, "Lucky Wang");
        Assert.Equal(new[] { "ico0", "ico0", "ico0", "ico6", "ico6" },
            Enumerable.Range(0, 5).Select(i => Sprite("UIUserInfo/ZJ/lvico" + i)));
        NoErrors();
    }

    [Fact]
    public void T15_LeavingResetsTheTable()
    {
        // issue 16: a table entered before its first banker offers its own leave button
        Enter(true, false);
        kit.Run("click bdx/UIdeskbutt/btnLeaveDesk");
        kit.Sync();
        Assert.True(Sent("3_1 2") && Sent("2_11 2") && kit.Find("hall/roomList").activeInHierarchy);
        Assert.False(Desk.IsInDesk());
        Enter();
        // playcm at 60000 rebuilds the chip row so a chip is chosen before betting opens.
        bdx_UIbuttHelper.Self.playcm(60000, 1);
        kit.Server.Run(() =>
        {
            kit.Server.TableState = bdx_GameState.SEND_TARGET_CARD;
            kit.Server.PotTotal[0] = 1000;
        });
        // G_xiazu opens betting for 10 s directly; leaving then must clear the drawn chips, the
        // bet flag, the chosen chip and the bots' flag.
        bdx_GameRun.Self.G_xiazu(10);
        kit.Run("click bdx/BtnLeaveRoom");
        // 1.5 s of game time lets the leave play out before the checks.
        kit.Step(1.5f);
        kit.Sync();
        Assert.Equal(0, F("CMhelper/chips1").transform.GetChildCount());
        Assert.False(bdx_GameRun.Self.xiazu);
        // Two 2_11 2 requests, one from each leave in this test.
        Assert.Equal(2, Count("2_11 2"));
        Assert.False(Desk.IsInDesk());
        Assert.False(On("CMhelper/pots") || On("UIbuttHelper") || On("Zjliebiao/Showtran") || On("Prop/btnFlower"));
        Assert.False(bdx_JiQrenfahua.Self.QiDong);
        Assert.Null(bdx_GameRun.Self.CM);
        NoErrors();
    }

    [Fact]
    public void T16_ReadyBarSendsReadyAndLeave()
    {
        Enter();
        // send calls ShowGameOper on the bar with 2, which shows Ready, Leave and the countdown.
        kit.Run("send bdx/UIMainOper ShowGameOper 2");
        Assert.True(On("UIMainOper/btnReady") && On("UIMainOper/btnLeave") && On("Daojishi"));
        kit.Run("click bdx/UIMainOper/btnReady");
        Assert.True(Sent("4_1 20"));
        Assert.False(On("UIMainOper/btnReady"));
        kit.Run("send bdx/UIMainOper ShowGameOper 2\nclick bdx/UIMainOper/btnLeave");
        Assert.True(Sent("3_1 2") && kit.Server.TableSession != null); // stood up and sat down again
        kit.Run("send bdx/UIMainOper ShowGameOper 1");
        // Set directly so the Begin button acts; its 3_1 1 must then move the player to Prepare on
        // the server.
        Desk.Players[0].State = GameState.GameState_Desk;
        kit.Run("click bdx/UIMainOper/btnBegin");
        Assert.True(Sent("3_1 1"));
        Assert.Equal(GameState.GameState_Prepare, kit.Server.User.State);
        NoErrors();
    }

    [Fact]
    public void T17_SoundsPlayAndMusicTurnsOff()
    {
        Enter();
        Assert.Equal("sound/back1", F("SoundHelper/backSound").GetComponent<AudioSource>().LastClip);
        // 1_3 sound settings: an int kind, a byte switch and an int. Kind 1 with switch 0 turns
        // effects off, so Showkaisi logs nothing; kind 1 with switch 1 turns them back on, and
        // kind 2 with switch 0 stops the music.
        kit.Feed(1, 3, m => { m.WriteDate(1); m.WriteDate((byte)0); m.WriteDate(0); });
        int before = EngineLoop.Log.Count;
        bdx_ShowXiazu.Self.Showkaisi();
        Assert.Equal(before, EngineLoop.Log.Count);
        kit.Feed(1, 3, m => { m.WriteDate(1); m.WriteDate((byte)1); m.WriteDate(0); });
        kit.Feed(1, 3, m => { m.WriteDate(2); m.WriteDate((byte)0); m.WriteDate(0); });
        Assert.False(bdx_SoundHelper.Self.BackSoundEnable);
        Assert.Null(F("SoundHelper/backSound").GetComponent<AudioSource>().LastClip);
        bdx_ShowXiazu.Self.Showkaisi();
        Assert.Equal("sound sound/kaisi", EngineLoop.Log.Last());
        Assert.Equal("sound/kaisi", F("SoundHelper/playerSound").GetComponent<AudioSource>().LastClip);
        NoErrors();
    }

    [Fact]
    public void PotLabelsSetTheBankersAndAddToThePots()
    {
        Enter();
        Banker(kit.Server.User.Uid, kit.Server.User.Nick);
        bdx_ShowXiazu x = bdx_ShowXiazu.Self;
        // The player is banker here; pot 0 keeps the last left amount (700 then 500 shows 500) and
        // shows its total as "/1000".
        x.Allcoin(0, 1000);
        x.Leftcoin(0, 700);
        x.Leftcoin(0, 500);
        Assert.Equal("/1000", Text("ShowXiazu/pot0/allcoin"));
        Assert.Equal("500", Text("ShowXiazu/pot0/playcoin"));
        // Pot 1 shows a bare total while nothing is staked there; after its Leftcoin calls add up
        // (100 + 50 = 150), a new total shows as "/400".
        x.Allcoin(1, 300);
        Assert.Equal("300", Text("ShowXiazu/pot1/allcoin"));
        x.Leftcoin(1, 100);
        x.Leftcoin(1, 50);
        x.Allcoin(1, 400);
        Assert.Equal("/400", Text("ShowXiazu/pot1/allcoin"));
        Assert.Equal("150", Text("ShowXiazu/pot1/playcoin"));
    }

    [Fact]
    public void ChipsSplitGreedilyAndOnlyTheNewPartIsDrawn()
    {
        Enter();
        bdx_CMhelper h = bdx_CMhelper.Self;
        // The second call, with 100 already drawn, adds exactly two face-5 chips to the four from
        // 370, and an amount of 9 on pot 2 draws no chip at all.
        h.showcm(1, 370, 0, false);
        Assert.Equal(new[] { "2", "3", "4", "5" }, Chips(1));
        h.showcm(1, 870, 100, false);
        Assert.Equal(new[] { "2", "3", "4", "5", "5", "5" }, Chips(1));
        h.showcm(2, 9, 0, false);
        Assert.Empty(Chips(2));
    }

    string[] Chips(int pot)
    {
        // Sorted face names of every chip sprite under the pot's holder, inactive ones included,
        // so tests compare chip sets whatever order they were drawn in.
        return All<UISprite>("CMhelper/chips" + pot).Select(s => s.spriteName).OrderBy(s => s).ToArray();
    }
}
