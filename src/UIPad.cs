using System;
using UnityEngine;

/// <summary>
/// Screen aspect handling: ReSize tells every panel the screen's aspect class so each can scale
/// itself.
/// </summary>
public static class UIPad
{
    public static event Event_ScreenType initScreenEvents;

    /// <summary>
    /// The aspect class of a width and height (either orientation): the nearest of 16:9, 5:3,
    /// 16:10, 3:2 and 4:3, or Maybe_Other when none is within 0.04.
    /// </summary>
    public static ScreenType GetScreenType(int width, int height)
    {
        float r = (float)Math.Max(width, height) / Math.Max(1, Math.Min(width, height));
        float[] ratios = { 16f / 9f, 5f / 3f, 16f / 10f, 3f / 2f, 4f / 3f };
        ScreenType best = ScreenType.Maybe_Other;
        float bestDiff = 0.04f;
        for (int i = 0; i < ratios.Length; i++)
        {
            float d = Math.Abs(r - ratios[i]);
            if (d < bestDiff)
            {
                bestDiff = d;
                best = (ScreenType)i;
            }
        }
        return best;
    }

    public static void ReSize()
    {
        if (initScreenEvents != null)
        {
            initScreenEvents(GetScreenType(Screen.width, Screen.height));
        }
    }
}
