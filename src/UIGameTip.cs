using UnityEngine;
using System.Collections;

/// <summary>
/// A chat bubble: ShowTip puts the text on the bubble's label and shows it for the given seconds.
/// </summary>
public class UIGameTip : MonoBehaviour
{
    public UILabel lbTip;
    private float hideTime = -1f;

    void Start()
    {
        if (hideTime < Time.time)
        {
            gameObject.SetActive(false);
        }
    }

    public void ShowTip(string msg, float time)
    {
        if (lbTip == null)
        {
            lbTip = GetComponentInChildren<UILabel>();
        }
        lbTip.text = msg;
        gameObject.SetActive(true);
        hideTime = Time.time + time;
        StartCoroutine(HideTip(hideTime));
    }

    IEnumerator HideTip(float at)
    {
        yield return new WaitForSeconds(at - Time.time);
        // A newer tip shown meanwhile keeps the bubble up for its own time.
        if (at == hideTime)
        {
            gameObject.SetActive(false);
        }
    }
}
