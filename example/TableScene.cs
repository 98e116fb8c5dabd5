using System;
using UnityEngine;
using K = SceneKit;

// The "bdx" scene (the betting table) as the Unity scene holds it: every object the bdx_ scripts find
// by name or get through inspector fields, with the prefabs they instantiate. Prefabs live under an
// inactive root, as assets do: they never start, their copies do. A component whose Start looks at its
// children is added after them, so the children are there when it starts. Buttons call their scripts'
// methods by name, as the scene's UIButtonMessage hooks do (SceneKit.Button/Wire).
public static partial class Scenes
{
    static Transform tablePrefabs;

    public static GameObject BuildTable()
    {
        GameObject root = SceneKit.Node(null, "bdx");
        Transform r = root.transform;
        tablePrefabs = SceneKit.Node(null, "bdx_prefabs").transform;
        tablePrefabs.gameObject.SetActive(false);

        // bdx_MJAniRes starts before bdx_Xiazupai, which copies its reveal clip onto every tile.
        Transform aniRes = N(r, "MJAniRes");
        Anim(aniRes.gameObject, "mjFanpaiAni");
        C<bdx_MJAniRes>(aniRes);
        TableCamera(r);
        SoundHelper(r);
        TableDesk(r);
        SceneKit.Node(r, "GameMsg", typeof(bdx_GameMsg));
        SceneKit.Node(r, "JiQrenfahua", typeof(bdx_JiQrenfahua));
        TablePots(r);
        TableLabels(r);
        TableCountdown(r);
        TableChipButtons(r);
        TableUserInfo(r);
        TableQueue(r);
        TableProps(r);
        TableEmotes(r);
        TableResults(r);
        TableButtons(r);
        TableTeach(r);
        return root;
    }

    static Transform N(Transform parent, string name, params Type[] types)
    {
        return SceneKit.Node(parent, name, types).transform;
    }

    static T C<T>(Transform t) where T : Component
    {
        return (T)SceneKit.Add(t.gameObject, typeof(T));
    }

    static Transform[] Ns(Transform parent, params string[] names)
    {
        Transform[] all = new Transform[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            all[i] = N(parent, names[i]);
        }
        return all;
    }

    static Animation Anim(GameObject go, params string[] clips)
    {
        Animation a = go.GetComponent<Animation>() ?? (Animation)SceneKit.Add(go, typeof(Animation));
        foreach (string c in clips)
        {
            AnimationClip clip = new AnimationClip();
            clip.name = c;
            a.AddClip(clip, c);
        }
        return a;
    }

    // A prefab: an asset object that only its instantiated copies bring to life.
    static Transform Prefab(string name, params Type[] types)
    {
        return N(tablePrefabs, name, types);
    }

    static Renderer Render(Transform parent, string name)
    {
        Renderer rd = SceneKit.Node<Renderer>(parent, name);
        rd.material = NewMaterial();
        return rd;
    }

    static void TableCamera(Transform r)
    {
        Transform cam = N(r, "Camera", typeof(Camera));
        Anim(cam.gameObject, bdx_CameraAni.aniF2N, bdx_CameraAni.aniN2F);
        C<bdx_CameraAni>(cam);
    }

    // Both tables' sound helper: one AudioSource a channel, named after bdx_SoundType; channel 5 also
    // plays the voice lines.
    static void SoundHelper(Transform r)
    {
        Transform s = N(r, "SoundHelper");
        string[] channels = Enum.GetNames(typeof(bdx_SoundType));
        AudioSource[] targets = new AudioSource[channels.Length];
        for (int i = 0; i < channels.Length; i++)
        {
            targets[i] = SceneKit.Node<AudioSource>(s, channels[i]);
        }
        C<bdx_SoundHelper>(s).targets = targets;
    }

    // One tile: bdx_Majiang with its face renderer, glow, collider and the Animation its clips go on.
    static GameObject TilePrefab()
    {
        Transform pai = Prefab("pai", typeof(Animation), typeof(BoxCollider));
        bdx_Majiang mj = C<bdx_Majiang>(pai);
        mj.PaiRender = Render(pai, "face");
        mj.Shaoguang = SceneKit.Node(pai, "Shaoguang");
        mj.colliderEnable = pai.GetComponent<BoxCollider>();
        return pai.gameObject;
    }

