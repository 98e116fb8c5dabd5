/*
 * Builds two tile walls of 40 tiles each (20 rows by 2 layers) under KeyPoint[0] and KeyPoint[1],
 * starting hidden. Show reveals the wall picked by the banker index. Fapai hides the first visible
 * tiles in order and returns their transforms for dealing. ReConnect rebuilds the state from the
 * number of tiles left.
 */
using UnityEngine;
using System.Collections.Generic;

public class bdx_DeskPai : bdx_PaiArr {
	private const int cnRowNum = 20;
	private const int cnLayerNum = 2;
	
	private List<bdx_Majiang>[] AllPai=new List<bdx_Majiang>[2];
	private Vector3[] allPaiPos=new Vector3[40];
	private byte Zhuang;
	public byte Zhuangindex{
		set{
			Zhuang=value; 
		}
	}
	
	private List<int> PaiIndex=new List<int>();
	
	// Use this for initialization
	void Start () {
		InitAllPos();
		
		for(int i=0;i<2;i++){
			AllPai[i]=new List<bdx_Majiang>();
			for (int row = 0; row < cnRowNum; row ++) {
				for (int layer = 0; layer < cnLayerNum; layer ++) {
					// Row-major with two layers per row: row 3, layer 1 is slot 7.
					int index = row * 2 + layer;
					
					GameObject pai = Instantiate(PrefPai) as GameObject;
				    pai.transform.parent=KeyPoint[i];
					pai.transform.localPosition = allPaiPos[index];
					pai.transform.localRotation=Quaternion.identity;
					bdx_Majiang p = pai.GetComponent<bdx_Majiang>();
					p.LocalPos = p.transform.localPosition;
					p.Visible=false;
					AllPai[i].Add(p);
				}
			}
		}
	}
	
	private void InitAllPos(){
		for (int row = 0; row < cnRowNum; row ++) {
			for (int layer = 0; layer < cnLayerNum; layer ++) {
				int index = row * 2 + layer;
				// Rows step back along xoffset and layers stack along yoffset, plus a random shift
				// of up to 3% of zoffset; both walls share these positions.
				allPaiPos[index] = - xoffset * row + yoffset * layer;
				allPaiPos[index] += zoffset * (Random.Range(-1f,1f)) * 0.03f;
			}
		}
	}
	public void Init(){
		foreach(List<bdx_Majiang> Paiarr in AllPai){
			foreach(bdx_Majiang pai in Paiarr){
				pai.Init();
			}
		}
	}
	
	public void Show(){
		foreach(bdx_Majiang pai in AllPai[Zhuang]){
			pai.Visible=true;
		}
	}
	
	public void ReConnect(byte zhuangIdx, int num)
	{
		Zhuang = zhuangIdx;
		Show();
		// Example: 30 tiles left means 10 are hidden again.
		int fangdao = 40 - num;
		Fapai(fangdao);
	}
	
	/// <summary>
	/// Returns fewer than num transforms if the wall runs out of visible tiles.
	/// </summary>
	public List<Transform> Fapai(int num){
		int index=0;
		List<Transform> trans=new List<Transform>();
		foreach(bdx_Majiang pai in AllPai[Zhuang]){
			if(index>=num){
				return trans;
			}
			if(pai.Visible){
				trans.Add(pai.transform);
				pai.Visible=false;
				index++;
			}
		}
		return trans;
	}
	
	public void SetBackColor(int index){
		foreach(List<bdx_Majiang> Paiarr in AllPai){
			foreach(bdx_Majiang pai in Paiarr){
				pai.BackColorIndex=index;
			}
		}
	}
}
