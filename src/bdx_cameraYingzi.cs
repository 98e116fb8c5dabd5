/*
 * Makes the camera clear to a solid color and render everything with the replacement shader, then
 * resets clearing to Nothing after the render.
 */
using UnityEngine;

public class bdx_cameraYingzi : MonoBehaviour {
	
	public Camera currC;
	public Shader shader;
	
	
	void OnPreRender(){
		currC.clearFlags = CameraClearFlags.SolidColor;
		
		currC.SetReplacementShader(shader, string.Empty);
		
	}
	
	void OnPostRender(){
		currC.clearFlags = CameraClearFlags.Nothing;
	}
}
