/*
 * Builds the "mj" mahjong table scene as a tree of GameObjects. BuildMahjong makes the root, the
 * game-run node, the sound helper, the animation resources, the 14-tile hand with its camera, two
 * shadow cameras and the UI panels, with one Mj helper per panel. Every object comes from
 * SceneKit.Node, so its components are added in the order listed. A panel script either gets its
 * parts through public fields, or through MjSet's reflection when the field is set by name.
 * Buttons send clicks and hovers to named methods on a panel script through SceneKit.Button and
 * Wire.
 */
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Number of tiles laid out in the hand; it fixes the names pai0..pai13 and the x positions
    /// 0..13.
    /// </summary>
    public const int MjHandSize = 14;

    // The "mj" scene: the mahjong table parts (UISuanfen, UIOperHelper, UIMainOper, UIDaojishi,
    // UIUserInfo, UILaizi, JiabeiAni, showUserFen, UIFrmTips, UIFrmPiao), the hand (HandsPai +
    // HandPaiClick, tiles tagged "canclick") with its camera, MJAniRes, the shadow cameras, GameRun,
    // GameMsg and the sound helper. Buttons are wired by name as UIButtonMessage would be.
    public static GameObject BuildMahjong()
    {
        // A null parent makes "mj" a scene root.
        GameObject root = SceneKit.Node(null, "mj");
        Transform r = root.transform;

        GameObject run = SceneKit.Node(r, "GameRun", typeof(GameRun), typeof(GameMsg));
        // Shared with the bdx scene: one AudioSource child per bdx_SoundType name.
        SoundHelper(r);

        GameObject aniRes = SceneKit.Node(r, "MJAniRes", typeof(Animation));
        // Anim finds the Animation that Node has just added and puts the named clips on it, rather
        // than adding a second Animation.
        Anim(aniRes, MJAniRes.mjIdleAni, MJAniRes.mjStandAni, MJAniRes.mjStandAni1, MJAniRes.mjTurnOverAni,
            MJAniRes.mjNextAni, MJAniRes.mjMoveToAni, MJAniRes.mjMoveUpAni, MJAniRes.mjStandBigAni, MJAniRes.mjDaopai,
            MJAniRes.mjPupai);
        // MJAniRes is added only after its clips are in place.
        SceneKit.Add(aniRes, typeof(MJAniRes));

        // The hand: tiles one world unit apart along x, so a touch at (i, 0) is on tile i.
        Camera handsCamera = SceneKit.Node<Camera>(r, "handsCamera");
        handsCamera.enabled = false;
        GameObject hands = SceneKit.Node(r, "hands");
        for (int i = 0; i < MjHandSize; i++)
        {
            // Hand tiles are built with uiEventsEnable false, unlike the picker tiles in MjPicker.
            GameObject t = MjTile(hands.transform, "pai" + i, false);
            t.tag = "canclick";
            t.transform.localPosition = new Vector3(i, 0, 0);
            t.transform.localScale = new Vector3(0.9f, 1.2f, 0.5f);
        }
        // HandsPai is added after all 14 tiles are parented, so they are already its children when
        // it appears.
        SceneKit.Add(hands, typeof(HandsPai));
        run.GetComponent<GameRun>().playerHandsPai = hands.GetComponent<HandsPai>();
        SceneKit.Add(hands, typeof(HandPaiClick));
        hands.GetComponent<HandPaiClick>().handsCamera = handsCamera;

        // the shadow cameras: this table's and its betting-table twin (the same script)
        for (int i = 0; i < 2; i++)
        {
            GameObject cam = SceneKit.Node(r, "cameraYingzi" + i, typeof(Camera));
            // Index 0 gets the mahjong table's script, index 1 the betting table's; both then get
            // the same two fields set by name.
            Component cy = SceneKit.Add(cam, i == 0 ? typeof(cameraYingzi) : typeof(bdx_cameraYingzi));
            // Each script's currC is the Camera on its own node, not one shared camera.
            MjSet(cy, "currC", cam.GetComponent<Camera>());
            MjSet(cy, "shader", MjShader("yingzi"));
        }

        Transform ui = SceneKit.Node(r, "UI").transform;
        MjSuanfen(ui);
        MjOperHelper(ui);
        MjMainOper(ui);
        MjDaojishi(ui);
        MjUserInfo(ui);
        MjLaizi(ui);
        MjFen(ui);
        MjTips(ui);
        return root;
    }

    // Sets a field, public or [SerializeField] private, as the inspector would.
    static void MjSet(object o, string field, object value)
    {
        // If no instance field has this name, GetField returns null and SetValue throws
        // NullReferenceException, so a misspelt name fails while the scene is being built.
        o.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
    }

    static GameObject MjTile(Transform parent, string name, bool ui)
    {
        GameObject t = SceneKit.Node(parent, name, typeof(UISprite), typeof(BoxCollider), typeof(Majiang));
        // true for the rows built by MjPicker, false for the hand.
        t.GetComponent<Majiang>().uiEventsEnable = ui;
        return t;
    }

    static Shader MjShader(string name)
    {
        // A named Shader object; "yingzi" is the only name passed here.
        Shader s = new Shader();
        s.name = name;
        return s;
    }

    static Transform MjPair(Transform parent, string name)
    {
        Transform t = SceneKit.Node(parent, name).transform;
        // Each pair is a plain node with two labels, Label0 and Label1.
        SceneKit.Label(t, "Label0");
        SceneKit.Label(t, "Label1");
        return t;
    }

    static void MjSuanfen(Transform ui)
    {
        Transform center = SceneKit.Node(ui, "Center").transform;
        GameObject sf = SceneKit.Node(center, "UISuanfen", typeof(UIPanel), typeof(TweenScale));
        TweenScale tw = sf.GetComponent<TweenScale>();
        // Only from is set; the tween grows the panel from 1% scale over 0.3 s.
        tw.from = new Vector3(0.01f, 0.01f, 0.01f);
        tw.duration = 0.3f;
        Transform t = sf.transform;
        SceneKit.Label(t, "caifu");
        SceneKit.Label(t, "fangjiandijing");
        Transform[] use = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            Transform u = SceneKit.Node(t, "user" + i).transform;
            SceneKit.Sprite(u, "imgBaohu", "baopai");
            SceneKit.Sprite(u, "fengding", "fengding");
            SceneKit.Label(u, "lbname");
            SceneKit.Label(u, "lbpiaoval");
            SceneKit.Label(u, "lbzimo");
            MjPair(u, "liangdao");
            MjPair(u, "q_hu");
            MjPair(u, "q_piao");
            MjPair(u, "q_gang");
            SceneKit.Label(u, "lbdefen");
            for (int j = 0; j < 5; j++)
            {
                // Each user row gets five hu pairs, UIhu0..UIhu4, and each pair carries a
                // "uiSuanfen" clip.
                Anim(MjPair(u, "UIhu" + j).gameObject, "uiSuanfen");
            }
            // use0..use2 are siblings of the user rows, not their children.
            use[i] = SceneKit.Node(t, "use" + i).transform;
            SceneKit.Label(use[i], "gangfen");
        }
        // UISuanfen is added after its rows exist; btnClose needs the component as its target, so
        // it is built after.
        SceneKit.Add(sf, typeof(UISuanfen));
        UISuanfen s = sf.GetComponent<UISuanfen>();
        s.use = use;
        s.Centertrans = center;
        SceneKit.Button(t, "btnClose", s, "sm_close_click");
    }

    static void MjOperHelper(Transform ui)
    {
        GameObject go = SceneKit.Node(ui, "UIOperHelper");
        Transform t = go.transform;
        SceneKit.Add(go, typeof(UIOperHelper));
        UIOperHelper h = go.GetComponent<UIOperHelper>();
        Transform[] btns = new Transform[9];
        string[] names = { "btnChi", "btnPeng", "btnGang", "btnHu", "btnGuo" };
        string[] hovers = { "sm_chi_MouseIn", "sm_peng_MouseIn", "sm_gang_MouseIn", null, null };
        for (int i = 0; i < 5; i++)
        {
            // Drops "btn" and lower-cases the rest: "btnChi" gives "chi", so the method is
            // sm_chi_click.
            string m = names[i].Substring(3).ToLower();
            // Hu and Guo have a null hoverIn, so Wire attaches no hover handler to them and their
            // "sm_Btn_MouseOut" is never used.
            btns[i] = SceneKit.Button(t, names[i], h, "sm_" + m + "_click", hovers[i], "sm_Btn_MouseOut").transform;
        }
        // OperBtns layout: 0-4 the five action buttons, 5 and 7 nine-tile pickers, 6 btnLiang, 8
        // the liang panel.
        btns[5] = MjPicker(t, "operSelect", 9);
        btns[6] = SceneKit.Button(t, "btnLiang", h, "sm_Liang_click").transform;
        btns[7] = MjPicker(t, "liangSelect", 9);
        btns[8] = SceneKit.Node(t, "liangPanel").transform;
        h.LiangLabel = SceneKit.Label(btns[8], "lbLiang");
        h.quedingBtn = SceneKit.Button(btns[8], "btnQueding", h, "sm_AnpuQueding_click");
        SceneKit.Button(btns[8], "btnQuxiao", h, "sm_AnpuQuxiao_click");
        h.OperBtns = btns;
        // CanhuBtns: 0-2 buttons wired to sm_canhu0..2_click, 3-5 the matching pickers, each with
        // a TweenScale.
        h.CanhuBtns = new Transform[6];
        h.Imgni = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            h.CanhuBtns[i] = SceneKit.Button(t, "btnCanhu" + i, h, "sm_canhu" + i + "_click").transform;
            h.Imgni[i] = SceneKit.Sprite(t, "imgNi" + i, "ni").transform;
            // The three "ni" markers start inactive.
            h.Imgni[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < 3; i++)
        {
            h.CanhuBtns[i + 3] = MjPicker(t, "canhu" + i, 9);
            SceneKit.Add(h.CanhuBtns[i + 3].gameObject, typeof(TweenScale));
        }
        h.zhaHuAni = SceneKit.Label(t, "lbZhahu", "诈胡");
    }

    // A row of UI tiles with its two background frames.
    static Transform MjPicker(Transform parent, string name, int tiles)
    {
        Transform p = SceneKit.Node(parent, name).transform;
        // The two frames are the first children, so tile k sits at child index k + 2.
        SceneKit.Sprite(p, "back1", "kuang1");
        SceneKit.Sprite(p, "back2", "kuang2");
        for (int i = 0; i < tiles; i++)
        {
            MjTile(p, "pai" + i, true);
        }
        return p;
    }

    static void MjMainOper(Transform ui)
    {
        GameObject go = SceneKit.Node(ui, "UIMainOper");
        SceneKit.Add(go, typeof(UIMainOper));
        // Each row pairs a button name with the UIMainOper method its click calls by name.
        string[,] b = { { "btnBegin", "sm_Begin_Click" }, { "btnReady", "sm_Ready_Click" },
            { "btnLeave", "sm_Leave_Click" }, { "btnUnAuto", "sm_UnAuto_Click" } };
        for (int i = 0; i < 4; i++)
        {
            // UIMainOper is added before the loop because every button needs it as its message
            // target.
            GameObject btn = SceneKit.Button(go.transform, b[i, 0], go.GetComponent<UIMainOper>(), b[i, 1]);
            SceneKit.Add(btn, typeof(UIImageButton));
            SceneKit.Label(btn.transform, "Label");
        }
    }

    static void MjDaojishi(Transform ui)
    {
        GameObject go = SceneKit.Node(ui, "UIDaojishi");
        // Add returns a Component; the as-cast yields the UIDaojishi so its fields can be set.
        UIDaojishi d = SceneKit.Add(go, typeof(UIDaojishi)) as UIDaojishi;
        d.cover = SceneKit.Node<UIFilledSprite>(go.transform, "cover");
        d.cover.spriteName = "daojishi";
        d.zi = SceneKit.Label(go.transform, "zi");
        Anim(d.zi.gameObject, "ziAni");
    }

    static void MjUserInfo(Transform ui)
    {
        GameObject go = SceneKit.Node(ui, "UIUserInfo");
        UIUserInfo u = SceneKit.Add(go, typeof(UIUserInfo)) as UIUserInfo;
        for (int i = 0; i < 3; i++)
        {
            // All three seats share one click method but each has its own hover pair, so hovering
            // seat 1 sends sm_mousein_user1 and leaving it sends sm_mouseout_user1.
            GameObject user = SceneKit.Button(go.transform, "user" + i, u, "sm_click_user", "sm_mousein_user" + i, "sm_mouseout_user" + i);
            SceneKit.Label(user.transform, "name");
            SceneKit.Sprite(user.transform, "back", "nameback");
        }
        for (int i = 0; i < 3; i++)
        {
            Transform f = SceneKit.Node(go.transform, "frm" + i).transform;
            foreach (string l in new string[] { "lbid", "lbName", "lbCoin", "lbQuan" })
            {
                SceneKit.Label(f, l);
            }
            SceneKit.Sprite(f, "headimg");
            SceneKit.Sprite(f, "lvimg");
            for (int j = 0; j < 5; j++)
            {
                // Five level icons per frame, created with an empty sprite name.
                SceneKit.Sprite(f, "lvico" + j);
            }
        }
    }

    static void MjLaizi(Transform ui)
    {
        GameObject go = SceneKit.Node(ui, "UILaizi");
        SceneKit.Label(go.transform, "lbJiabei");
        SceneKit.Label(go.transform, "lbRoomName");
        SceneKit.Sprite(go.transform, "imgAni", "jiabei");
        // UILaizi is added after its two labels and sprite.
        SceneKit.Add(go, typeof(UILaizi));

        Transform from = SceneKit.Node(ui, "jiabeiFrom").transform;
        Transform to = SceneKit.Node(ui, "jiabeiTo").transform;
        from.localPosition = new Vector3(0, 100, 0);
        // The markers are siblings under UI; the tween runs from (0, 100) at full scale to (-300,
        // 250) at 0.3 scale.
        to.localPosition = new Vector3(-300, 250, 0);
        to.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        GameObject j = SceneKit.Node(ui, "JiabeiAni", typeof(TweenTransform));
        TweenTransform tt = j.GetComponent<TweenTransform>();
        tt.from = from;
        tt.to = to;
        // The move takes 0.5 s.
        tt.duration = 0.5f;
        JiabeiAni ja = SceneKit.Add(j, typeof(JiabeiAni)) as JiabeiAni;
        ja.aniTween = tt;
        ja.Jiabei = SceneKit.Label(j.transform, "lbBei");
    }

    static void MjFen(Transform ui)
    {
        GameObject go = SceneKit.Node(ui, "showUserFen");
        GameObject[] items = new GameObject[3];
        UILabel[] values = new UILabel[3];
        for (int i = 0; i < 3; i++)
        {
            items[i] = SceneKit.Node(go.transform, "fen" + i);
            values[i] = SceneKit.Label(items[i].transform, "lbFen");
        }
        showUserFen f = SceneKit.Add(go, typeof(showUserFen)) as showUserFen;
        // Both arrays are set by field name because they may not be public; their index i matches
        // fen i.
        MjSet(f, "fenItem", items);
        MjSet(f, "fenValue", values);
    }

    static void MjTips(Transform ui)
    {
        GameObject tips = SceneKit.Node(ui, "UIFrmTips");
        SceneKit.Label(tips.transform, "lbTip");
        SceneKit.Add(tips, typeof(UIFrmTips));

        GameObject piao = SceneKit.Node(ui, "UIFrmPiao");
        UIFrmPiao p = SceneKit.Add(piao, typeof(UIFrmPiao)) as UIFrmPiao;
        // btn0 gets no label reference; only btn1 and btn2 have their Labels stored on UIFrmPiao.
        SceneKit.Button(piao.transform, "btn0", p, "sm_btn0_click");
        GameObject b1 = SceneKit.Button(piao.transform, "btn1", p, "sm_btn1_click");
        GameObject b2 = SceneKit.Button(piao.transform, "btn2", p, "sm_btn2_click");
        MjSet(p, "lbBtnPiao1", SceneKit.Label(b1.transform, "Label"));
        MjSet(p, "lbBtnPiao2", SceneKit.Label(b2.transform, "Label"));
    }
}
