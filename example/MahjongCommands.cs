using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

// The calls the missing mahjong core would make on the "mj" scene (load it first: `load mj`), from
// typed values. Tiles are bytes (e.g. 1-9, 11-19, 21-29 the suits); OP is a PaiOper name without
// OPER_ (peng, chi_l, mgang, hu, liangdao ...); numbers may be 0x hex.
//   sheet SEAT H0 H1 H2 HU0 HU1 HU2 [gang=a,b,c] [piao=a,b,c] [cap=N] [pao=SEAT] [over=N] [send]
//         score sheet: seat SEAT won with flag words H0 (hand shapes) H1 (modifiers) H2 (kong
//         level); HUi hu points per seat; totals = hu + gang + piao; cap = capping multiplier (64);
//         after it: at a desk 4_100 if `send`, else 3_1 if over=8 (draw again), else the ready bar
//   desk TYPE [OWNER]              the desk: 0 coin room, 1 room-card room of uid OWNER (M3)
//   oper OP:TILE ... [zahu] [pao]  claimable operations (false win, from a discard) -> CheckOper(true)
//   canhu SEAT [T ...]             a seat's waiting tiles (none: hide)
//   liang ANPU DACHU               liangdao choice: comma lists of concealable / discardable tiles
//   bar TYPE                       UIMainOper.ShowGameOper (1 start, 2 ready + countdown, 3 cancel auto)
//   count OPER SECONDS             UIDaojishi.ShowOper (1 claim, 2 discard, 3 ready, 5 piao)
//   piao MAX | tip TYPE SECONDS    UIFrmPiao.Show / UIFrmTips.ShowTip
//   tag SEAT [NICK COIN | off]     UIUserInfo.ShowUserInfo (seat 1, 2 get that player) / HideUser
//   laizi show|bei N|flash|hide    UILaizi;   jiabei N: JiabeiAni.SetBeilv + Play
//   kong OP SEAT FROM HOLD         showUserFen.ShowOper (OP mgang, bgang, agang)
//   rate BASE POWER                the desk's base stake and the wealth multiplier (sheet, kong)
//   hand [T ...] [turn]            set the hand (turn: may discard); prints it: ^ raised, # grey,
//                                  * marked, ~ hovered, x no input; then the chosen tile
//   touch I [J ...]                a finger down on hand tile I, sliding over J ..., then lifted
//   screen W H                     screen size, then UIPad.ReSize; prints the panels' scales
//   clip NAME [I]                  MJAniRes clip NAME played on hand tile I (0)
//   shadow                         one render of the shadow cameras
//   sent                           the messages sent since the last `sent` (cmd_scmd and body bytes)
public partial class Host
{
    readonly List<string> mjSent = new List<string>();

