/*
 * Shows the score pop-ups for a kong. ShowOper computes each seat's gain or loss from the table's
 * base rate and writes the signed amounts into the seat labels. It then starts playColorAni, which
 * colors and shows the affected seats for 1.5 seconds. The first instance to start becomes Self.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 呼叫showUserFen.Self.ShowOper(PaiOper oper,byte playerindex,byte paiseat,byte hold) 显示碰杠得分
/// </summary>
public class showUserFen : MonoBehaviour {

	[SerializeField]GameObject[] fenItem;
	[SerializeField]UILabel[] fenValue;

    private static showUserFen self = null;
    public static showUserFen Self
    {
        get{return self;}
    }

	void Start () {
        if (self == null) self = this;


	}


	public void ShowOper(PaiOper oper, byte playerindex,byte paiseat,byte hold)
    {
        // holddui is 2 raised to the low four bits of hold, so hold 0x12 gives 4, and every amount
        // below scales by it.
        int Caifu=Desk.BaseRate * GameRun.Self.CaifuPower;
        byte[] state=new byte[4];
        byte holddui = (byte)(hold & 0x0F);
        holddui=(byte) Mathf.Pow(2f,holddui);
        switch (oper)
        {
            // Only the winner and the seat at paiseat change; with Caifu 10 and multiplier 4, they
            // show +80 and -80.
            case PaiOper.OPER_MGANG:
                fenValue[playerindex].text="+"+Caifu*2*(holddui);
                fenValue[paiseat].text="-"+Caifu*2*(holddui);
                state[playerindex]=1;
                state[paiseat]=2;
			// Stopping the running animation first keeps an earlier 1.5 second timer from hiding
			// the new pop-up early.
			StopAllCoroutines();
			StartCoroutine(playColorAni(state));
                break;
            // All three labels are first set to a loss, then the winner's label is overwritten
            // with twice that amount, the sum paid by the two other seats.
            case PaiOper.OPER_BGANG:
                fenValue[0].text="-"+Caifu*(holddui);
                fenValue[1].text="-"+Caifu*(holddui);
                fenValue[2].text="-"+Caifu*(holddui);
                state[0]=2;
                state[1]=2;
                state[2]=2;
                fenValue[playerindex].text="+"+Caifu*(holddui)*2;
                state[playerindex]=1;
			StopAllCoroutines();
			StartCoroutine(playColorAni(state));
                break;
            // Doubles both sides: each other seat shows -2×Caifu×multiplier, and the winner
            // +4×Caifu×multiplier.
            case PaiOper.OPER_AGANG:
                fenValue[0].text="-"+Caifu*2*(holddui);
                fenValue[1].text="-"+Caifu*2*(holddui);
                fenValue[2].text="-"+Caifu*2*(holddui);
                state[0]=2;
                state[1]=2;
                state[2]=2;
                fenValue[playerindex].text="+"+Caifu*4*(holddui);
                state[playerindex]=1;
			StopAllCoroutines();
			StartCoroutine(playColorAni(state));
                break;
            default:
                break;
        }


    }

    //蓝色:(131,239,255),(0,83,251),黄色:(255,219,0),(255,128,0) 
    IEnumerator playColorAni(byte[] state)
    {

        Color32 bcolor_win=new Color32(131,239,255,255);
        Color32 ecolor_win=new Color32(0,83,251,255);

        Color32 bcolor_lose=new Color32(255,219,0,255);
        Color32 ecolor_lose=new Color32(255,128,0,255);

        // Hides all items first, so a pop-up still showing from an earlier kong (whose hiding was
        // stopped) is cleared before the new one.
        foreach(GameObject o in fenItem)
            o.SetActive(false);

        // State 1 marks a gain and 2 a loss, each with its own color pair; 0 leaves the item
        // hidden.
        for (int i = 0; i < state.Length; i++)
        {
            if(state[i]==1)
            {
                fenItem[i].SetActive(true);
                fenValue[i].bColor=bcolor_win;
                fenValue[i].eColor=ecolor_win;
            }else if(state[i]==2)
            {
                fenItem[i].SetActive(true);
                fenValue[i].bColor=bcolor_lose;
                fenValue[i].eColor=ecolor_lose;
            }
        }

        yield return new WaitForSeconds(1.5f);
        foreach(GameObject o in fenItem)
            o.SetActive(false);


    }
}