    // bdx_GameRun with the wall (bdx_DeskPai, a wall per banker side) and the four hands (bdx_Xiazupai).
    static void TableDesk(Transform r)
    {
        Transform desk = N(r, "GameRun");
        Transform walls = N(desk, "walls");
        Transform hands = N(desk, "hands");
        GameObject pai = TilePrefab();
        bdx_DeskPai wall = C<bdx_DeskPai>(desk);
        wall.KeyPoint = Ns(walls, "wall0", "wall1");
        wall.KeyPoint[1].localPosition = new Vector3(0f, 0f, 4f);
        wall.PrefPai = pai;
        bdx_Xiazupai xz = C<bdx_Xiazupai>(desk);
        xz.KeyPoint = Ns(hands, "hand0", "hand1", "hand2", "hand3");
        for (int i = 0; i < 4; i++)
        {
            xz.KeyPoint[i].localPosition = new Vector3(3f * i - 4.5f, 0f, 2f);
        }
        xz.PrefPai = pai;
        C<bdx_GameRun>(desk).deskMian = NewMaterial();
        Transform dice = N(desk, "Saizi");
        Ns(dice, "touzi1", "touzi2");
        C<bdx_Saizi>(dice);
    }

    // The three betting pots (bdx_Pot under caici[0]), the chip stacks and where chips fly from and to.
    static void TablePots(Transform r)
    {
        Transform cm = N(r, "CMhelper");
        Transform pots = N(cm, "pots");
        for (int i = 0; i < 3; i++)
        {
            Transform pot = N(pots, "pot" + i, typeof(BoxCollider));
            pot.localPosition = new Vector3(3f * i - 3f, 0f, 0f);
            C<bdx_Pot>(pot).PaiRender = Render(pot, "area");
        }
        Transform chip = Prefab("chip", typeof(UISlicedSprite));
        bdx_Couma couma = C<bdx_Couma>(chip);
        couma.imt = chip.gameObject;
        couma.PaiRender = chip.GetComponent<UISlicedSprite>();
        bdx_CMhelper h = C<bdx_CMhelper>(cm);
        h.caici = new Transform[] { pots, N(cm, "chips1"), N(cm, "chips2"), N(cm, "chips3") };
        h.PrefPai = chip.gameObject;
        h.playcmpos = Ns(cm, "from1", "from2", "from3");
        h.mypos = N(cm, "mypos");
        h.mypos.localPosition = new Vector3(0f, -5f, 0f);
        h.zhuangjiapos = N(cm, "zhuangjiapos");
        h.zhuangjiapos.localPosition = new Vector3(0f, 5f, 0f);
    }

    // Pot labels pot0..pot3 (banker, then the pots): total, own stake, point text with its "baozi" face.
    static void TableLabels(Transform r)
    {
        Transform s = N(r, "ShowXiazu");
        for (int i = 0; i < 4; i++)
        {
            Transform pot = N(s, "pot" + i);
            SceneKit.Label(pot, "allcoin");
            SceneKit.Label(pot, "playcoin");
            Transform dian = N(pot, "Diannum");
            Anim(dian.gameObject, "baozi");
            SceneKit.Sprite(dian, "Plane", "baozi");
            SceneKit.Label(dian, "Label");
        }
        Transform kaisi = N(s, "kaisi");
        SceneKit.Sprite(kaisi, "sign", "kaisi");
        C<bdx_ShowXiazu>(s).kaisi = kaisi;
    }

    static void TableCountdown(Transform r)
    {
        Transform d = N(r, "Daojishi");
        bdx_UIDaojishi t = C<bdx_UIDaojishi>(d);
        t.cover = SceneKit.Node<UISlicedSprite>(d, "cover");
        t.cover.transform.localScale = new Vector3(600f, 10f, 1f);
        t.tiao = SceneKit.Node<UISlicedSprite>(d, "tiao");
        t.zi = SceneKit.Label(d, "zi");
    }

