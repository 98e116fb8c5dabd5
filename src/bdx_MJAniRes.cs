/*
 * Lets tiles fetch named animation clips from the legacy Animation component of the first
 * instance, through Self and GetAni.
 */
using UnityEngine;

public class bdx_MJAniRes : MonoBehaviour {

    private static bdx_MJAniRes self = null;

    /// <summary> 发牌的时候的点 name: mjIdleAni</summary>
    public const string mjIdleAni = "mjIdleAni";

    /// <summary> 下一个玩家的动画 name:mjNextAni </summary>
    public const string mjNextAni = "mjNextAni";

    /// <summary> 翻牌动画 name:mjFanpaiAni</summary>
    public const string mjFanpaiAni = "mjFanpaiAni";

    public static bdx_MJAniRes Self
    {
        get
        {
            return self;
        }
    }

    void Start()
    {
        if(self==null)
        {
            self = this;
        }
    }

    public AnimationClip GetAni(string name)
    {

        // The name must exist as a clip on this Animation component.
        return animation[name].clip;
    }

}
