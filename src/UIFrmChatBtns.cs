using System.Collections.Generic;

/// <summary>
/// The chat panel's quick lines: formatted chat lines ("[colour]nick:[-]text") waiting to be shown.
/// </summary>
public static class UIFrmChatBtns
{
    private static List<string> chatList = new List<string>();
    public static List<string> ChatList
    {
        get { return chatList; }
    }
}
