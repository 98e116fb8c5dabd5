/*
 * Holds shared layout values: a player count of 2, four betting sides, a scatter-state flag,
 * per-axis step offsets, and inspector slots for key points and a prefab.
 */
using UnityEngine;

public class bdx_PaiArr : MonoBehaviour {

    public const int cnPlayerNum = 2;
    public const int onXiazu = 4;//下注方数    
    public const bool flgInitRndPos = true;	// 是否处于随机散牌状态
    public Transform[] KeyPoint;
    public GameObject PrefPai;

    public static readonly Vector3 xoffset = new Vector3(0.3f,0.0f,0.0f);
    public static readonly Vector3 yoffset = new Vector3(0.0f,0.22f,0.0f);
    public static readonly Vector3 zoffset = new Vector3(0.0f,0.0f,0.4f);	
	
}
