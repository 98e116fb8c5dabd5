using UnityEngine;

/// <summary>
/// Loads the hall's text resources (string tables) from Resources.
/// </summary>
public static class HallResHelper
{
    public static TextAsset LoadTexgAsset(string path)
    {
        TextAsset asset = Resources.Load(path) as TextAsset;
        if (asset == null)
        {
            Debug.LogError("text asset not found: " + path);
        }
        return asset;
    }
}
