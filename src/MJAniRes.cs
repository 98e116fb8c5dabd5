/*
 * Looks up animation clips by name in the attached Animation component, with the constants as the
 * names callers pass to GetAni, and exposes one instance through the static Self.
 */
using UnityEngine;

public class MJAniRes : MonoBehaviour
{
    public const string mjIdleAni = "mjIdleAni";
    public const string mjStandAni = "mjStandAni";
    public const string mjStandAni1 = "mjStandAni1";
    public const string mjTurnOverAni = "mjTurnOverAni";
    public const string mjNextAni = "mjNextAni";
    public const string mjMoveToAni = "mjMoveToAni";
    public const string mjMoveUpAni = "mjMoveUpAni";
    public const string mjStandBigAni = "mjStandBigAni";
    public const string mjDaopai = "mjDaopai";
    public const string mjPupai = "mjPupai";

    static MJAniRes self = null;

    public static MJAniRes Self
    {
        get { return self; }
    }

    void Awake()
    {
        // Only the first instance to wake becomes Self; later instances leave it unchanged.
        if (self == null) self = this;
    }

    public AnimationClip GetAni(string name)
    {
        return animation[name].clip;
    }
}
