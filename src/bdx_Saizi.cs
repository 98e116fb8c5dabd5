/*
 * Animates two dice that tumble outward and settle showing the requested values. Start makes the
 * first instance Self, finds the touzi1 and touzi2 children and hides them, so it must run before
 * Play, Hide or ReConnect. Play starts a coroutine that spins this object and moves each die out
 * and back along z. For the first 70% of the time the dice take random rotations; for the rest
 * they slerp toward the orientation from GetSaiziQuaternion. Both dice are hidden three seconds
 * after the roll.
 */
using UnityEngine;
using System.Collections;

public class bdx_Saizi : MonoBehaviour
{
    private static bdx_Saizi self = null;
    public static bdx_Saizi Self
    {
        get { return self; }
    }

    private Transform Saizi1;
    private Transform Saizi2;    
    void Start ()
    {
        if (self == null)
        {
            self = this;
        }
        Saizi1 = transform.FindChild("touzi1");
        Saizi2 = transform.FindChild("touzi2");
        Saizi1.gameObject.SetActive(false);
        Saizi2.gameObject.SetActive(false);
	}

    private IEnumerator SaiziParty(byte val1, byte val2, float AllTime)
    {
        float passTime = 0;
        // For an AllTime of 2 s, the dice fly out and tumble for 1.4 s, then return and settle
        // over the last 0.6 s.
        float midTime = AllTime * 0.7f;
        float rSpeed = 3000;
        Saizi1.gameObject.SetActive(true);
        Saizi2.gameObject.SetActive(true);
        Vector3 startPosSaizi1 = new Vector3(0.0f, 0.0f, -0.13f);
        Vector3 startPosSaizi2 = new Vector3(0.0f, 0.0f, 0.13f);
        Vector3 outPosSaizi1 = new Vector3(0.0f, 0.0f, -0.25f);
        Vector3 outPosSaizi2 = new Vector3(0.0f, 0.0f, 0.25f);

        Quaternion quatSaizi1 = GetSaiziQuaternion(val1);
        Quaternion quatSaizi2 = GetSaiziQuaternion(val2);
        while (passTime < AllTime)
        {
            float tmpval = passTime / AllTime;
            // The parent's spin falls from 3000 degrees per second to 0 over the whole roll.
            transform.Rotate(Vector3.up * Time.deltaTime * Mathf.Lerp(rSpeed, 0, tmpval));//rSpeed = 3000
            if (passTime < midTime)
            {
                tmpval = passTime / midTime;
                Saizi1.localPosition = Vector3.Lerp(startPosSaizi1, outPosSaizi1, tmpval);
                Saizi2.localPosition = Vector3.Lerp(startPosSaizi2, outPosSaizi2, tmpval);
                // A new random rotation every frame makes the dice tumble, and the settle phase
                // starts from whichever rotation the last frame left.
                Saizi1.rotation = UnityEngine.Random.rotation;
                Saizi2.rotation = UnityEngine.Random.rotation;
            }
            else
            {
                tmpval = (passTime - midTime) / (AllTime - midTime);
                Saizi1.localPosition = Vector3.Lerp(outPosSaizi1, startPosSaizi1, tmpval);
                Saizi2.localPosition = Vector3.Lerp(outPosSaizi2, startPosSaizi2, tmpval);
                // Each frame slerps from the current rotation rather than a fixed start, so the
                // die closes on the target faster than tmpval alone would suggest.
                Saizi1.rotation = Quaternion.Slerp(Saizi1.rotation, quatSaizi1, tmpval);
                Saizi2.rotation = Quaternion.Slerp(Saizi2.rotation, quatSaizi2, tmpval);
            }
            // Time advances after the yield, so the first frame is drawn at passTime 0.
            yield return 3;
            passTime += Time.deltaTime;
        }
                
        // The dice stay visible for 3 s after settling before both are hidden.
        yield return new WaitForSeconds(3);
        Saizi1.gameObject.SetActive(false);
        Saizi2.gameObject.SetActive(false);
    }

    public void Hide()
    {
        Saizi1.gameObject.SetActive(false);
        Saizi2.gameObject.SetActive(false);
    }

    private Quaternion GetSaiziQuaternion(int val)
    {
        Quaternion QuatBase = Quaternion.identity;
        Quaternion QuatRnd = Quaternion.identity;
        // Values 2 to 6 each get their own base rotation and a random spin about a chosen axis. A
        // value of 1, or any other value, uses the identity base with a random spin about up.
        switch (val)
        {
            case 2:
                {
                    QuatBase = Quaternion.identity * Quaternion.AngleAxis(-90, Vector3.right);
                    QuatRnd = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.forward);
                }
                break;
            case 6:
                {
                    QuatBase = Quaternion.identity * Quaternion.AngleAxis(180, Vector3.right);
                    QuatRnd = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.up);
                }
                break;
            case 3:
                {
                    QuatBase = Quaternion.identity * Quaternion.AngleAxis(90, Vector3.forward);
                    QuatRnd = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.left);
                }
                break;
            case 4:
                {
                    QuatBase = Quaternion.identity * Quaternion.AngleAxis(-90, Vector3.forward);
                    QuatRnd = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.left);
                }
                break;
            case 5:
                {
                    QuatBase = Quaternion.identity * Quaternion.AngleAxis(90, Vector3.right);
                    QuatRnd = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.forward);
                }
                break;
            default:
                {
                    QuatRnd = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.up);
                    QuatBase = Quaternion.identity;
                }
                break;
        }
        // The random spin is multiplied on the right, so it turns about the axis in the base's
        // local frame.
        return QuatBase * QuatRnd;
    }

    public void Play(byte val1, byte val2, float AllTime)
    {
        StartCoroutine(SaiziParty(val1, val2, AllTime));
    }
    /// <summary>
    /// Only hides the dice; both values are ignored.
    /// </summary>
    public void ReConnect(byte val1, byte val2)
    {
        Saizi1.gameObject.SetActive(false);
        Saizi2.gameObject.SetActive(false);
    }
}
