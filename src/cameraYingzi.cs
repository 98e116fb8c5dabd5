/*
 * Renders its camera with one replacement shader for every object, clearing to the background
 * color only during that camera's own render.
 */
using UnityEngine;

public class cameraYingzi : MonoBehaviour
{
    public Camera currC;
    public Shader shader;

    void OnPreRender()
    {
        currC.clearFlags = CameraClearFlags.Color;
        currC.SetReplacementShader(shader, string.Empty);
    }
    void OnPostRender()
    {
        currC.clearFlags = CameraClearFlags.Nothing;
    }

}
