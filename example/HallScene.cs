/*
 * Builds the hall scene's object tree under one root: a camera carrying the hall menu buttons and
 * UIHall, then one panel per window. Each window is filled with the named children its script
 * looks up, and most receive that script only after those children exist. Window and Panel create
 * the holder, with or without a UIPanel. Fill turns each child name into a button, texture or
 * label. Check and ImageButton build checkboxes and image buttons with their sprites. Links
 * between scripts, such as UIHall's background and match row, are set from the objects these
 * builders return, and the finished root goes back to Host, which registers BuildHall as the
 * "hall" scene.
 */
using System;
using UnityEngine;
using K = SceneKit;

// The hall scene as Unity's would hold it: the start component, the hall camera with UIHall and its
// menu, and the windows with the children and inspector fields their scripts look up. Windows are
// built active (their Awake registers and hides them) and get their script after their children.
public static partial class Scenes
{
    public static GameObject BuildHall()
    {
        // The root carries GameStart, the start component that Host.Start relies on to connect
        // once it loads "hall".
        GameObject hall = K.Node(null, "hall", typeof(GameStart));
        Transform h = hall.transform;
        GameObject cam = K.Node(h, "Camera", typeof(Camera));
        // The five menu buttons are made before UIHall is added at the end of this loop, so they
        // already sit under the camera when the script arrives.
        foreach (string b in new string[] { "btnRooms", "btnSafeBox", "btnAward", "btnAchieve", "btnRule" })
        {
            K.Button(cam.transform, b);
        }
        UIHall ui = cam.AddComponent<UIHall>();
        // The background sprite hangs from the hall root, beside the camera rather than under it.
        ui.background = K.Sprite(h, "Background", "hall_bg").gameObject;

        BuildRoomList(h);
        BuildSafeBox(h);
        // These three windows share one shape: a UIPanel, a label showing the window's own name,
        // and UIWindows added last.
        foreach (string name in new string[] { "InputMoney", "Regeist", "GameRule" })
        {
            GameObject w = K.Node(h, name, typeof(UIPanel));
            K.Label(w.transform, "Label", name);
            if (name == "GameRule")
            {
                // the rules' text is a UIControl; the window scales itself shut with UIAniTransform
                K.Node(w.transform, "Content", typeof(UILabel), typeof(UIControl));
                UIAniTransform ani = w.AddComponent<UIAniTransform>();
                ani.enabled = false;
                // Both animation endpoints are empty marker nodes under the hall root, not
                // children of the window they animate.
                ani.from = K.Node(h, "GameRuleOpen").transform;
                ani.to = K.Node(h, "GameRuleShut").transform;
                ani.to.localScale = Vector3.zero;
            }
            w.AddComponent<UIWindows>();
        }
        Window<UIFrmCreateDesk>(h, "CreateDesk", "btnClose");
        Window<UIFrmFindDesk>(h, "FindDesk", "btnClose");
        BuildAward(h);
        Window<UIFrmAwardMore>(h, "AwardMore", "btnClose", "LabelName", "LabelCoin", "imgAward");
        Window<UIFrmCoinAward>(h, "CoinAward", "btnClose", "LabelName", "LabelCoin", "imgAward");
        BuildAchieve(h);
        BuildTimePrize(h);
        Window<UIFrmMatchMore>(h, "MatchMore", "btnClose", "LabelName", "LabelBegin", "LabelApply", "LabelFee", "LabelAward");
        // The one MatchWidget row that BuildMatchRow builds is handed to UIHall.
        ui.matchRow = BuildMatchRow(h);
        BuildMsgBox(h);

        K.Node(h, "SysTime", typeof(UILabel), typeof(UISysTime));
        GameObject ads = K.Node(h, "loadAds", typeof(Renderer));
        // The material is set before loadAds is added, so it is already on the Renderer when the
        // script is attached.
        ads.GetComponent<Renderer>().material = NewMaterial();
        ads.AddComponent<loadAds>();
        return hall;
    }

