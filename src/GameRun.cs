using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mahjong table's round state that the table widgets read and change: the local hand, the
/// liangdao (declared hand) and anpu (concealed triplet) choice, and the stake multiplier.
/// </summary>
public class GameRun : MonoBehaviour
{
    static GameRun self = null;
    public static GameRun Self
    {
        get { return self; }
    }

    public HandsPai playerHandsPai;
    public MJHelper mjHelper = new MJHelper();

    /// <summary>
    /// Per seat (0 = local player): has declared liangdao.
    /// </summary>
    public bool[] Liangdao = new bool[3];
    public List<byte> Anpu = new List<byte>();
    public List<byte> canAnpu = new List<byte>();
    public List<int> Ancandachu = new List<int>();
    public bool canhu;
    public bool canliangdao;
    public bool isliangpaiing;
    public bool isAnpuing;

    /// <summary>
    /// The room's wealth multiplier on the base stake.
    /// </summary>
    public int CaifuPower = 1;

    void Awake()
    {
        if (self == null)
        {
            self = this;
        }
    }

    /// <summary>
    /// The discard countdown ran out: the default tile is chosen for the player.
    /// </summary>
    public void DaojishiOver()
    {
        if (playerHandsPai.CanChupai)
        {
            playerHandsPai.ChooseDefault();
        }
    }

    /// <summary>
    /// Clears the round: no operations, no declaration, a plain hand.
    /// </summary>
    public void G_Init()
    {
        for (int i = 0; i < Liangdao.Length; i++)
        {
            Liangdao[i] = false;
        }
        Anpu.Clear();
        canAnpu.Clear();
        Ancandachu.Clear();
        canhu = false;
        canliangdao = false;
        isliangpaiing = false;
        isAnpuing = false;
        MJHelper.CurrOper.Clear();
        MJHelper.IsAskingHu = false;
        MJHelper.flgIsZahu = false;
        MJHelper.dianpao = false;
        playerHandsPai.Init();
    }
}
