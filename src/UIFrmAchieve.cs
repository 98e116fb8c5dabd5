/*
 * Pages achievement rows four at a time. OnAwake subscribes to the 2_60 achievement message and
 * binds the close button. The first message runs Init, which loads AchieveConfig and binds the
 * paging buttons, so paging works only after a list has arrived. Each message fills the slots in
 * order. Showing the window resets to page 0, and the page setter updates the label and switches
 * which slots are active.
 */
using UnityEngine;

public class UIFrmAchieve : UIWindows
{
    private const int eachCount = 4;

    public UIAchieveWidget[] Achieves;
	public UILabel LabelPage;

    private GameObject btnPageUp;
    private GameObject btnPageDown;
    private int m_currPage;

    private GameObject btnClose;

    /// <summary>
    /// Each instance looks up its page controls and binds its buttons once.
    /// </summary>
    bool IsInit = false;

    private int currPage
    {
        get { return m_currPage; }
        set 
        {
            m_currPage = value;
		    // The page count comes from the slot array, not from the data. For example, 10 slots
		    // give 3 pages, and the first page reads "1/3".
		    LabelPage.text = (m_currPage+1)+"/"+GetPage();
            ShowAchieve();
        }
    }
    
    private int GetPage()
    {
        if (Achieves == null)
        {
            return 0;
        }
		// Rounds up, so 8 slots give 2 pages and 9 give 3. Zero slots still count as one page.
		int Count = Achieves.Length / eachCount;
		if (Count * eachCount < Achieves.Length)
		{
			Count += 1;
		}
		if (Count == 0)
		{
			Count = 1;
		}
		return Count;
    }

    private void Init()
    {
        if (!IsInit)
        {
            AchieveConfig.Init();
            

		btnPageUp = transform.FindChild("btnPageUp").gameObject;
		btnPageDown = transform.FindChild("btnPageDown").gameObject;
		LabelPage = transform.FindChild("LabelPage").GetComponent<UILabel>();

        UIEventListener el = UIEventListener.Get(btnPageUp);
        el.onClick = btnPageUp_OnClick;
        el = UIEventListener.Get(btnPageDown);
        el.onClick = btnPageDown_OnClick;

        IsInit = true;
        }
    }
    
    public override void OnAwake()
    {
        base.OnAwake();

        MessageLogic.event_DecodeMsg_2_60 += MessageLogic_event_DecodeMsg_2_60;

        btnClose = transform.FindChild("btnClose").gameObject;
        UIEventListener el = UIEventListener.Get(btnClose);
        el.onClick = btnClose_OnClick;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MessageLogic.event_DecodeMsg_2_60 -= MessageLogic_event_DecodeMsg_2_60;
    }

    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);
        if (Show)
        {
            currPage = 0;
        }
    }

    private void MessageLogic_event_DecodeMsg_2_60(System.Collections.Generic.List<achieve> list)
    {
        Init();
        for (int i = 0; i < list.Count; i++)
        {
            // List entries beyond the number of slots are dropped.
            if (i < Achieves.Length)
            {
                Achieves[i].SetAchieve(list[i]);
            }
        }

    }

    void ShowAchieve()
    {
        // Skipped while hidden; SetVisible sets the page again when the window is shown.
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        // Slots are indexed by absolute position. With 6 entries on page 1, start is 4 and end is
        // clamped from 8 to 6, so only slots 4 and 5 are active.
        int start = currPage*eachCount;
		int end = start + eachCount;
		if (start > AchieveConfig.achList.Count)
		{
			start = 0;
			end = 0;
		}
		if (end > AchieveConfig.achList.Count)
		{
			end = AchieveConfig.achList.Count;
		}

		for (int i = 0; i < start; i++)
		{
            Achieves[i].gameObject.SetActive(false);
		}
		for (int i = start; i < end; i++)
		{
            Achieves[i].gameObject.SetActive(true);
		}
		for (int i = end; i < Achieves.Length; i++)
		{
            Achieves[i].gameObject.SetActive(false);
		}
    }

    private void btnPageUp_OnClick(GameObject obj)
    {
        if (currPage <= 0)
        {
            return;
        }
        currPage--;
    }

    private void btnPageDown_OnClick(GameObject obj)
    {
        // Stops at the last page given by GetPage.
        if (currPage + 1 >= GetPage())
        {
            return;
        }
        currPage++;
    }

    private void btnClose_OnClick(GameObject obj)
    {
        SetVisible(false, false);
    }
}