    static Material NewMaterial()
    {
        // The cast is needed only to choose which constructor overload receives the null.
        return new Material((Material)null);
    }

    // A window: its children (labels, "imgAward" a texture, "btn*" buttons), then its script.
    static void Window<T>(Transform parent, string name, params string[] children) where T : UIWindows
    {
        Fill<T>(K.Node(parent, name, typeof(UIPanel)), children);
    }

    // A safe-box panel: a plain object with a window's kind of children and its script.
    static void Panel<T>(Transform parent, string name, params string[] children) where T : Component
    {
        Fill<T>(K.Node(parent, name), children);
    }

    /// <summary>
    /// Only the "btn" prefix and the exact name "imgAward" are tested, so "btnOk" becomes a button,
    /// "imgAward" a UITexture node, and names like "InputPwd" or "LabelMsg" plain labels. The
    /// script T is added after every child exists.
    /// </summary>
    static void Fill<T>(GameObject w, string[] children) where T : Component
    {
        foreach (string c in children)
        {
            if (c.StartsWith("btn"))
            {
                K.Button(w.transform, c);
            }
            else if (c == "imgAward")
            {
                K.Node<UITexture>(w.transform, c);
            }
            else
            {
                K.Label(w.transform, c);
            }
        }
        w.AddComponent<T>();
    }

    /// <summary>
    /// The checkbox starts unchecked, shows the "check" sprite as its mark, and reports to receiver
    /// through the method named function.
    /// </summary>
    static UICheckbox Check(Transform parent, string name, GameObject receiver, string function)
    {
        GameObject go = K.Node(parent, name, typeof(BoxCollider), typeof(UICheckbox));
        UICheckbox c = go.GetComponent<UICheckbox>();
        c.checkSprite = K.Sprite(go.transform, "Checkmark", "check");
        c.startsChecked = false;
        c.eventReceiver = receiver;
        c.functionName = function;
        // Only checkboxes given a receiver take their parent as radio root, so siblings with
        // receivers under one parent form a group. A checkbox without one, like CheckboxWindows,
        // toggles on its own.
        c.radioButtonRoot = receiver == null ? null : parent;
        return c;
    }

    /// <summary>
    /// State sprites are derived from the base name by suffix: "btn_create" gives
    /// "btn_create_over", "btn_create_down" and "btn_create_dis".
    /// </summary>
    static UIImageButton ImageButton(Transform parent, string name, string sprite)
    {
        GameObject go = K.Node(parent, name, typeof(BoxCollider));
        UIImageButton b = go.AddComponent<UIImageButton>();
        b.target = K.Sprite(go.transform, "Background", sprite);
        b.normalSprite = sprite;
        b.hoverSprite = sprite + "_over";
        b.pressedSprite = sprite + "_down";
        b.disEnableSprite = sprite + "_dis";
        return b;
    }

    static void BuildRoomList(Transform h)
    {
        GameObject w = K.Node(h, "roomList", typeof(UIPanel));
        Transform t = w.transform;
        K.Label(t, "RoomTip");
        K.Button(t, "btn_close");
        ImageButton(t, "btnDeskCreate", "btn_create");
        ImageButton(t, "btnDeskFind", "btn_find");
        UICheckbox full = Check(t, "CheckboxWindows", null, null);
        full.gameObject.AddComponent<UICheckBoxSprite>();
        K.Node(t, "LabelRule", typeof(UILabel), typeof(BoxCollider)).GetComponent<UILabel>().text = "游戏规则";
        string[] fun = { "领取救济金", "充值", "注册", "保险箱" };
        // The bound 4 matches fun's length; btn_0 through btn_3 each get a child label with fun at
        // the same index.
        for (int i = 0; i < 4; i++)
        {
            K.Label(K.Button(t, "btn_" + i).transform, "Label", fun[i]);
        }
        // These are named btnRoom4_0 to btnRoom4_2, all drawn with "btn_game", each with an empty
        // label.
        for (int i = 0; i < 3; i++)
        {
            K.Label(ImageButton(t, "btnRoom4_" + i, "btn_game").transform, "Label");
        }
        for (int i = 0; i < 3; i++)
        {
            // btnRoom0 to btnRoom2 add scale and offset feedback plus three labels and two marker
            // sprites under each button.
            UIImageButton b = ImageButton(t, "btnRoom" + i, "btn_room");
            b.gameObject.AddComponent<UIButtonScale>();
            b.gameObject.AddComponent<UIButtonOffset>();
            Transform r = b.transform;
            K.Label(r, "Label");
            K.Label(r, "LabelDesc");
            K.Label(r, "LabelRoomType");
            K.Sprite(r, "img_Bei", "img_bei");
            K.Sprite(r, "img_buFengDing", "img_bufengding");
        }
        w.AddComponent<UIFrmRoom>();
    }

