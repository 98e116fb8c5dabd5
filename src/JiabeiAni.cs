/*
 * Pops up a label showing an integer: Start registers the first instance as the shared Self and
 * hides it, SetBeilv writes the number, and Play shows it at the tween's start, scales it up over
 * about a third of a second, waits one second, then restarts the tween.
 */
using UnityEngine;
using System.Collections;

public class JiabeiAni : MonoBehaviour {
    public TweenTransform aniTween;
    public UILabel Jiabei;

    Transform selfTrans;

    static JiabeiAni self = null;
    public static JiabeiAni Self
    {
        get { return self; }
    }

    void Start()
    {
        if (self == null) self = this;
        selfTrans = transform;
        aniTween.enabled = false;
        gameObject.SetActive(false);
    }

    public void Play()
    {
        gameObject.SetActive(true);
        selfTrans.position = aniTween.from.position;
        selfTrans.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        StartCoroutine(playAni());
    }

    public void SetBeilv(int val)
    {
        Jiabei.text = val.ToString();
    }

    IEnumerator playAni()
    {
        float count = 0f;
        Vector3 beg = new Vector3(0.01f, 0.01f, 0.01f);
        Vector3 end = new Vector3(1f, 1f, 1f);
        while (count < 1f)
        {
            // Lerp clamps t, so a last step that overshoots 1 still ends at exactly full scale.
            count += Time.deltaTime * 3;
            selfTrans.localScale = Vector3.Lerp(beg, end, count);
            yield return 1;
        }
        yield return new WaitForSeconds(1f);
        aniTween.enabled = true;
        aniTween.Reset();
        aniTween.Play(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
