/*
 * Runs the banker-queue panel. Genxin swaps in a new member list and builds one row per member,
 * and properties and click handlers switch the two buttons and the banker tween. The static
 * instance is set by the first Start to run and is read through Self. ShenZj sends a request only
 * when the local player's coin exceeds the value set through zjmenkan, and otherwise flashes the
 * hint label. Genxin ignores updates while the panel is hidden, so showliebiao must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Banker-queue panel. Self returns the first instance whose Start ran; later instances never
/// replace it.
/// </summary>
public class bdx_Zjliebiao : MonoBehaviour {
	
	public TweenTransform ZhuangjiaMianb;		//庄家动画
	
	/// <summary>
	/// This is the direction passed to ZhuangjiaMianb.Play. Mianb_click toggles it, and ShangZanim
	/// holds it true for two seconds.
	/// </summary>
	private bool ZhuanjiaTween;
	public Transform Showtran;
	public UIGrid grid;
	public UILabel TIshi;
	
	public Transform guiziMianb;
	public Transform[] button;
	public GameObject PrefPai;
	
	/// <summary>
	/// ShenZj compares this value with player 0's coin.
	/// </summary>
	private long Zjmenkan;
	private byte Zhuang;
	private List<bdx_Zjmember> Zjlbiao; 
	private bool showbutt = true;
	
	
	
	
	private static bdx_Zjliebiao zjliebiao = null;
	
	
	
	
	public long zjmenkan{
		set{this.Zjmenkan = value;}
	}
	
	
	public byte Zhuangindex{
		// tiaokong runs only when the index changes, and it runs before the new value is stored.
		set{
			if(this.Zhuang != value)
			   tiaokong(value);
			this.Zhuang = value;
		}
	}
	
	public bool Showbutt{
		set{
			showbutt = value;
			showdzbutt(value);
		}
	}
	
	
	
	
	public static bdx_Zjliebiao Self{
		get{return zjliebiao;}
	}
	
	// Use this for initialization
	void Start () {
		// A later instance never replaces the first one, and nothing here clears it.
		if(zjliebiao == null)
		  zjliebiao = this;
		Showtran.gameObject.SetActive(false);
	}
	
	public void showliebiao(){
		Showtran.gameObject.SetActive(true);
		Showbutt = true;
		guiziMianb.gameObject.SetActive(false);
		// Replays the tween in whatever direction was last used.
		ZhuangjiaMianb.Play(ZhuanjiaTween);
	}
	
	public void Hide(){
		Showtran.gameObject.SetActive(false);
	}
	
	public void Genxin(List<bdx_Zjmember> zjliebiao){
		// While the panel is hidden, the incoming list is dropped and not stored.
		if(Showtran.gameObject.activeSelf){
			int leng = zjliebiao.Count;
			if(leng >= 0){
				if(Zjlbiao != null){
					// The old rows are destroyed and the old list object is emptied before the new
					// list reference is taken.
					foreach(bdx_Zjmember kh in Zjlbiao){					
						Destroy(kh.item);
					}
					Zjlbiao.Clear();
				}
				this.Zjlbiao = zjliebiao;
				StartCoroutine(genxinanim(leng));	
			}

		}
	}
	
	IEnumerator genxinanim(int leng){
		for(int i = 0; i < leng; i++){
			GameObject item = Instantiate(PrefPai) as GameObject;
			item.transform.parent = grid.transform;
			// Rows start at y = 50, 30, 10 and so on; for example, i = 3 gives -10. The grid
			// reposition after one frame rearranges them.
			item.transform.localPosition = new Vector3(0, 50 - 20 * i, 0);
			item.transform.localScale = new Vector3(1, 1, 1);
			Zjlbiao[i].item = item;
			Zjlbiao[i].Bianh = item.transform.FindChild("biaohao").GetComponent<UILabel>();
			Zjlbiao[i].nick = item.transform.FindChild("name").GetComponent<UILabel>();
			Zjlbiao[i].Coin = item.transform.FindChild("coin").GetComponent<UILabel>();
			Zjlbiao[i].Show();
		}
		// Waits one frame before the grid repositions, so that it sees the new children.
		yield return 1;
		
		grid.repositionNow = true;
		
	}
	
	void tiaokong(byte zhuang){
		// Index 0 hides both buttons. Any other index shows only button 0.
		if(zhuang == 0){
			button[0].gameObject.SetActive(false);
			button[1].gameObject.SetActive(false);
		}else{
			button[0].gameObject.SetActive(true);
			button[1].gameObject.SetActive(false);
		}
	}
	
	void showdzbutt(bool isshow){
		if(isshow){
			button[0].gameObject.SetActive(true);
			button[1].gameObject.SetActive(false);
		}else{
			button[1].gameObject.SetActive(true);
			button[0].gameObject.SetActive(false);
		}
	}
	
	void ShenZj(){
		// The coin must be strictly greater than the threshold. Otherwise only the hint animation
		// plays.
		if(Desk.Players[0].m_Coin0 > Zjmenkan){
			byte type = 1;
			bdx_GameMsg.Self.SendMsg_4_4(type, Desk.Players[0].m_Coin0);
		}else{
			playtianim();
		}
	}
	
	public void playtianim(){
		float time = 0.5f;
		float stoptime = 1f;
		StartCoroutine(playanim(time, stoptime, TIshi));
	}
	
	/// <summary>
	/// Fades the label's alpha in over time seconds, holds it for stoptime, then fades it out. With
	/// time 0.5, alpha is about 127 at 0.25 s, and Lerp clamps the final step to 255.
	/// </summary>
	IEnumerator playanim(float time, float stoptime, UILabel tishi){
		
		float val = 0;
		float smoothval = 0;
		float bTime = Time.time;
		
		while(val < time){
			val = Time.time - bTime;
			smoothval = val / time ;
			tishi.bColor = new Color32(255, 123, 84, (byte)Mathf.Lerp(0, 255, smoothval));
			tishi.eColor = new Color32(200, 10, 10, (byte)Mathf.Lerp(0, 255, smoothval));
			yield return 2;
		}
		yield return new WaitForSeconds(stoptime);
		val = 0;
		smoothval = 0;
		bTime = Time.time;
		
		while(val < time){
			val = Time.time - bTime;
			smoothval = val / time ;
			tishi.bColor = new Color32(255, 123, 84, (byte)Mathf.Lerp(255, 0, smoothval));
			tishi.eColor = new Color32(200, 10, 10, (byte)Mathf.Lerp(255, 0, smoothval));
			yield return 2;
		}
		
	}
	
	void showquxiao(){
		byte type = 2;
		bdx_GameMsg.Self.SendMsg_4_4(type, 0);
	}
	
	
	
	public string ReadGetjiqiren(){
		if(Zjlbiao != null){
			List<string> gejiqiren = new List<string>();
			foreach(bdx_Zjmember kh in Zjlbiao){
				// Collects the names of members whose uid exceeds 2000000000. When there are none,
				// or no list exists yet, it returns "0".
				if(kh.uid > 2000000000){
					gejiqiren.Add(kh.name);
				}
			}
			
			if(gejiqiren.Count > 0){
				int leg = gejiqiren.Count;
				// For example, with 3 names and a roll of 47, 47 % 3 picks index 2.
				int indx = UnityEngine.Random.Range(0, 100) % leg;
				return gejiqiren[indx];
			}else
			return "0";
		}else 
			return "0";
		
	}
	
	void Gui_click(){
		if(guiziMianb.gameObject.activeSelf){
			guiziMianb.gameObject.SetActive(false);
		}else{
			guiziMianb.gameObject.SetActive(true);
		}
	}
	
	void Mianb_click(){
		if(ZhuanjiaTween){
			ZhuanjiaTween = false;
			ZhuangjiaMianb.Play(ZhuanjiaTween);
		}
		else{
			ZhuanjiaTween = true;
			ZhuangjiaMianb.Play(ZhuanjiaTween);
		}
	}
	
	public void ZjShuang(){
		// Skips the timed show if the tween is already set forward.
		if(!ZhuanjiaTween){
			StartCoroutine(ShangZanim());
		}
	}
	
	
	IEnumerator ShangZanim(){
		ZhuanjiaTween = true;	
		ZhuangjiaMianb.Play(ZhuanjiaTween);
		yield return new WaitForSeconds(2);
		
		ZhuanjiaTween = false; 
		ZhuangjiaMianb.Play(ZhuanjiaTween);
	}
}

/// <summary>
/// Holds one row's data and its labels. Show writes the text only after Genxin's coroutine has
/// assigned the row object.
/// </summary>
public class bdx_Zjmember{
	public GameObject item;
	public UILabel Bianh;
	public UILabel nick;
	public UILabel Coin;
	
	public int bianhao;
	public string name;
	public int uid;
	public long coin;
	
	public bdx_Zjmember(){
		
	}
	
	public void Show(){
		if(item != null){
			Bianh.text = bianhao.ToString();
			nick.text = name;
			Coin.text = coin.ToString();
		}
	}
}
