using UnityEngine;

/// <summary>
/// The table camera: moves in close for the tile reveal and back out after it. Both moves are
/// one-second clips on this object's Animation.
/// </summary>
public class bdx_CameraAni : MonoBehaviour
{
    public const string aniF2N = "cameraF2N";
    public const string aniN2F = "cameraN2F";

    private static bdx_CameraAni self = null;
    public static bdx_CameraAni Self
    {
        get { return self; }
    }

    void Start()
    {
        if (self == null)
        {
            self = this;
        }
    }

    public void Playanim()
    {
        animation[aniF2N].speed = 1f;
        animation.Play(aniF2N);
    }

    public void DPlayanim()
    {
        animation[aniN2F].speed = 1f;
        animation.Play(aniN2F);
    }

    // Back out in the given seconds, e.g. 0.1 s when the player leaves the table.
    public void PlayN2F(float time)
    {
        animation[aniN2F].speed = 1f / time;
        animation.Play(aniN2F);
    }
}
