/*
 * Tweens this object's transform between the from and to transforms, using the eased factor that
 * the UIAniScale base passes to OnUpdate. Begin reuses or adds the component through the base and
 * then sets the endpoints.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/UIAniTransform")]
public class UIAniTransform : UIAniScale
{
    public Transform from;
    public Transform to;
    Transform mTrans;


    // Update is called once per frame
    protected override void OnUpdate(float factor)
    {
        // Does nothing until both endpoints are assigned.
        if (from != null && to != null)
        {
            if (mTrans == null)
            {
                mTrans = transform;
            }
            // A linear blend: at factor 0.25 the result is 75% from and 25% to. Position uses
            // world space and scale uses local space.
            mTrans.position = from.position * (1f - factor) + to.position * factor;
            mTrans.localScale = from.localScale * (1f - factor) + to.localScale * factor;
            mTrans.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
        }
    }

    /// <summary>
    /// 动画
    /// </summary>
    static public UIAniTransform Begin(GameObject go, float duration, Transform from, Transform to)
    {
        UIAniTransform comp = UIAniScale.Begin<UIAniTransform>(go, duration);
        comp.from = from;
        comp.to = to;
        return comp;
    }
}