    // Three chip buttons cmbutt0..2 (face, selection effect "lizi", collider), hints and the leave button.
    static void TableChipButtons(Transform r)
    {
        Transform b = N(r, "UIbuttHelper");
        for (int i = 0; i < 3; i++)
        {
            Transform butt = N(b, "cmbutt" + i, typeof(BoxCollider));
            bdx_UIcmbutt cmb = C<bdx_UIcmbutt>(butt);
            cmb.face = SceneKit.Node<UISlicedSprite>(butt, "face");
            cmb.lizi = N(butt, "lizi");
            cmb.coder = butt.GetComponent<BoxCollider>();
        }
        Transform tishi0 = N(b, "Tishi_0");
        SceneKit.Label(tishi0, "Label", "选择筹码后点击下注区下注");
        UILabel tishi1 = SceneKit.Label(b, "Tishi_1");
        UILabel tishi2 = SceneKit.Label(b, "Tishi_2", "金币不足，不能下注");
        tishi1.bColor = tishi2.bColor = new Color(1f, 1f, 1f, 0f);
        bdx_UIbuttHelper h = C<bdx_UIbuttHelper>(b);
        h.Tishi_0 = tishi0;
        h.Tishi_1 = tishi1;
        h.Tishi_2 = tishi2;
        K.Wire(b.FindChild("cmbutt2").gameObject, h, "ui_cm3click");
        K.Button(b, "btnRecharge", h, "Congzhi");
        h.BtnLeaveRoom = K.Button(r, "BtnLeaveRoom", r.FindChild("GameRun").GetComponent<bdx_GameRun>(), "LeaveRoom");
    }

    // The player's panel "My", the banker's panel "ZJ", the detail popup and the banker's own buttons.
    static void TableUserInfo(Transform r)
    {
        Transform u = N(r, "UIUserInfo");
        Transform zj = N(u, "ZJ");
        PlayerWidgets(zj, "lbName", "lbCoin", "lvimg");
        SceneKit.Sprite(zj, "back");
        Transform my = N(u, "My", typeof(BoxCollider));
        SceneKit.Label(my, "name");
        SceneKit.Label(my, "coin");
        SceneKit.Sprite(my, "headimg");
        SceneKit.Sprite(my, "lvImg");
        SceneKit.Sprite(my, "back");
        SceneKit.Sprite(my, "light").gameObject.AddComponent<TweenColor>();
        Transform detail = N(u, "mydetail");
        SceneKit.Label(detail, "lbid");
        SceneKit.Label(detail, "lbQuan");
        PlayerWidgets(detail, "lbName", "lbCoin", "lvimg");
        bdx_UIUserInfo info = C<bdx_UIUserInfo>(u);
        K.Wire(my.gameObject, info, "user_click");
        info.tesubiaozi = new Transform[]
        {
            K.Button(u, "btnStayBanker", info, "jixudanzjclick").transform, K.Button(u, "btnStepDown", info, "xiazhuanclick").transform, N(u, "lastRound")
        };
    }

    static void PlayerWidgets(Transform t, string name, string coin, string lv)
    {
        SceneKit.Label(t, name);
        SceneKit.Label(t, coin);
        SceneKit.Sprite(t, "headimg");
        SceneKit.Sprite(t, lv);
        for (int i = 0; i < 5; i++)
        {
            SceneKit.Sprite(t, "lvico" + i);
        }
    }

