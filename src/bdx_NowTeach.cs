/*
 * Shows a paged tutorial to a player who logs in with no finished games, and gives input back to
 * the hall camera when it is closed. Start makes the first instance the shared Self and subscribes
 * to the login and clear events. The clear event removes both subscriptions again. While the
 * tutorial is up, the hall camera and a behaviour on it are disabled until GameLongin_click turns
 * them back on. The page buttons shift the panel by one page width and run a coroutine that swaps
 * page scales, blocking clicks until it ends.
 */
using UnityEngine;
using System.Collections;

public class bdx_NowTeach : MonoBehaviour
{
    private static bdx_NowTeach teach = null;
    public static bdx_NowTeach Self
    {
        get { return teach; }
    }

    public Transform[] tran;
    public Transform[] page;
    public Transform panel;	
	void Start () 
    {
        // Only the first instance to start becomes Self; any later instance still runs but cannot
        // be reached through it.
        if (teach == null)
        {
            teach = this;
        }
        MessageLogic.event_LoginGame += MessageLogic_event_LoginGame;
        MessageLogic.event_ClearGame += MessageLogic_event_ClearGame;
        // Starts hidden, so the tutorial stays off until Show is called, for example by the login
        // handler.
        Hide();
	}

    void MessageLogic_event_ClearGame()
    {
        MessageLogic.event_LoginGame -= MessageLogic_event_LoginGame;
        MessageLogic.event_ClearGame -= MessageLogic_event_ClearGame;
    }

    void MessageLogic_event_LoginGame(int ret, Player p)
    {
        // A ret of 1 with a zero win-plus-loss total opens the tutorial. For example, 0 wins and 0
        // losses shows it, while 0 wins and 1 loss does not.
        if (ret==1&&(p.GameLoseNum+p.GameWinNum)==0)
        {
            UIHall.static_hallUICamera.enabled = false;
            UIHall.static_hallUICamera.transform.GetComponent<MonoBehaviour>().enabled = false;
            Show();
        }
    }
    void Hide()
    {
        foreach (Transform t in tran)
        {
            t.gameObject.SetActive(false);
        }
    }
    public void Show()
    {
        foreach (Transform t in tran)
        {
            t.gameObject.SetActive(true);
        }
    }

    void nextpage_click()
    {
        // inanim blocks overlapping moves, and the cap of 4 gives pages 0 to 4.
        if (inanim == false && index < 4)
        {
            inanim = true;
            index++;
            // Each page is 610 units wide, so page 2 puts the panel at x = -1220, with y fixed at
            // 32.
            Vector3 p = new Vector3(index * -610, 32, 0);
            MoveTo(p, 0.3f);
        }
    }
    void lastpage_click()
    {
        if (inanim == false && index > 0)
        {
            inanim = true;
            index--;
            Vector3 p = new Vector3(index * -610, 32, 0);
            MoveTo(p, 0.3f);
        }
    }

    void GameLongin_click()
    {
        Hide();
        UIHall.static_hallUICamera.enabled = true;
        UIHall.static_hallUICamera.transform.GetComponent<MonoBehaviour>().enabled = true;
    }

    /// <summary>
    /// lastindex is the page that was current when a move began; it takes the value of index only
    /// after the move finishes.
    /// </summary>
    private bool inanim;
    private int lastindex;
    private int index;
    public void MoveTo(Vector3 pos, float time)
    {
        // Coroutines cannot start on an inactive object, so in that case, or with a zero time, the
        // panel jumps straight to the target and no page is rescaled.
        if (time > 0 && this.gameObject.activeSelf)
        {
            StartCoroutine(moveScale(pos, time));
        }
        else
        {
                panel.localPosition = pos;
        }
    }

    private IEnumerator moveScale(Vector3 endPos, float time)
    {
        float val = 0;
        float smoothval = 0;
        float bTime = Time.time;
        Vector3 begPos = panel.localPosition;

        Vector3 minscale = new Vector3(10,10,10);
        Vector3 maxscale = new Vector3(17,17,17);
        while (val < time)
        {
            val = Time.time - bTime;
            smoothval = val / time;
            // The outgoing page shrinks from 17 to 10 while the incoming one grows from 10 to 17,
            // so both are 13.5 halfway through the 0.3 s move.
            page[lastindex].localScale = Vector3.Lerp(maxscale, minscale, smoothval);
            page[index].localScale = Vector3.Lerp(minscale, maxscale, smoothval);
            panel.localPosition = Vector3.Lerp(begPos, endPos, smoothval);
            yield return 2;
        }
        // Clearing the flag re-enables the page buttons, and storing index makes this page the one
        // to shrink on the next move.
        inanim = false;
        lastindex = index;
    }
}
