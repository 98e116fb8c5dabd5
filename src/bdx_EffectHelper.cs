/*
 * Plays effects from prfEffect. Start replaces entry 0 with a hidden scene copy, which
 * ShowCurrDachu attaches under a given transform and HideCurrDachu hides. ShowEffect spawns a copy
 * of an entry at a position and destroys it after time seconds. ShowJibei uses the array entry
 * itself.
 */
using UnityEngine;

public class bdx_EffectHelper : MonoBehaviour {
	
	public GameObject[] prfEffect;
	
	public Transform[] KeyPoint;

	static bdx_EffectHelper self = null;
	public static bdx_EffectHelper Self{get{return self;}}
	
	void Start () {
		if(self==null){
			self=this;
		}
		int i=0;
		this.prfEffect[i] = Instantiate(prfEffect[i]) as GameObject;
		prfEffect[i].SetActive(false);
	}
	
	public void ShowOperEffect(byte playerIndex){
	}
	//任意时刻 在当前出牌的反面 一直存在的特效
	public void ShowCurrDachu(Transform trans){
		int i=0;
		prfEffect[i].SetActive(true);
		prfEffect[i].transform.parent=trans;
		prfEffect[i].transform.localPosition=Vector3.zero;
		prfEffect[i].transform.localScale=new Vector3(1,1,1);
		prfEffect[i].transform.localRotation=Quaternion.identity;
	}
	
	public void HideCurrDachu(){
		int i=0;
		prfEffect[i].SetActive(false);
	}
	
	public void ShowEffect(bdx_EffectNameIndex eff,Transform trans,float time){
		int i=(int)eff;
		// A time of 0 or less spawns nothing.
		if(time>0){
			GameObject effect=(GameObject)Instantiate(prfEffect[i],trans.position,Quaternion.identity);
			Destroy(effect,time);
		}
	}
	
	public void ShowJibei(byte player,byte index,byte jbcshu){
		// Turning it off before on re-enables the effect even when it is already showing. It sits
		// at y -130 for player 0 and at y 140 for anyone else.
		prfEffect[index].SetActive(false);
		if(player==0){
			prfEffect[index].transform.localPosition=new Vector3(0,-130,0);
		}else{
			prfEffect[index].transform.localPosition=new Vector3(0,140,0);
		}
		prfEffect[index].SetActive(true);
		// Entry 9 also shows jbcshu in its "jiabei/shuzi" label.
		if(index==9){
			Transform jiabei=prfEffect[9].transform.FindChild("jiabei").GetComponent<Transform>();
			UILabel shuzi=jiabei.FindChild("shuzi").GetComponent<UILabel>();
			shuzi.text=jbcshu.ToString();
		}
		bdx_SoundHelper.Self.PlaySound("gangpai",bdx_SoundType.effectSound);
	}
}
