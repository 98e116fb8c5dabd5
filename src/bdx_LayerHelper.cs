/*
 * Sets the "2d" or "3d" layer on a transform and, by recursion, on every descendant; both layer
 * numbers are looked up once by name.
 */
using UnityEngine;

public class bdx_LayerHelper {
	
	private static int Layer2d=LayerMask.NameToLayer("2d");
    private static int Layer3d=LayerMask.NameToLayer("3d");
 
	public static void SetLayer(Transform transform, bool is2d){
		int layerDeck = Layer3d;
		if(is2d) layerDeck = Layer2d;
		transform.gameObject.layer = layerDeck;
		int childC = transform.GetChildCount();
		if(childC > 0){
		   for(int i=0;i<childC;i++){
			   SetLayer(transform.GetChild(i),is2d);
		   }
		}
	}
}
