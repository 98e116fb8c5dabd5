/*
 * Puts short floating text lines on screen, such as the line built when a player uses a prop.
 * Start makes the first instance the shared Self. ShowplayPorp assembles the text by prop type.
 * PlayWZAnim clones the playliaot prefab under this object, writes the text into its child named
 * label, and destroys the clone after five seconds.
 */
using UnityEngine;

public class bdx_PlayerLiaoT : MonoBehaviour {
    private static bdx_PlayerLiaoT Liaot = null;
    public static bdx_PlayerLiaoT Self
    {
        get
        {
            return Liaot;
        }
    }

    public GameObject playliaot;
    void Start ()
    {
        if (Liaot==null)
        {
            Liaot = this;
        }
	}
    
    public void ShowPLTXX(int playeruid, string liaotnr)
    {
    }
    public void PlayPTPXX(string liaotnr)
    {
    }
    private void PlayZJXX(string liaotnr)
    {
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    public void ShowplayPorp(byte type, string name)
    {
        // A type other than 0, 1 or 2 leaves the text empty, and an empty line is still spawned.
        string nengnr = string.Empty;
        if (type == 0)
        {
            // The bracketed hex codes are NGUI colour tags, so the name, the middle text and the
            // final text each get their own colour.
            nengnr = "[ffff00]"+name + "[ffffff]"+bdx_GameString.cnString.Tp_propflow+"[d9691f]"+bdx_GameString.cnString.Sf_fllow;
        }
        else if (type == 1)
        {
            nengnr = "[ffff00]" + name + "[ffffff]" + bdx_GameString.cnString.Tp_propegg + "[d9691f]" + bdx_GameString.cnString.Sf_egg;
        }
        else if (type == 2)
        {            
            // Type 2 reuses type 1's middle text and differs only in the final string.
            nengnr = "[ffff00]" + name + "[ffffff]" + bdx_GameString.cnString.Tp_propegg + "[d9691f]" +  bdx_GameString.cnString.Sf_town;
        }
        
        PlayWZAnim(nengnr);
    }

    private void PlayWZAnim(string nengnr)
    {
        GameObject pltCacheGo = Instantiate(playliaot) as GameObject;
        // Reparenting keeps the clone's world pose, so its local position, scale and rotation are
        // reset to line it up with this object.
        pltCacheGo.transform.parent = this.transform;
        pltCacheGo.transform.localPosition = new Vector3(0,0,0);
        pltCacheGo.transform.localScale = new Vector3(1,1,1);
        pltCacheGo.transform.localRotation = Quaternion.identity;
        UILabel label = pltCacheGo.transform.FindChild("label").GetComponent<UILabel>();
        label.text = nengnr;
        Destroy(pltCacheGo, 5.0f);
    }
}