    static void BuildSafeBox(Transform h)
    {
        GameObject w = K.Node(h, "SafeBox", typeof(UIPanel));
        Transform t = w.transform;
        // The four panels are plain objects without a UIPanel, each filled by Fill with its script
        // last.
        Panel<UISafeboxInputPwd>(t, "PanelInputPwd", "LabelInputTip", "InputPwd", "LabelMsg", "btnOk");
        Panel<UISafeboxSaveMoney>(t, "PanelSaveMoney", "LabelCoin", "LabelSafe", "InputMoney", "LabelMsg", "btnOk");
        Panel<UISafeboxTakeMoney>(t, "PanelTakeMoney", "LabelCoin", "LabelSafe", "InputMoney", "LabelMsg", "btnOk");
        Panel<UISafeboxChangePwd>(t, "PanelChangePwd", "InputNew", "InputAgain", "LabelMsg", "btnOk");
        string[] tab = { "存入", "取出", "改密码" };
        // Counting from 1 keeps names and handlers aligned; for i = 2 this makes "checkBox2"
        // calling "Checkbox2OnCheck" with label tab[1]. Because receiver is the SafeBox object,
        // the three form one radio group rooted at it.
        for (int i = 1; i <= 3; i++)
        {
            K.Label(Check(t, "checkBox" + i, w, "Checkbox" + i + "OnCheck").transform, "Label", tab[i - 1]);
        }
        K.Button(t, "btn_close");
        w.AddComponent<UIFrmSafeBox>();
    }

    static void BuildAward(Transform h)
    {
        GameObject w = K.Node(h, "Award", typeof(UIPanel));
        Transform t = w.transform;
        for (int i = 0; i < 6; i++)
        {
            GameObject go = K.Node(t, "UIAwardWidget" + i, typeof(BoxCollider));
            UIAwardWidget a = go.AddComponent<UIAwardWidget>();
            K.Wire(go, a, "Goto_Award");
            a.imgAward = K.Node<UITexture>(go.transform, "imgAward");
            a.LabelCoin = K.Label(go.transform, "LabelCoin");
            a.LabelName = K.Label(go.transform, "LabelName");
            // Each of the six widgets gets a separate material, each starting on the texture
            // loaded from "award/default".
            a.mat = NewMaterial();
            a.mat.mainTexture = (Texture)Resources.Load("award/default");
        }
        K.Label(t, "LabelPage");
        K.Button(t, "btnPageUp");
        K.Button(t, "btnPageDown");
        K.Button(t, "btnClose");
        // Checkbox1 is the tab the window clicks on opening: the coin tab it starts on
        string[] tabs = { "AwardType4_OnCheck", "AwardType1_OnCheck", "AwardType2_OnCheck", "AwardType3_OnCheck" };
        // Checkbox(i+1) takes tabs[i], so Checkbox1 calls AwardType4_OnCheck while Checkbox2 to
        // Checkbox4 call AwardType1 to AwardType3.
        for (int i = 0; i < 4; i++)
        {
            Check(t, "Checkbox" + (i + 1), w, tabs[i]);
        }
        w.AddComponent<UIFrmAward>();
    }