    // The banker queue panel: rows (biaohao, name, coin) under a grid, apply/cancel, notice, cupboard.
    static void TableQueue(Transform r)
    {
        Transform q = N(r, "Zjliebiao");
        Transform panel = N(q, "Showtran");
        Transform row = Prefab("queueRow");
        SceneKit.Label(row, "biaohao");
        SceneKit.Label(row, "name");
        SceneKit.Label(row, "coin");
        UIGrid grid = SceneKit.Node<UIGrid>(panel, "grid");
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.cellHeight = 20f;
        TweenTransform tw = panel.gameObject.AddComponent<TweenTransform>();
        tw.from = N(q, "closed");
        tw.to = N(q, "open");
        tw.to.localPosition = new Vector3(-200f, 0f, 0f);
        tw.duration = 0.3f;
        bdx_Zjliebiao z = C<bdx_Zjliebiao>(q);
        z.ZhuangjiaMianb = tw;
        z.Showtran = panel;
        z.grid = grid;
        z.TIshi = SceneKit.Label(panel, "TIshi", "金币不足，不能申请上庄");
        z.guiziMianb = N(panel, "guizi");
        z.button = new Transform[] { K.Button(panel, "btnApply", z, "ShenZj").transform, K.Button(panel, "btnCancel", z, "showquxiao").transform };
        K.Button(panel, "btnPanel", z, "Mianb_click");
        K.Button(panel, "btnGuizi", z, "Gui_click");
        z.PrefPai = row.gameObject;
    }

    // Flower, egg and tomato buttons, the price text, the flying prop and where it lands.
    static void TableProps(Transform r)
    {
        Transform p = N(r, "Prop");
        Transform eggprof = Prefab("flyingProp", typeof(UISlicedSprite));
        bdx_Prop prop = C<bdx_Prop>(p);
        prop.propefit = new GameObject[] { Prefab("flowerEffect").gameObject, Prefab("eggEffect").gameObject, Prefab("tomatoEffect").gameObject };
        prop.eggprof = eggprof.gameObject;
        prop.Danjia = SceneKit.Label(p, "Danjia");
        prop.Tishianim = N(p, "Tishianim");
        prop.tmpprop = N(p, "flying");
        prop.proppos = Ns(p, "fromPlayer", "toBanker", "fromBanker", "toPlayer");
        prop.buttporp = new Transform[]
        {
            K.Button(p, "btnFlower", prop, "flowerclick", "flowermouseIn", "Hidedanjia").transform,
            K.Button(p, "btnEgg", prop, "eggclick", "eggmouseIn", "Hidedanjia").transform,
            K.Button(p, "btnTomato", prop, "tomnclick", "tomncmouseIn", "Hidedanjia").transform
        };
        Transform notice = Prefab("propNotice");
        SceneKit.Label(notice, "label");
        C<bdx_PlayerLiaoT>(N(r, "PlayerLiaoT")).playliaot = notice.gameObject;
    }

    // The banker's emote panel "Mban" and the emote shown "ShowBq"; chat bubbles for the banker's lines.
    static void TableEmotes(Transform r)
    {
        Transform bq = N(r, "UIplayBQ");
        Transform mban = N(bq, "Mban");
        N(bq, "ShowBq", typeof(UISlicedSprite));
        bdx_UIplayBQ play = C<bdx_UIplayBQ>(bq);
        for (int i = 1; i <= 4; i++)
        {
            SceneKit.Sprite(K.Button(mban, "BQ_" + i, play, "playBQ_" + i + "click").transform, "icon", "BQ_" + i + "_0");
        }
        // bdx_ChatBoxex reads its bubbles in Awake, which runs when the object comes alive.
        Transform chat = N(r, "ChatBoxex");
        chat.gameObject.SetActive(false);
        UIGameTip[] boxes = new UIGameTip[2];
        for (int i = 0; i < 2; i++)
        {
            Transform box = N(chat, "ChatBox" + i);
            boxes[i] = C<UIGameTip>(box);
            boxes[i].lbTip = SceneKit.Label(box, "Label");
        }
        C<bdx_ChatBoxex>(chat).ChatBox = boxes;
        chat.gameObject.SetActive(true);
    }

