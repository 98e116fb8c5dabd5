/*
 * Loads textures from Resources on first use and caches them in two byte-keyed dictionaries, one
 * for mj and one for Cm. The mj cache stores each key twice: the plain path under the key, and the
 * path with an n suffix under key + 100. GetMJRes chooses between the two by isNormal. Both
 * getters return null for a key that is not cached. ChinestString loads a text asset without
 * caching it.
 */
using UnityEngine;
using System.Collections.Generic;

public class bdx_ResHelper : MonoBehaviour {
    private static Dictionary<byte, Texture> MjRes = new Dictionary<byte,Texture>();
    private static Dictionary<byte, Texture> CmRes = new Dictionary<byte, Texture>();

    private static readonly byte[] mjkey = { 1, 2, 3, 4, 5, 6, 7, 10, 11, 12, 13, 14, 15, 16, 17, 18, 21, 22, 23, 24, 25, 26, 27, 28, 29, 32, 33, 34, 35, 36, 37, 38, 39, 40, 46, 47, 48, 49, 50, 51, 52, 53 };
    private static readonly byte[] cmkey = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };
    private static bool mjInited = false;
    private static bool cmInited = false;

    
    private static void InitMjRes()
    {
        if (!mjInited)
        {
            
            foreach (byte key in mjkey)
            {
                string pathFlat = key.ToString();
                // The largest key is 53, so key + 100 reaches at most 153. It fits in a byte and
                // can never equal a plain key.
                byte negKey = (byte)(key + 100);
                string pathNeg = key.ToString() + "n";
                // Dictionary.Add throws on a duplicate key, so the init flag is what stops a
                // second pass from adding the same keys again.
                MjRes.Add(key, Resources.Load("mjTexture/" + pathFlat) as Texture);
                MjRes.Add(negKey, Resources.Load("mjTexture/" + pathNeg) as Texture);
            }
            mjInited = true;
        }
    }
    private static void InitCmRes()
    {
        if (!cmInited)
        {
            foreach (byte key in cmkey)
            {
                string pathFlat = key.ToString();
                CmRes.Add(key, Resources.Load("CmTexture/" + pathFlat) as Texture);
            }
            cmInited = true;
        }
    }

    //测试使用。随机生成麻将牌信息
    public static byte TestRandomPai()
    {
        int index = UnityEngine.Random.Range(0, 10000);
        // The random value is reduced modulo the table length, 42 here, so the result is always a
        // listed key.
        index = index % mjkey.Length;
        return mjkey[index];
    }

    public static Texture GetMJRes(byte val, bool isNormal)
    {
        InitMjRes();
        if (isNormal)
        {
            // When isNormal is true the n variant is returned; for example, val 5 becomes 105,
            // which was loaded from mjTexture/5n.
            val += 100;
        }
        if (MjRes.ContainsKey(val))
        {
            return MjRes[val];
        }
        return null;
    }

    public static Texture GetCmRes(byte val)
    {
        InitCmRes();
        if (CmRes.ContainsKey(val))
        {
            return CmRes[val];
        }
        return null;
    }


    public static TextAsset ChinestString()
    {
        TextAsset textAsset = Resources.Load("Chinese/chineseString") as TextAsset;
        if (textAsset == null)
        {
            // The failure is only logged, and null is still returned to the caller.
            Debug.LogError(" load Chinese/chineseString  false");
        }
        return textAsset;
    }
}
