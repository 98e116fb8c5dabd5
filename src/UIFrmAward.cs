/*
 * Pages awards six per slot page within a selected award type. The page, selected type, slot
 * widgets and controls are static, so every instance shares them and OnAwake rebinds them.
 * Choosing a type through a checkbox handler resets to page 0 and redraws. Showing the window,
 * when its state changes, clicks the first type checkbox, redraws the current page and requests
 * user info. ShowAwards fills the slots from Award.awardCurrAwardArr[SelectType].
 */
using UnityEngine;

public class UIFrmAward : UIWindows 
{
    private const int eachPageAward = 6;
    private static int m_currPage = 0;
    private static int m_selectType = (int)Award.AwardType.coin;
    private static UIAwardWidget[] AwardWidget = new UIAwardWidget[eachPageAward];

    private static UILabel LabelPage;
    private static GameObject btnPageUp;
    private static GameObject btnPageDown;
    private static GameObject btnClose;

    private static GameObject Checkbox1;
    private static bool IsGetUinfo = false;

    private int SelectType
    {
        get { return m_selectType; }
        set 
        {
            // Choosing the type already selected does nothing; a new type starts at page 0.
            if (m_selectType != value)
            {
                // The label set here uses the old type's count. When the award XML is loaded,
                // ShowAwards writes it again after m_selectType has been stored.
                currPage = 0;
                m_selectType = value;
                ShowAwards(currPage);
            }
        }
    }

    private int currPage
    {
        get { return m_currPage; }
        set
        {
            m_currPage = value;
            // Only updates the label, so callers must call ShowAwards themselves.
            LabelPage.text = (m_currPage + 1) + "/" + GetPage();          
        }
    }

    private int GetPage()
    {
        // A missing list gives 0 pages, so the label reads "1/0". Otherwise the count is rounded
        // up, so 13 awards give 3 pages.
        if (Award.awardCurrAwardArr[SelectType] == null)
        {
            return 0;
        }

        int Count = Award.awardCurrAwardArr[SelectType].Count / eachPageAward;
        if (Count * eachPageAward < Award.awardCurrAwardArr[SelectType].Count)
        {
            Count += 1;
        }

        if (Count == 0)
        {
            Count = 1;
        }
        return Count;
    }

    public override void OnAwake()
    {
        base.OnAwake();
        for (int i = 0; i < AwardWidget.Length; i++)
        {
            // Requires children named UIAwardWidget0 to UIAwardWidget5; if one is missing,
            // FindChild returns null and this line throws.
            AwardWidget[i] = transform.FindChild("UIAwardWidget" + i).GetComponent<UIAwardWidget>();
        }

        LabelPage = transform.FindChild("LabelPage").GetComponent<UILabel>();
        btnPageUp = transform.FindChild("btnPageUp").gameObject;
        btnPageDown = transform.FindChild("btnPageDown").gameObject;
        btnClose = transform.FindChild("btnClose").gameObject;

        Checkbox1 = transform.FindChild("Checkbox1").gameObject;

        
		UIEventListener el = UIEventListener.Get(btnPageUp);
        el.onClick = btnPageUp_OnClick;
        el = UIEventListener.Get(btnPageDown);
        el.onClick = btnPageDown_OnClick;
        el = UIEventListener.Get(btnClose);
        el.onClick = btnClose_OnClick;
    }

    void GetUserInfo()
    {
        // Sent once for the whole process and only in the PLAYING state. A window shown earlier
        // than that will try again the next time it is shown.
        if (!IsGetUinfo && MessageLogic.m_LoginState == cg.loginState.PLAYING)
        {
            Award.askGetUserInfo();
            IsGetUinfo = true;
        }
    }

    public override void SetVisible(bool Show, bool IsShowBack)
    {
        bool isChanged = false;
        // True when showing a window not yet marked visible, or when the active state differs from
        // the request; the redraw below runs only then.
        if ((Show && Show != IsVisible) || gameObject.activeSelf!=Show)
        {
            isChanged = true;
        }
        base.SetVisible(Show, IsShowBack);
        UIHall.SetBackgroundVisible(IsShowBack);
        if (isChanged)
        {
            // Runs the click handlers on Checkbox1, as if the user had tapped it.
            Checkbox1.SendMessage("OnClick");
            ShowAwards(currPage);
            GetUserInfo();
        }
    }

    private void ShowAwards(int page)
    {
        // Until the award XML is loaded, every slot is cleared and the page stays unchanged.
        if (Award.IsLoadXml)
        {
            currPage = page;
            // For example, page 2 covers indexes 12 to 17. With 14 awards, end is clamped to 14,
            // so slots 0 and 1 are filled and slots 2 to 5 are cleared.
            int start = eachPageAward * page;
            int end = start + eachPageAward;
            // A missing list or a page past the end clears every slot.
            if (Award.awardCurrAwardArr[SelectType] == null || start >= Award.awardCurrAwardArr[SelectType].Count)
            {
                for (int i = 0; i < AwardWidget.Length; i++)
                {
                    AwardWidget[i].award = null;
                }
                return;
            }
            if (end > Award.awardCurrAwardArr[SelectType].Count)
            {
                end = Award.awardCurrAwardArr[SelectType].Count;
            }
            int index = 0;
            for (int i = start; i < end; i++)
            {
                AwardWidget[index].award = Award.awardCurrAwardArr[SelectType][i];
                index++;
            }
            for (int i = index; i < eachPageAward; i++)
            {
                AwardWidget[i].award = null;
            }
        }
        else
        {
            for (int i = 0; i < AwardWidget.Length; i++)
            {

                AwardWidget[i].award = null;
            }
        }
    }

    private void btnClose_OnClick(GameObject obj)
    {
        SetVisible(false, false);
    }

    private void AwardType1_OnCheck(bool isCheck)
    {
        // An uncheck event is ignored, because the newly checked box sets the type.
        if (isCheck)
        {
            SelectType = (int)Award.AwardType.gold;
        }
    }

    private void AwardType2_OnCheck(bool isCheck)
    {
        if (isCheck)
        {
            SelectType = (int)Award.AwardType.Diamond;
        }
    }

    private void AwardType3_OnCheck(bool isCheck)
    {
        if (isCheck)
        {
            SelectType = (int)Award.AwardType.ticket;
        }
    }

    private void AwardType4_OnCheck(bool isCheck)
    {
        if (isCheck)
        {
            SelectType = (int)Award.AwardType.coin;
        }
    }

    private void btnPageUp_OnClick(GameObject obj)
    {
        if (currPage <= 0)
        {
            return;
        }
        currPage--;
        ShowAwards(currPage);
    }

    private void btnPageDown_OnClick(GameObject obj)
    {
        // Stops at the last page given by GetPage.
        if (currPage+1 >= GetPage())
        {
            return;
        }
        currPage++;
        ShowAwards(currPage);
    }
}
