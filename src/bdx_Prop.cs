/*
 * Runs the prop feature: flower, egg and tomato buttons that send a request, a price readout on
 * hover, and the flying animation when a prop is shown. Setting Zhuangindex chooses the start and
 * end transforms and whether the buttons are visible, and it must be set before showprop. A click
 * sends SendMsg_4_30 with the prop index when Desk.IsInDesk is true, then locks all three buttons
 * for one second. showprop clones the prop sprite, posts a text line through bdx_PlayerLiaoT, and
 * starts the flight, landing-effect and fade-in coroutines in the same frame.
 */
using UnityEngine;
using System.Collections;

public class bdx_Prop : MonoBehaviour {
    private static bdx_Prop daoju = null;
    //0花，1蛋，2番茄
    public GameObject[] propefit;
    public UILabel Danjia;
    public Transform Tishianim;
    public Transform tmpprop;
    public Transform[] proppos;
    public GameObject eggprof;

    public Transform[] buttporp;

    private Transform frompos;
    private Transform topos;

    private byte Zhuang;
    /// <summary>
    /// A value of 0 hides the buttons and flies from proppos[2] to proppos[3]. Any other value
    /// shows the buttons and uses proppos[0] to proppos[1]. showdaoju acts only when the value is
    /// 1.
    /// </summary>
    public byte Zhuangindex
    {
        set
        {
            Zhuang = value; 
            if (value == 0)
            {
                showanniu(false);
                frompos = proppos[2];
                topos = proppos[3];
            }
            else
            {
                showanniu(true);
                frompos = proppos[0];
                topos = proppos[1];
            }
        }
    }

    public void showanniu(bool isshow)
    {
        foreach (Transform button  in buttporp)
        {
            button.gameObject.SetActive(isshow);
        }
        // Showing or hiding the buttons also clears any price text left over from a hover.
        Danjia.text = string.Empty;
    }

    /// <summary>
    /// Prices are indexed 0 for flower, 1 for egg and 2 for tomato. They read 0 until Xuanwendanji
    /// supplies them.
    /// </summary>
    private int[] danjia = new int[3];  
    public static bdx_Prop Self
    {
        get { return daoju; }
    }

    /// <summary>
    /// This is a shared lock for all three prop buttons. A click clears it, and Capacity one second
    /// later or showdaoju sets it again.
    /// </summary>
    private bool eventbutt = true;
    void Start ()
    {
	    if (daoju == null)
        {
            daoju = this;
        }
        Hidedaoju();
	}
    public void Xuanwendanji(int[] propjia)
    {
        // Keeps the caller's array itself rather than a copy. The hover handlers index it up to 2,
        // so it needs at least three entries.
        danjia = propjia;
    }

    public void showdaoju()
    {
        if (Zhuang == 1)
        {
            eventbutt = true;
            this.transform.gameObject.SetActive(true);
            Tishianim.gameObject.SetActive(false);
        }
    }

    public void Hidedaoju()
    {
        showanniu(false);
    }

    private void isshowdaoju(bool isshow)
    {
        foreach (Transform button  in buttporp)
        {
            button.gameObject.SetActive(isshow);
        }
    }
    private void showdanjia(byte propindex)
    {
        // For example, an egg price of 50 gives Tp_Propjg, then 50, then Tp_Jbi.
        Danjia.text = bdx_GameString.cnString.Tp_Propjg+danjia[propindex]+bdx_GameString.cnString.Tp_Jbi;
    }
    private void Hidedanjia()
    {
        Danjia.text = string.Empty;
    }

    #region 道具按钮事件
    void flowerclick()
    {
        // Both the lock and the desk check must pass; a click that fails either does nothing.
        if (eventbutt&&Desk.IsInDesk())
        {
            bdx_GameMsg.Self.SendMsg_4_30(0);
            eventbutt = false;
            StartCoroutine(Capacity());
        }
    }
    /// <summary>
    /// 鼠标移入道具
    /// </summary>
    void flowermouseIn()
    {
        showdanjia(0);
    }