    // Settlement: "+N"/"-N" labels play0/play1, effects, lightning and the round-history panel.
    static void TableResults(Transform r)
    {
        Transform s = N(r, "UISuanfen");
        for (int i = 0; i < 2; i++)
        {
            SceneKit.Label(N(N(s, "play" + i), "labelanim"), "Label");
        }
        Transform zhanji = N(s, "Zhanji");
        Transform row = Prefab("historyRow");
        foreach (string n in new string[] { "tian", "di", "ren" })
        {
            SceneKit.Node<UISlicedSprite>(row, n);
        }
        bdx_UISuanfen f = C<bdx_UISuanfen>(s);
        K.Button(zhanji, "btnZhanji", f, "Zj_click");
        f.zhuanjiTmp = row.gameObject;
        f.grid = SceneKit.Node<UIGrid>(zhanji, "grid");
        f.grid.cellWidth = 40f;
        f.bar = SceneKit.Node<UIScrollBar>(zhanji, "bar");
        f.Zjmianban = zhanji.gameObject.AddComponent<TweenTransform>();
        f.Zjmianban.from = N(s, "historyClosed");
        f.Zjmianban.to = N(s, "historyOpen");
        f.effteo = new GameObject[] { Prefab("tongsha").gameObject, Prefab("tongpei").gameObject, Prefab("lightning").gameObject };
        f.dfieopos = Ns(s, "bolt0", "bolt1", "bolt2");
        f.sanguang = N(s, "sanguang");
        Anim(f.sanguang.gameObject, "tongsha_lighting_shanguang");
    }

    // Buttons shown with no banker (bdx_UIdeskbutt) and the begin/ready/leave bar (bdx_UIMainOper).
    static void TableButtons(Transform r)
    {
        Transform d = N(r, "UIdeskbutt");
        bdx_UIdeskbutt desk = C<bdx_UIdeskbutt>(d);
        desk.butt = new Transform[] { K.Button(d, "btnLeaveDesk", desk, "butt_click").transform };
        Transform bar = N(r, "UIMainOper");
        string[] names = { "btnBegin", "btnReady", "btnLeave", "btnUnAuto" };
        foreach (string n in names)
        {
            UIImageButton b = SceneKit.Button(bar, n).AddComponent<UIImageButton>();
            b.target = SceneKit.Sprite(b.transform, "Background", n);
            b.normalSprite = n;
        }
        bdx_UIMainOper oper = C<bdx_UIMainOper>(bar);
        foreach (string n in names)
        {
            K.Wire(bar.FindChild(n).gameObject, oper, "sm_" + n.Substring(3) + "_Click");
        }
    }

    // The first-login pages (bdx_NowTeach) and the scripted tutorial round with its six steps (bdx_TeachAni).
    // Start closes the pages and begins the round; after it, step 4 leads on to step 5 or skips, step 5
    // opens the room list.
    static void TableTeach(Transform r)
    {
        Transform t = N(r, "NowTeach");
        Transform panel = N(t, "panel");
        string[] pages = { "庄家与三门下注区比牌", "在桌下选择筹码",
            "倒计时结束前点击或按住下注区下注", "每门两张牌：豹子最大，其次二八天杠，再比点数", "胜过庄家的下注区一赔一" };
        Transform[] page = new Transform[pages.Length];
        for (int i = 0; i < pages.Length; i++)
        {
            page[i] = SceneKit.Label(panel, "page" + i, pages[i]).transform;
            page[i].localScale = new Vector3(i == 0 ? 17f : 10f, i == 0 ? 17f : 10f, 1f);
        }
        Transform a = N(r, "TeachAni");
        string[] steps = { "庄家上庄", "请选择筹码", "请在下注区下注", "下注结束",
            "一局结束", "开始真正的游戏吧" };
        Transform[] tech = new Transform[steps.Length];
        for (int i = 0; i < steps.Length; i++)
        {
            tech[i] = SceneKit.Label(a, "tech" + i, steps[i]).transform;
        }
        bdx_TeachAni ani = C<bdx_TeachAni>(a);
        ani.tech = tech;
        K.Button(tech[4], "btnNext", ani, "Show_begame");
        K.Button(tech[4], "btnSkip", ani, "gameteach_skip");
        K.Button(tech[5], "btnBegin", ani, "begin_game");
        bdx_NowTeach nt = C<bdx_NowTeach>(t);
        nt.tran = new Transform[] { N(t, "mask"), panel, K.Button(t, "btnLast", nt, "lastpage_click").transform,
            K.Button(t, "btnNext", nt, "nextpage_click").transform, K.Wire(K.Button(t, "btnStart", nt, "GameLongin_click"), ani, "begin_tech").transform };
        nt.page = page;
        nt.panel = panel;
    }
}