    partial void AddAreaCommands()
    {
        MessageManage.OnSend += m =>
        {
            byte[] b = m.ToBytes();
            StringBuilder sb = new StringBuilder(m.MessageCmd + "_" + m.MessageSCmd);
            for (int i = 4; i < b.Length; i++)
            {
                sb.Append(' ').Append(b[i]);
            }
            mjSent.Add(sb.ToString());
        };
        Extra["sent"] = a =>
        {
            string s = string.Join("\n", mjSent);
            mjSent.Clear();
            return s;
        };
        Extra["sheet"] = MjSheet;
        Extra["oper"] = a =>
        {
            MJHelper.CurrOper.Clear();
            MJHelper.flgIsZahu = Array.IndexOf(a, "zahu") > 0;
            MJHelper.dianpao = Array.IndexOf(a, "pao") > 0;
            for (int i = 1; i < a.Length; i++)
            {
                string[] p = a[i].Split(':');
                if (p.Length == 2)
                {
                    MJHelper.CurrOper.Add(new OPERRet(MjOp(p[0]), (byte)MjNum(p[1])));
                }
            }
            UIOperHelper.Self.CheckOper(true);
            Frames(0.1f);
            List<string> on = new List<string>();
            foreach (Transform b in UIOperHelper.Self.OperBtns)
            {
                if (b.gameObject.activeSelf)
                {
                    on.Add(b.name);
                }
            }
            return "buttons: " + string.Join(" ", on);
        };
        Extra["canhu"] = a =>
        {
            List<byte> tiles = new List<byte>();
            for (int i = 2; i < a.Length; i++)
            {
                tiles.Add((byte)MjNum(a[i]));
            }
            UIOperHelper.Self.ShowcanhuBtn(tiles.Count > 0, (byte)MjNum(a[1]), tiles);
            return "";
        };
        Extra["liang"] = a =>
        {
            GameRun run = GameRun.Self;
            run.canAnpu.Clear();
            run.Ancandachu.Clear();
            foreach (string s in a[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                run.canAnpu.Add((byte)MjNum(s));
            }
            foreach (string s in a[2].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                run.Ancandachu.Add(MjNum(s));
            }
            run.canliangdao = true;
            return "";
        };
        Extra["desk"] = a =>
        {
            Desk.DeskType = (byte)MjNum(a[1]);
            Desk.Owner = a.Length > 2 ? MjNum(a[2]) : 0;
            return "desk type " + Desk.DeskType + ", owner " + Desk.Owner + (Room.currRoomInfo == null ? ", no room" : ", room " + Room.currRoomInfo.roomIndex);
        };
        Extra["bar"] = a =>
        {
            UIMainOper.Self.ShowGameOper((byte)MjNum(a[1]));
            return "bar: " + MjActive(UIMainOper.Self.transform);
        };
        Extra["count"] = a =>
        {
            UIDaojishi.Self.ShowOper((byte)MjNum(a[1]), float.Parse(a[2], CultureInfo.InvariantCulture));
            return "";
        };
        Extra["piao"] = a =>
        {
            UIFrmPiao.Self.Show((byte)MjNum(a[1]));
            return "";
        };
        Extra["tip"] = a =>
        {
            UIFrmTips.Self.ShowTip(MjNum(a[1]), float.Parse(a[2], CultureInfo.InvariantCulture));
            return "";
        };
        Extra["tag"] = a =>
        {
            byte seat = (byte)MjNum(a[1]);
            if (a.Length > 2 && a[2] == "off")
            {
                UIUserInfo.Self.HideUser(seat);
                return "user" + seat + (UIUserInfo.Self.transform.FindChild("user" + seat + "/name").GetComponent<UILabel>().enabled ? " shown" : " hidden");
            }
            if (a.Length > 3 && seat > 0)
            {
                Player p = Desk.Players[seat];
                p.Nick = a[2];
                p.m_Uid = 1000 + seat;
                p.m_Coin0 = long.Parse(a[3], CultureInfo.InvariantCulture);
                p.m_Coin6 = p.m_Coin0;
            }
            UIUserInfo.Self.ShowUserInfo(seat);
            return "";
        };
        Extra["laizi"] = a =>
        {
            UILaizi l = UILaizi.Self;
            switch (a[1])
            {
                case "show": l.ShowLaizi(); break;
                case "bei": l.SetBeilv(MjNum(a[2])); break;
                case "flash": l.ShowBeilv(); break;
                default: l.Hide(); break;
            }
            return "";
        };
        Extra["jiabei"] = a =>
        {
            JiabeiAni.Self.SetBeilv(MjNum(a[1]));
            JiabeiAni.Self.Play();
            return "";
        };
        Extra["kong"] = a =>
        {
            showUserFen.Self.ShowOper(MjOp(a[1]), (byte)MjNum(a[2]), (byte)MjNum(a[3]), (byte)MjNum(a[4]));
            return "";
        };
        Extra["rate"] = a =>
        {
            Desk.BaseRate = MjNum(a[1]);
            GameRun.Self.CaifuPower = MjNum(a[2]);
            return "";
        };
        Extra["hand"] = MjHand;
        Extra["touch"] = a =>
        {
            List<Majiang> tiles = GameRun.Self.playerHandsPai.MyPaiArr;
            for (int i = 1; i < a.Length; i++)
            {
                Vector3 p = tiles[MjNum(a[i])].transform.position;
                Touch t = new Touch();
                t.position = new Vector2(p.x, p.y);
                Input.SetTouches(t);
                Frames(EngineLoop.FrameTime);
            }
            Input.SetTouches();
            Frames(EngineLoop.FrameTime);
            return MjHand(new string[] { "hand" });
        };
        Extra["screen"] = a =>
        {
            Screen.width = MjNum(a[1]);
            Screen.height = MjNum(a[2]);
            UIPad.ReSize();
            Camera c = GameRun.Self.playerHandsPai.GetComponent<HandPaiClick>().handsCamera;
            return UIPad.GetScreenType(Screen.width, Screen.height) + ": score sheet x" + EngineLoop.Find("mj/UI/Center").transform.localScale.x
                + ", buttons x" + UIOperHelper.Self.transform.localScale.x + ", bar x" + UIMainOper.Self.transform.localScale.x
                + ", tags x" + UIUserInfo.Self.transform.localScale.x + ", hands camera y " + c.transform.localPosition.y
                + " size " + c.orthographicSize;
        };
        Extra["clip"] = a =>
        {
            Majiang mj = GameRun.Self.playerHandsPai.MyPaiArr[a.Length > 2 ? MjNum(a[2]) : 0];
            if (MJAniRes.Self.GetComponent<Animation>()[a[1]] == null)
            {
                return "no clip " + a[1];
            }
            Animation an = mj.GetComponent<Animation>() ?? mj.gameObject.AddComponent<Animation>();
            if (an[a[1]] == null)
            {
                an.AddClip(MJAniRes.Self.GetAni(a[1]), a[1]);
            }
            an.Play(a[1]);
            return mj.name + " plays " + an.PlayingClip;
        };
        Extra["shadow"] = a =>
        {
            StringBuilder sb = new StringBuilder();
            // the mahjong table's shadow camera and its betting-table twin
            foreach (Camera c in EngineLoop.Find("mj").GetComponentsInChildren<Camera>())
            {
                if (c.GetComponent<cameraYingzi>() == null && c.GetComponent<bdx_cameraYingzi>() == null)
                {
                    continue;
                }
                c.SendMessage("OnPreRender");
                sb.Append(c.name).Append(": render ").Append(c.clearFlags).Append(" shader ")
                    .Append(c.ReplacementShader == null ? "none" : c.ReplacementShader.name);
                c.SendMessage("OnPostRender");
                sb.Append(", after ").Append(c.clearFlags).Append('\n');
            }
            return sb.ToString().TrimEnd('\n');
        };
    }

    static int MjNum(string s)
    {
        return s.StartsWith("0x") ? Convert.ToInt32(s.Substring(2), 16) : int.Parse(s, CultureInfo.InvariantCulture);
    }

    static long MjLong(string s)
    {
        return s.StartsWith("0x") ? Convert.ToInt64(s.Substring(2), 16) : long.Parse(s, CultureInfo.InvariantCulture);
    }

    static PaiOper MjOp(string s)
    {
        return (PaiOper)Enum.Parse(typeof(PaiOper), "OPER_" + s.ToUpperInvariant());
    }

    // The names of the active children.
    static string MjActive(Transform t)
    {
        List<string> on = new List<string>();
        for (int i = 0; i < t.GetChildCount(); i++)
        {
            if (t.GetChild(i).gameObject.activeSelf)
            {
                on.Add(t.GetChild(i).name);
            }
        }
        return string.Join(" ", on);
    }

    static long[] MjTriple(Dictionary<string, string> opt, string key)
    {
        long[] v = new long[3];
        string s;
        if (opt.TryGetValue(key, out s))
        {
            string[] p = s.Split(',');
            for (int i = 0; i < 3 && i < p.Length; i++)
            {
                v[i] = MjLong(p[i]);
            }
        }
        return v;
    }

    // Builds the settlement as the core's decoder would and shows it; prints the decoded hand.
    static string MjSheet(string[] a)
    {
        Dictionary<string, string> opt = new Dictionary<string, string>();
        for (int i = 8; i < a.Length; i++)
        {
            string[] kv = a[i].Split('=');
            opt[kv[0]] = kv.Length > 1 ? kv[1] : "";
        }
        byte seat = (byte)MjNum(a[1]);
        RetSuanfen sf = new RetSuanfen();
        sf.fengdinglevel = opt.ContainsKey("cap") ? MjNum(opt["cap"]) : 64;
        sf.caifubeilv = GameRun.Self.CaifuPower;
        sf.fangjiandijing = Desk.BaseRate;
        sf.gangfen = MjTriple(opt, "gang");
        sf.piaoFen = MjTriple(opt, "piao");
        sf.WinerIndex.Add(seat);
        sf.Sethutype(MjLong(a[2]), MjLong(a[3]), MjLong(a[4]), seat);
        sf.AllAddAniString(seat);
        for (int i = 0; i < 3; i++)
        {
            string nick = Desk.Players[i].shortNick;
            sf.userNames[i] = nick.Length > 0 ? nick : "P" + i;
            sf.hupai[i] = MjLong(a[5 + i]);
            sf.defen[i] = sf.hupai[i] + sf.gangfen[i] + sf.piaoFen[i];
            sf.piaoCount[i] = (byte)(sf.piaoFen[i] != 0 ? 1 : 0);
        }
        MessageLogic.G_SuanFenOverState = opt.ContainsKey("over") ? MjNum(opt["over"]) : 0;
        UISuanfen.Self.needSend4_100 = opt.ContainsKey("send");
        if (opt.ContainsKey("pao"))
        {
            sf.dianpao = (byte)MjNum(opt["pao"]);
        }
        else if (sf.isdianpao)
        {
            // the feeder: the seat that lost most
            for (int i = 0; i < 3; i++)
            {
                if (i != seat && (sf.dianpao == 4 || sf.hupai[i] < sf.hupai[sf.dianpao]))
                {
                    sf.dianpao = (byte)i;
                }
            }
        }
        UISuanfen.Self.ShowSuanfen(sf, sf.ishuangzhuang);
        StringBuilder sb = new StringBuilder("seat " + seat + ":");
        for (int i = 0; i < sf.ani0[seat].Count; i++)
        {
            sb.Append(' ').Append(sf.ani0[seat][i]).Append(' ').Append(sf.ani1[seat][i]);
        }
        sb.Append(" = X").Append(sf.Allfanshu[seat]).Append(sf.isfengding[seat] ? " capped" : "")
            .Append(", zimo ").Append(sf.zimo).Append(", feeder ").Append(sf.dianpao)
            .Append(sf.isliangdao[seat] ? ", liangdao" : "").Append(sf.ishuangzhuang ? ", drawn" : "")
            .Append(", sound ").Append(sf.huSoundId);
        return sb.ToString();
    }

    static string MjHand(string[] a)
    {
        HandsPai hand = GameRun.Self.playerHandsPai;
        if (a.Length > 1)
        {
            bool turn = a[a.Length - 1] == "turn";
            int n = a.Length - (turn ? 2 : 1);
            hand.Init();
            for (int i = 0; i < hand.MyPaiArr.Count; i++)
            {
                hand.MyPaiArr[i].Visible = i < n;
                if (i < n)
                {
                    hand.MyPaiArr[i].PaiVal = (byte)MjNum(a[i + 1]);
                }
            }
            hand.CanChupai = turn;
        }
        StringBuilder sb = new StringBuilder("hand:");
        foreach (Majiang mj in hand.MyPaiArr)
        {
            if (!mj.Visible)
            {
                continue;
            }
            Color32 c = mj.GetComponent<UISprite>().color;
            sb.Append(' ').Append(mj.PaiVal).Append(mj.ISelected ? "^" : "").Append(!mj.EventsEnable ? "x" : "")
                .Append(MjIs(c, PaiArr.col_Tingpai) ? "#" : MjIs(c, HandsPai.col_Oper) ? "*" : MjIs(c, HandsPai.col_Hover) ? "~" : "");
        }
        if (hand.Chosen != null)
        {
            sb.Append("; chosen ").Append(hand.Chosen.PaiVal);
        }
        return sb.ToString();
    }

    static bool MjIs(Color32 a, Color32 b)
    {
        return a.r == b.r && a.g == b.g && a.b == b.b;
    }
}
