using UnityEngine;

/// <summary>
/// The hall's top bar: window or full-screen mode.
/// </summary>
public static class UIFrmTop
{
    public static void SetFull(bool full)
    {
        Screen.fullScreen = full;
    }
}
