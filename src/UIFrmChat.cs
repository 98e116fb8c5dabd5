/// <summary>
/// The chat window: sends one chat line (type 2 = an emote's number) to the desk as message 5_1.
/// </summary>
public static class UIFrmChat
{
    public static void SendChatMsg(string msg, byte type, int frmId)
    {
        MessageDate m = new MessageDate();
        MessageManage.InitMessageHead(m, 5, 1);
        m.WriteDate(type);
        m.WriteDate(frmId);
        m.WriteDate(msg, 128);
        MessageManage.SendMessage(m);
    }
}
