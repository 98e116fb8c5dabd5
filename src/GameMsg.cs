using UnityEngine;

/// <summary>
/// Sends the mahjong table's requests (command 4) to the server.
/// </summary>
public class GameMsg : MonoBehaviour
{
    static GameMsg self = null;
    public static GameMsg Self
    {
        get { return self; }
    }

    void Awake()
    {
        if (self == null)
        {
            self = this;
        }
    }

    /// <summary>
    /// 4_1: ready (20) or not ready (10) for the next hand.
    /// </summary>
    public void SendMsg_4_1(bool isReady)
    {
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 4, 1);
        msg.WriteDate((byte)(isReady ? 20 : 10));
        MessageManage.SendMessage(msg);
    }

    /// <summary>
    /// 4_9: the piao choice (1 none, 2 and 3 the two offers) under the table's maximum.
    /// </summary>
    public void SendMsg_4_9(byte piaoMax, byte choice)
    {
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 4, 9);
        msg.WriteDate(piaoMax);
        msg.WriteDate(choice);
        MessageManage.SendMessage(msg);
    }

    /// <summary>
    /// 4_21: the operation chosen on a tile (pass goes with tile 0).
    /// </summary>
    public void SendMsg_4_21(PaiOper oper, byte pai)
    {
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 4, 21);
        msg.WriteDate((byte)oper);
        msg.WriteDate(pai);
        MessageManage.SendMessage(msg);
    }

    /// <summary>
    /// 4_100: after the score sheet, update the coins and go back to matching.
    /// </summary>
    public void SendMsg_4_100()
    {
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 4, 100);
        MessageManage.SendMessage(msg);
    }
}
