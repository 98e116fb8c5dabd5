/*
 * Controls one tile's look and movement. PaiVal picks the texture, the rotation and selection
 * setters pose the render child, Visible and the layer setters show or hide it, and the MoveTo
 * overloads move it with coroutines. LocalPos keeps the first position it is given, so Init can
 * return the tile there, hidden and with events off. AddAni copies clips from bdx_MJAniRes on
 * demand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class bdx_Majiang : MonoBehaviour
{

    public Renderer PaiRender;
    public GameObject Shaoguang;
    public MeshFilter currMesh;

    byte paiVal;
    byte owner;

    bool eventEnable;
    public bool uiEventsEnable;
    public BoxCollider colliderEnable;

    int backColorIndex;

    /// <summary>
    /// 牌所属用户
    /// </summary>
    public byte Owner
    {
        get { return owner; }
        set { owner = value; }
    }

    /// <summary>
    /// 牌事件可用与否
    /// </summary>
    public bool EventsEnable
    {
        get { return eventEnable; }
        set
        {
            eventEnable = value;
            // The collider follows the flag, so a disabled tile takes no pointer hits.
            colliderEnable.enabled = value;

        }
    }
    /// <summary>
    /// 牌的值
    /// </summary>
    public byte PaiVal
    {
        get
        {

            return paiVal;
        }
        set
        {
            paiVal = value;

            // Renderer.material gives this renderer its own material copy, so the texture change
            // stays on this tile.
            PaiRender.material.mainTexture = bdx_ResHelper.GetMJRes(value, false);

        }
    }

    public int BackColorIndex
    {
        set
        {

            if (backColorIndex != value)
            {
                backColorIndex = value;
            }
        }
    }

    public bool TurnRound
    {
        set
        {
            if (value)
            {
                PaiRender.transform.localRotation = Quaternion.Euler(0, 0, -90);
            }
            else
            {
                // The same pose that Init restores.
                PaiRender.transform.localRotation = Quaternion.Euler(0, -180, 90);
            }
        }
    }

    public bool ISelected
    {
        set
        {
            if (value)
            {
                // Offsets only the render child, by 0.06 toward negative z; the tile root stays in
                // place.
                PaiRender.transform.localPosition = new Vector3(0, 0, -0.06f);
            }
            else
            {
                PaiRender.transform.localPosition = Vector3.zero;
            }
        }
    }

    bool visible;

    /// <summary>
    /// 是否可视
    /// </summary>
    public bool Visible
    {
        get
        {
            return visible;
        }
        set
        {
            // The flag is stored even when the active state already matches; showing also enables
            // the render child and turns off the glow, and hiding clears the selection first.
            visible = value;
            if (this.gameObject.activeSelf != value)
            {
                if (value)
                {
                    this.gameObject.SetActive(true);
                    PaiRender.gameObject.SetActive(true);
                    Shaoguang.SetActive(false);
                }
                else
                {
                    ISelected = false;
                    this.gameObject.SetActive(false);
                }
            }
        }
    }

    public bool To2D
    {
        set
        {
            // Only true acts, showing the tile and setting its layer; false changes nothing.
            if (value)
            {
                Visible = value;
                bdx_LayerHelper.SetLayer(transform, true);
            }
        }
    }
    public bool To3D
    {
        set
        {
            if (value)
            {
                Visible = value;
                bdx_LayerHelper.SetLayer(transform, false);
            }
        }
    }

    bool bInit = false;
    Vector3 initPos;
    /// <summary>
    /// 本地坐标
    /// </summary>
    public Vector3 LocalPos
    {
        get
        {
            return initPos;
        }
        set
        {
            // Only the first assignment sticks, so later writes cannot move the position Init
            // returns to.
            if(!bInit)
            {
                bInit = true;
                initPos = value;
            }
        }
    }

    /// <summary>
    /// 光影
    /// </summary>
    public bool PlayShaoguang
    {
        set
        {
            if (Shaoguang.activeSelf != value)
            {
                Shaoguang.SetActive(value);
            }
        }
    }

    public void Init()
    {

        transform.localPosition = initPos;
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        transform.rotation = transform.parent.rotation;
        animation.Stop();
        PaiRender.transform.localRotation = Quaternion.Euler(0, -180, 90);
        PaiRender.transform.localPosition = Vector3.zero;

        EventsEnable = false;
        // paiVal is cleared directly, so the old texture stays on the renderer until PaiVal is set
        // again.
        paiVal = 0;
        Visible = false;

    }

    public void ChangeColor(Color32 col)
    {
    }

    public void ReColor()
    {
    }


    public void AddAni(string name)
    {
        // Each clip is added once per tile.
        if (animation[name] == null)
        {

            animation.AddClip(bdx_MJAniRes.Self.GetAni(name), name);
        }
    }

    public void MoveTo(Vector3 pos, float time)
    {
        // Coroutines cannot start on an inactive object, so a zero time or a hidden tile snaps to
        // the target at once.
        if (time > 0 && gameObject.activeSelf)
        {
            StartCoroutine(move(pos, time));
        }
        else
        {
            transform.localPosition = pos;
        }
    }

    IEnumerator move(Vector3 endPos, float time)
    {
        float val = 0;
        float smoothval = 0;

        float bTime = Time.time;

        Vector3 begPos = transform.localPosition;
        while (val < time)
        {
            val = Time.time - bTime;
            // Vector3.Lerp clamps the fraction to 1, so the last frame lands on endPos; with time
            // 0.5, the tile is halfway after 0.25 s.
            smoothval = val / time;
            transform.localPosition = Vector3.Lerp(begPos, endPos, smoothval);

            yield return 2;
        }
    }

    public void MoveTo(Vector3 pos, Vector3 scale, float time)
    {
        if (time > 0 && gameObject.activeSelf)
        {

            StartCoroutine(moveScale(pos, scale, time));
        }
        else
        {
            transform.localPosition = pos;
            transform.localScale = scale;
        }

    }

    IEnumerator moveScale(Vector3 endPos, Vector3 endScale, float time)
    {
        float val = 0;
        float smoothval = 0;

        float bTime = Time.time;

        Vector3 begPos = transform.localPosition;
        Vector3 begScale = transform.localScale;
        while (val < time)
        {
            val = Time.time - bTime;
            smoothval = val / time;
            // Lerps from the current values each frame, so each step covers a growing share of the
            // remaining gap until the fraction reaches 1.
            transform.localPosition = Vector3.Lerp(transform.localPosition, endPos, smoothval);
            transform.localScale = Vector3.Lerp(transform.localScale, endScale, smoothval);

            yield return 2;
        }
    }

    public void MoveTo(Transform fromTrans, Transform toTrans, float time)
    {
        if (time > 0 && gameObject.activeSelf)
        {

            StartCoroutine(moveTrans(fromTrans, toTrans, time));
        }
        else
        {
            transform.position = toTrans.position;
            transform.rotation = toTrans.rotation;
            transform.localScale = toTrans.localScale;
        }
    }

    IEnumerator moveTrans(Transform fromTrans, Transform toTrans, float time)
    {
        float val = 0;
        float smoothval = 0;

        float bTime = Time.time;

        // Both transforms are sampled once here, so later movement of toTrans is not followed;
        // position and rotation are in world space.
        Vector3 fpos = fromTrans.position;
        Vector3 tpos = toTrans.position;

        Vector3 fscale = fromTrans.localScale;
        Vector3 tscale = toTrans.localScale;

        Quaternion fqua = fromTrans.rotation;
        Quaternion tquat = toTrans.rotation;
        while (val < time)
        {
            val = Time.time - bTime;
            smoothval = val / time;

            transform.position = Vector3.Lerp(fpos, tpos, smoothval);
            transform.rotation = Quaternion.Slerp(fqua, tquat, smoothval);
            transform.localScale = Vector3.Lerp(fscale, tscale, smoothval);

            yield return 2;
        }
    }
}
