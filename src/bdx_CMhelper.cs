/*
 * Shows a bet as chips in one of three pots and later sends a pot's chips to the winner. Start
 * numbers the pot children, creates one chip list per pot and stores each pot's starting position.
 * Pot numbers passed in from outside run 1 to 3: caici[potindex] is the pot itself, and per-pot
 * arrays are read at potindex-1. showcm works out how much a pot has grown and splits that amount
 * into chips. Showcmanim shuffles the chips, and the Playshowanim coroutine spawns them. Suanfen
 * sends a pot's chips to the banker or to mypos. init destroys the chips and resets the shared
 * state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class bdx_CMhelper : MonoBehaviour {
	//底池 3个
	public static readonly Color32 col_1=new Color32(170,170,170,225);
	public static readonly Vector3 size_0=new Vector3(0.9f,1f,0.9f);
	public static readonly Vector3 size_1=new Vector3(0.9f,1f,0.9f);
	
	public static readonly Color32 col_2=new Color32(170,170,170,225);
	public static readonly Vector3 size_2=new Vector3(0.9f,1f,0.9f);
	
	public static readonly Color32 col_3=new Color32(170,170,170,225);
	public static readonly Vector3 size_3=new Vector3(0.9f,1f,0.9f);
	
	public const int potnum=3;
	public const int potcmnum=80;
	
	/// <summary>
	/// Element 0 is the root that holds children pot0..pot2 and is shown or hidden as a whole;
	/// elements 1..3 are the pot transforms that the chips are parented to.
	/// </summary>
	public Transform[] caici;
	
	public GameObject PrefPai;
	
	public Transform[] playcmpos;
	public Transform mypos;
	public Transform zhuangjiapos;
	
	private byte Zhuang;
	/// <summary>
	/// The banker index is also read by Suanfen; when it is 0 the pot root is turned 180 degrees
	/// about Y, otherwise it keeps the identity rotation.
	/// </summary>
	public byte Zhuangindex{
		set{
			Zhuang=value;
			if(value==0){
				caici[0].rotation=Quaternion.Euler(new Vector3(0,180f,0));
			}else{
				caici[0].rotation=Quaternion.Euler(new Vector3(0,0,0));
			}
		}
	}
	
	private static bdx_CMhelper self=null;
	public static bdx_CMhelper Self{get{return self;}}
	
	/// <summary>
	/// The amount per pot already shown as chips, so showcm only spawns chips for the part that is
	/// new.
	/// </summary>
	private long[] Shanbacoin=new long[potnum];
	
	/// <summary>
	/// Denominations in ascending order; suancm returns position+1 as the chip number, so the first
	/// entry is chip number 1.
	/// </summary>
	private int[] Allcm=new int[]{10,20,50,100,200,500,1000,2000,5000,10000,20000,50000,
		200000};
	private Vector3[] allpotPos=new Vector3[potnum];
	private List<bdx_Couma>[] Allpotcm=new List<bdx_Couma>[potnum];
	 
	/// <summary>
	/// Depth counter per pot: each chip gets the next value so it draws over earlier chips;
	/// potmoveto sets it back to 0.
	/// </summary>
	private int[] cen=new int[potnum];
	
	#region 初始化
	void Start () {
		if(self==null){
			self=this;
		}
		string tmp="pot";
		// The lists must exist before showcm or playcm runs, and the saved local positions are
		// what init restores.
		for(byte i=0;i<potnum;i++){
			cen[i]=0;
			bdx_Pot pot=caici[0].FindChild(tmp+i.ToString()).GetComponent<bdx_Pot>();
			pot.Potbianhao=(byte)(i+1);
			ALLpot.Add(pot);
			Allpotcm[i]=new List<bdx_Couma>();
			allpotPos[i]=caici[i+1].localPosition;
			Shanbacoin[i]=0; 
		}
		caici[0].gameObject.SetActive(false);
	}
	
	public void showpot(){
		caici[0].gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Clears every pot's chip objects and totals, but keeps the cen depth counters.
	/// </summary>
	public void init(){
		foreach(List<bdx_Couma> AllPotcm in Allpotcm){
			foreach(bdx_Couma potcm in AllPotcm){
				Destroy(potcm.imt);
			}
		}
		for(int i=0;i<potnum;i++){
			Allpotcm[i]=new List<bdx_Couma>();
			caici[i+1].localPosition=allpotPos[i];
			Shanbacoin[i]=0; 
		}
	}
	
	public void Hide(){
		caici[0].gameObject.SetActive(false);
	}
	#endregion 初始化
	
	#region 刷新底池值
	/// <summary>
	/// Drops the oldest chip once the list holds more than potcmnum; it runs before each Add, so a
	/// pot keeps at most 81 chips.
	/// </summary>
	public void Hide(List<bdx_Couma> potcm){
		if(potcm.Count>potcmnum){
			bdx_Couma cm=potcm[0]; 
			potcm.RemoveAt(0);
			Destroy(cm.imt);
		}
	}
	
	private List<bdx_Pot> ALLpot=new List<bdx_Pot>();
	/// <summary>
	/// coin is the pot total and playcoin is left out of it. Example: coin 150, playcoin 20,
	/// already shown 100 gives 30, so chips worth 30 are spawned and the stored total becomes 130.
	/// The stored total grows even when the difference is 9 or less and no chips appear.
	/// </summary>
	public void showcm(byte potindex,long coin,long playcoin,bool isneedanim){
		if(coin>9){
			long chabie=coin-playcoin-Shanbacoin[potindex-1];
			if(chabie>9){
				Showcmanim(potindex,chabie,isneedanim);
			}
			Shanbacoin[potindex-1]+=chabie; 
		}
	}
	private void Showcmanim(byte potindex,long coin,bool isneedanim){
		//如果有筹码 就播放飞筹码动画
		long tmpcoin=coin;
		List<byte> ChuanjianCm=new List<byte>();
		// Splits the amount greedily with suancm and subtracts each group's value from cmval;
		// amounts of 9 or less are dropped.
		while(tmpcoin>9){
			Vector2 indexgeng=suancm(tmpcoin);
			byte cmbianhao=(byte)indexgeng.x;
			int count=(int)indexgeng.y;
			for(int i=0;i<count;i++){
				ChuanjianCm.Add(cmbianhao);
			}
			long gengcm=count*(bdx_UIbuttHelper.Self.cmval(cmbianhao));
			tmpcoin-=gengcm;
		}
		int num=ChuanjianCm.Count;
		byte tmpindex=0;
		// Each slot is swapped with a random slot anywhere in the list, so the denominations do
		// not appear in sorted order.
		for(int i=0;i<num;i++){
			int index=Random.Range(0, num);
			tmpindex=ChuanjianCm[i];
			ChuanjianCm[i]=ChuanjianCm[index];
			ChuanjianCm[index]=tmpindex;
		} 
		StartCoroutine(Playshowanim(potindex,ChuanjianCm,isneedanim));
	}
	
	IEnumerator Playshowanim(byte potindex, List<byte> ChuanjianCm,bool isneedanim){
		int leng=Allpotcm[potindex-1].Count;
		int len=ChuanjianCm.Count;
		// With animation the chips are spread over about one second: 4 chips come 0.25 s apart.
		float time=(float)(1.0/len);
		int i=0;
		while(i<len){
			GameObject tmp=Instantiate(PrefPai) as GameObject;
			tmp.transform.parent=caici[potindex];
			tmp.transform.localPosition=InitAllPos(leng);
			tmp.transform.rotation=Quaternion.Euler(new Vector3(0f,range(potindex),0));
			bdx_Couma cm=tmp.GetComponent<bdx_Couma>();
			cm.Cmbhao=ChuanjianCm[i];
			cm.Cen=cen[potindex-1]++;
			Hide(Allpotcm[potindex-1]);
			Allpotcm[potindex-1].Add(cm);
			if(isneedanim){
				Transform topos=cm.transform;
				// The destination is the chip's own transform, read when the move starts, so the
				// chip jumps to the player's chip spot and slides back to its random place in the
				// pot.
				cm.MoveTo(playcmpos[potindex-1],topos,0.3f);
				yield return new WaitForSeconds(time);
				bdx_SoundHelper.Self.PlaySound("xiazu",bdx_SoundType.deskSound);
			}
			i++;
		}
		yield return 2;
	}
	
	/// <summary>
	/// Scans from the largest denomination down and returns (position+1, how many fit) for the
	/// first one that fits once. Example: 370 gives (5,1) for 200. Below 10 it returns (0,0).
	/// </summary>
	private Vector2 suancm(long coin){
		Vector2 index=new Vector2(0,0);
		int leng=Allcm.Length;
		for(int i=leng-1;i>-1;i--){
			int val=(int)(coin/Allcm[i]);
			if(val>0){
				index=new Vector2(i+1,val);
				return index;
			}
		}
		return index;
	}
	#endregion 刷新底池值
	/// <summary>
	/// Spawns one chip of the given number, flown in from mypos over 0.5 s; unlike showcm it leaves
	/// Shanbacoin unchanged.
	/// </summary>
	public void playcm(byte potindex,byte cmbianhao){

		int leng=Allpotcm[potindex-1].Count;
		GameObject tmp=Instantiate(PrefPai) as GameObject;
		tmp.transform.parent=caici[potindex];
		tmp.transform.localPosition=InitAllPos(leng);
		tmp.transform.rotation=Quaternion.Euler(new Vector3(0f,range(potindex),0));
		bdx_Couma cm=tmp.GetComponent<bdx_Couma>();
		cm.Cmbhao=cmbianhao;
		cm.Cen=cen[potindex-1]++;
		cmshuxin(cm);
		Hide(Allpotcm[potindex-1]);
		Allpotcm[potindex-1].Add(cm);
		Transform topos=cm.transform;
		cm.MoveTo(mypos,topos,0.5f);
		bdx_SoundHelper.Self.PlaySound("xiazu",bdx_SoundType.deskSound);
	}
	
	/// <summary>
	/// A random Y angle between -60 and 60 degrees for pots 1 to 3, and 0 for any other index.
	/// </summary>
	private float range(byte index){
		float tmp=0;
		if(index==1){
			tmp=Random.Range(-60f,60f);
		}else if(index==2){
			tmp=Random.Range(-60f,60f);
		}else if(index==3){
			tmp=Random.Range(-60f,60f);
		}
		return tmp;
	}
	
	private void cmshuxin(bdx_Couma cm){

	}
	
	private Vector3 InitAllPos(int leng){
		// Random spot in the pot's local plane: x in ±1.3, z in ±0.5, y 0.
		float x=Random.Range(-1300f,1300f)/1000f;
		float z=Random.Range(-500f,500f)/1000f;
		float y=0;
		return new Vector3(x,y,z);
	}
	#region 算赢了筹码 进入玩家
	public void Suanfen(byte potindex,byte type){
		Transform potTransfrom = caici[potindex];
		
		Transform toTran;
		// type 1 goes to mypos when the banker index is 0 and to the banker seat otherwise; any
		// other type goes the opposite way.
		if(Zhuang==0){
			if(type==1){
				toTran=mypos;
			}else{
				toTran=zhuangjiapos;
			}
		}else{
			if(type==1){
				toTran=zhuangjiapos;
			}else{
				toTran=mypos;
			}
		}
		
		StartCoroutine(potmoveto(Allpotcm[potindex-1],toTran,2.0f));
	}
	
	/// <summary>
	/// Sends the chips out over time and stops early once the game leaves the G_XIAZU state. Each
	/// pass sends up to (elapsed/time)*count more chips, waiting a frame after each one. Each chip
	/// flies to Totran over 0.3 s, and the chips stay in the list.
	/// </summary>
	IEnumerator potmoveto(List<bdx_Couma> potcm,Transform Totran,float time){
		int leng=potcm.Count;
		int index=0;
		float val=0;
		float smoothval=0;
		float bTime = Time.time;
		while(val<time&&bdx_GameRun.Self.CurrGameState==bdx_GameState.G_XIAZU){
			val=Time.time-bTime;
			smoothval=val/time;
			int num=0; 
			num=(int)(smoothval*leng);
			for(int i=0;i<num;i++){
				if(index<leng&&potcm[index]!=null){
					Transform formtran=potcm[index].transform;
					potcm[index].MoveTo(formtran,Totran,0.3f);
					yield return 2;
				}
				index++;
			}
			yield return 10;
		}
		for(byte i=0;i<potnum;i++){
			cen[i]=0;
		}
		yield return 2;
	}
	#endregion 算赢了筹码 进入玩家
}
