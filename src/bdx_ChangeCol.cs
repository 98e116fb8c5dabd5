/*
 * Gives static access to the AllMesh array by index through the instance that ran Start first.
 */
using UnityEngine;

public class bdx_ChangeCol : MonoBehaviour {

	public Mesh[] AllMesh;
	static bdx_ChangeCol self=null;
	public static bdx_ChangeCol Self{get{return self;}}
	void Start () {
		if(self==null){
			self=this;
		}
	}
	
	public static Mesh GetMesh(int index){
		return self.AllMesh[index];
	}
}