    static void BuildAchieve(Transform h)
    {
        GameObject w = K.Node(h, "Achieve", typeof(UIPanel));
        Transform t = w.transform;
        // The eight rows are kept in creation order and handed to UIFrmAchieve with the page label
        // after the script is added.
        UIAchieveWidget[] rows = new UIAchieveWidget[8];
        for (int i = 0; i < rows.Length; i++)
        {
            GameObject go = K.Node(t, "Achieve" + i);
            UIAchieveWidget a = go.AddComponent<UIAchieveWidget>();
            a.LabelName = K.Label(go.transform, "LabelName");
            a.LabelDesc = K.Label(go.transform, "LabelDesc");
            a.LabelPrize = K.Label(go.transform, "LabelPrize");
            a.ico = K.Sprite(go.transform, "ico");
            a.coin = K.Sprite(go.transform, "coin");
            a.uiFrmBack = K.Sprite(go.transform, "uiFrmBack", "frm_back");
            rows[i] = a;
        }
        UILabel page = K.Label(t, "LabelPage");
        K.Button(t, "btnPageUp");
        K.Button(t, "btnPageDown");
        K.Button(t, "btnClose");
        UIFrmAchieve win = w.AddComponent<UIFrmAchieve>();
        win.Achieves = rows;
        win.LabelPage = page;
    }

    static void BuildTimePrize(Transform h)
    {
        GameObject w = K.Node(h, "TimePrize", typeof(UIPanel));
        // Only the image button's target is set here; none of its state sprite names are filled
        // in, unlike rows built by ImageButton.
        GameObject btn = K.Node(w.transform, "btn", typeof(BoxCollider), typeof(TweenScale));
        btn.AddComponent<UIImageButton>().target = K.Sprite(btn.transform, "Background", "btn_prize");
        K.Label(w.transform, "Label", " 局，打满领奖励");
        K.Label(w.transform, "LabelMoney");
        w.AddComponent<UIFrmTimePrize>();
    }

    static MatchWidget BuildMatchRow(Transform h)
    {
        GameObject list = K.Node(h, "MatchList");
        // Node attaches the collider, checkbox and drag contents, and the MatchWidget fields below
        // point back at those same components.
        GameObject row = K.Node(list.transform, "MatchWidget", typeof(BoxCollider), typeof(UICheckbox), typeof(UIDragPanelContents));
        Transform r = row.transform;
        MatchWidget m = row.AddComponent<MatchWidget>();
        m.spriteState = K.Sprite(r, "spriteState");
        m.spriteIco = K.Sprite(r, "spriteIco");
        m.lableMatchName = K.Label(r, "lableMatchName");
        m.lableBegin = K.Label(r, "lableBegin");
        m.lableApplyNum = K.Label(r, "lableApplyNum");
        m.lableState = K.Label(r, "lableState");
        m.lableLeftTime = K.Label(r, "lableLeftTime");
        m.spriteMatch = K.Sprite(r, "spriteMatch");
        m.spriteMatchState = K.Sprite(r, "spriteMatchState", "img_applied");
        m.Checkbox = row.GetComponent<UICheckbox>();
        m.Checkbox.startsChecked = false;
        m.Droppanle = row.GetComponent<UIDragPanelContents>();
        return m;
    }

    static void BuildMsgBox(Transform h)
    {
        GameObject box = K.Node(h, "HallMsgBox", typeof(UIPanel));
        HallMsgBox b = box.AddComponent<HallMsgBox>();
        b.lable = K.Label(box.transform, "Label");
        // The colliders are kept rather than the buttons, and Host's click, hover, press and mouse
        // reach an object only while its collider is enabled. Both query buttons call
        // OnClickQuery.
        b.btn_Query = K.Button(box.transform, "btn_Query", b, "OnClickQuery").GetComponent<BoxCollider>();
        b.btnQuery_Center = K.Button(box.transform, "btnQuery_Center", b, "OnClickQuery").GetComponent<BoxCollider>();
        b.btn_Cancel = K.Button(box.transform, "btn_Cancel", b, "OnClickCancel").GetComponent<BoxCollider>();
    }
}