    void eggclick()
    {
        if (eventbutt&&Desk.IsInDesk())
        {
            bdx_GameMsg.Self.SendMsg_4_30(1);
            eventbutt = false;
            StartCoroutine(Capacity());
        }
    }
    /// <summary>
    /// 鼠标移入道具
    /// </summary>
    void eggmouseIn()
    {
        showdanjia(1);
    }

    void tomnclick()
    {
        if (eventbutt&&Desk.IsInDesk())
        {
            bdx_GameMsg.Self.SendMsg_4_30(2);
            eventbutt = false;
            StartCoroutine(Capacity());
        }
    }

    IEnumerator Capacity()
    {
        yield return new WaitForSeconds(1.0f);
        eventbutt = true;
    }
    /// <summary>
    /// 鼠标移入道具
    /// </summary>
    void tomncmouseIn()
    {
        showdanjia(2);
    }
    #endregion

    public void showprop(byte type, string name)
    {
        // frompos and topos are set only by Zhuangindex, so it must be assigned before a prop is
        // shown.
        GameObject tmp =  Instantiate(eggprof, frompos.position, frompos.rotation)as GameObject;       
        tmp.transform.parent = tmpprop;
        UISlicedSprite sprite = tmp.GetComponent<UISlicedSprite>();
        // The sprite name follows the type: 0 flower, 1 egg, 2 tomato.
        if (type == 0)
        {
            sprite.spriteName = "flower";
        }
        else if (type == 1)
        {
            sprite.spriteName = "egg";
        }
        if (type == 2)
        {
            sprite.spriteName = "tomato";
        }

        // The flight takes 1 s and the fade-in 0.3 s. The three coroutines below start in the same
        // frame and run side by side.
        float time1 = 1;
        float time2 = 0.3f;
        bdx_PlayerLiaoT.Self.ShowplayPorp(type, name);

        StartCoroutine(propAnim(tmp, type, time1));
        StartCoroutine(xuliezhen(type, time1));
        StartCoroutine(alphaanim(sprite,time2));
    }

    private IEnumerator alphaanim(UISlicedSprite sprite, float time)
    {
        float val = 0;
        float smoothval = 0;
        float bTime = Time.time;
        while (val < time)
        {
            val = Time.time - bTime;
            smoothval = val / time;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.Lerp(0.0f, 1.0f, smoothval));
            yield return 2;
        }
    }
    private IEnumerator propAnim(GameObject tmp, byte type, float time)
    {
        float val = 0;
        float smoothval = 0;
        float bTime = Time.time;
        float rSpeed = 1000;

        // The end points and scales are read once, so moving frompos or topos during the flight
        // does not change this path.
        Vector3 fpos = frompos.position;
        Vector3 tpos = topos.position;
        Vector3 fscale = frompos.localScale;
        Vector3 tscale = topos.localScale;

        bdx_SoundHelper.Self.PlaySound("daoju", bdx_SoundType.chatSound);
        while (val < time)
        {
            val = Time.time - bTime;
            smoothval = val / time;
            tmp.transform.position = Vector3.Lerp(fpos, tpos, smoothval);
            tmp.transform.localScale = Vector3.Lerp(fscale, tscale, smoothval); 
            // The spin slows from 1000 degrees per second to 0 as the prop reaches topos.
            tmp.transform.Rotate(Vector3.forward * Time.deltaTime * Mathf.Lerp(rSpeed, 0, smoothval));
            yield return 2;
        }
        // The landing sound key is built from the type; for example, type 1 plays daoju_1.
        string key = "daoju_" + type.ToString();
        bdx_SoundHelper.Self.PlaySound(key, bdx_SoundType.chatSound);

        Destroy(tmp);
        yield return 1;
    }
    //播放道具下落的特效
    private IEnumerator xuliezhen(byte type, float time)
    {
        // With the time of 1 that showprop passes, the wait is 0 s, so the landing effect appears
        // at topos as the flight begins. The effect removes itself after 2 s.
        yield return new WaitForSeconds(time - 1.0f);
        GameObject tmp = Instantiate(propefit[type], topos.position, topos.rotation) as GameObject;
        Destroy(tmp, 2.0f);
    }
}
