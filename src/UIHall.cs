using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hall scene's controller (on the hall's UI camera): the camera and background other code
/// switches, the hall's menu buttons, and what the hall asks for once logged in (award catalogue,
/// matches).
/// </summary>
public class UIHall : MonoBehaviour
{
    public static Camera static_hallUICamera;
    private static GameObject static_background;
    private static UIHall self;

    public GameObject background;
    public MatchWidget matchRow;

    void Awake()
    {
        self = this;
        static_hallUICamera = GetComponent<Camera>();
        // a new hall has new room-list controls: the room list caches them again
        UIFrmRoom.IsInitTransform = false;
        // The game-count prize window listens for the login only when this is on as it wakes; the
        // login then says whether the hall offers it (see MessageLogic_event_LoginGame).
        HallConfig.UIFrmTimePrize_Enable = true;
        GameMatchInfo.event_matchAdded += GameMatchInfo_event_matchAdded;
        Bind("btnRooms", ShowRoomList);
        Bind("btnSafeBox", ShowSafeBox);
        Bind("btnAward", ShowAward);
        Bind("btnAchieve", ShowAchieve);
        Bind("btnRule", ShowRule);
    }

    /// <summary>
    /// After every window woke: the login handler runs after the windows' own.
    /// </summary>
    void Start()
    {
        static_background = background;
        MessageLogic.event_LoginGame += MessageLogic_event_LoginGame;
        MessageLogic.event_MessageArrivaled += MessageLogic_event_MessageArrivaled;
    }

    void OnDestroy()
    {
        MessageLogic.event_LoginGame -= MessageLogic_event_LoginGame;
        MessageLogic.event_MessageArrivaled -= MessageLogic_event_MessageArrivaled;
        GameMatchInfo.event_matchAdded -= GameMatchInfo_event_matchAdded;
    }

    void Bind(string child, UIEventListener.VoidDelegate onClick)
    {
        Transform t = transform.FindChild(child);
        if (t != null)
        {
            UIEventListener.Get(t.gameObject).onClick = onClick;
        }
    }

    private void MessageLogic_event_LoginGame(int ret, Player p)
    {
        if (ret != 1)
        {
            return;
        }
        if (!HallConfig.UIFrmTimePrize_Enable && UIWindows.ListWindows.ContainsKey("TimePrize"))
        {
            UIWindows.SetWindowsVisible("TimePrize", false);
        }
        Award.askAwardList();
        GameMatchInfo.askMatchList();
    }

    /// <summary>
    /// The relief reply (2_30: u8 ret 1 given / 2 coins still enough / 3 no tickets, i64 coins)
    /// in the message box.
    /// </summary>
    private void MessageLogic_event_MessageArrivaled(MessageDate msg)
    {
        if (msg.MessageCmd != 2 || msg.MessageSCmd != 30)
        {
            return;
        }
        int ret = msg.ReadByte();
        long coins = msg.ReadInt64();
        ConstStringTable s = ConstString.Constring;
        HallMsgBox.ShowMsxBox(ret == 1 ? string.Format(s.strReliefOk, coins) : ret == 2 ? s.strReliefNo : s.strRoomTip7, null);
    }

    /// <summary>
    /// The first match the server lists goes into the hall's match row; a click on the row opens
    /// its details.
    /// </summary>
    private void GameMatchInfo_event_matchAdded(GameMatchInfo match)
    {
        if (matchRow != null && matchRow.matchinfo == null)
        {
            matchRow.event_OnClick += UIFrmMatchMore.ShowMatchMoreInfo;
            matchRow.InitWidgetEvent(match);
        }
    }

    private void ShowRoomList(GameObject obj)
    {
        UIWindows.SetWindowsVisible("roomList", true);
    }

    private void ShowSafeBox(GameObject obj)
    {
        UIWindows.SetWindowsVisible("SafeBox", true);
    }

    private void ShowAward(GameObject obj)
    {
        UIWindows.SetWindowsVisible("Award", true);
    }

    /// <summary>
    /// Opens the achievements and asks the server for the player's progress (2_60).
    /// </summary>
    private void ShowAchieve(GameObject obj)
    {
        UIWindows.SetWindowsVisible("Achieve", true);
        Send(60);
    }

    private void ShowRule(GameObject obj)
    {
        UIWindows.SetWindowsVisible("GameRule", true);
    }

    /// <summary>
    /// Sends a hall request (command 2) with an empty body.
    /// </summary>
    public static void Send(byte scmd)
    {
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 2, scmd);
        MessageManage.SendMessage(msg);
    }

    /// <summary>
    /// Runs a coroutine for the hall's static helpers (award images); false when no hall is up.
    /// </summary>
    public static bool Run(IEnumerator routine)
    {
        if (self == null)
        {
            return false;
        }
        self.StartCoroutine(routine);
        return true;
    }

    public static void SetBackgroundVisible(bool visible)
    {
        if (static_background != null)
        {
            static_background.SetActive(visible);
        }
    }

    /// <summary>
    /// A table was entered: every open hall window closes with the background, but the game-count
    /// prize window, which counts the table's rounds.
    /// </summary>
    public static void SetHallHidden()
    {
        foreach (UIWindows w in new List<UIWindows>(UIWindows.ListWindows.Values))
        {
            if (w != null && w.IsVisible && !(w is UIFrmTimePrize))
            {
                w.SetVisible(false, false);
            }
        }
        SetBackgroundVisible(false);
    }
}
