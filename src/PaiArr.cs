using UnityEngine;

/// <summary>
/// Base of the components that hold rows of tiles.
/// </summary>
public class PaiArr : MonoBehaviour
{
    /// <summary>
    /// Grey for tiles that may not be chosen now.
    /// </summary>
    public static readonly Color32 col_Tingpai = new Color32(128, 128, 128, 255);
}
