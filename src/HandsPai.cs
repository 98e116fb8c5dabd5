using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The local player's hand: its tiles (the Majiang children), whether a discard is due, and the
/// highlights and selections the claim buttons and the liangdao choice make on it.
/// </summary>
public class HandsPai : PaiArr
{
    public static readonly Color32 col_Oper = new Color32(255, 230, 120, 255);
    public static readonly Color32 col_Hover = new Color32(200, 230, 255, 255);

    public List<Majiang> MyPaiArr = new List<Majiang>();

    /// <summary>
    /// The player may discard now.
    /// </summary>
    public bool CanChupai;

    /// <summary>
    /// The tile chosen to discard (a click on a raised tile, or the time-out's default).
    /// </summary>
    public Majiang Chosen;

    List<Majiang> marked = new List<Majiang>();

    void Awake()
    {
        MyPaiArr.AddRange(GetComponentsInChildren<Majiang>());
        foreach (Majiang mj in MyPaiArr)
        {
            mj.hand = this;
        }
    }

    /// <summary>
    /// Marks (or unmarks) the hand tiles an operation uses: for a chi the two run tiles besides the
    /// claimed one (pai is the run's lowest), two for a peng, three for an exposed kong, four for
    /// a concealed one, one for an added kong.
    /// </summary>
    public void FindOperPaiChangecol(byte pai, PaiOper oper, bool on)
    {
        List<byte> need = new List<byte>();
        switch (oper)
        {
            case PaiOper.OPER_CHI_L:
                need.AddRange(new byte[] { (byte)(pai + 1), (byte)(pai + 2) });
                break;
            case PaiOper.OPER_CHI_M:
                need.AddRange(new byte[] { pai, (byte)(pai + 2) });
                break;
            case PaiOper.OPER_CHI_R:
                need.AddRange(new byte[] { pai, (byte)(pai + 1) });
                break;
            case PaiOper.OPER_PENG:
                need.AddRange(new byte[] { pai, pai });
                break;
            case PaiOper.OPER_MGANG:
                need.AddRange(new byte[] { pai, pai, pai });
                break;
            case PaiOper.OPER_AGANG:
                need.AddRange(new byte[] { pai, pai, pai, pai });
                break;
            case PaiOper.OPER_BGANG:
            case PaiOper.OPER_PIZI:
            case PaiOper.OPER_LAIZIG:
                need.Add(pai);
                break;
        }
        foreach (Majiang mj in MyPaiArr)
        {
            if (mj.Visible && need.Remove(mj.PaiVal))
            {
                if (on)
                {
                    mj.ChangeColor(col_Oper);
                    marked.Add(mj);
                }
                else if (marked.Remove(mj))
                {
                    mj.ReColor();
                }
            }
        }
    }

    /// <summary>
    /// Undoes every operation mark.
    /// </summary>
    public void FindPaiHuanyuan()
    {
        foreach (Majiang mj in marked)
        {
            mj.ReColor();
        }
        marked.Clear();
    }

    /// <summary>
    /// After the concealed triplets are confirmed: they stay grey and fixed, the discard
    /// candidates are raised and clickable, the rest grey.
    /// </summary>
    public void Anpuenable()
    {
        GameRun run = GameRun.Self;
        foreach (Majiang mj in MyPaiArr)
        {
            if (!mj.Visible)
            {
                continue;
            }
            bool can = !run.Anpu.Contains(mj.PaiVal) && run.Ancandachu.Contains(mj.PaiVal);
            mj.ISelected = can;
            mj.EventsEnable = can;
            if (can)
            {
                mj.ReColor();
            }
            else
            {
                mj.ChangeColor(col_Tingpai);
            }
        }
    }

    /// <summary>
    /// Raises or lowers every tile of one concealed-triplet value.
    /// </summary>
    public void AnpupaiClick(byte pai, bool select)
    {
        foreach (Majiang mj in MyPaiArr)
        {
            if (mj.Visible && mj.PaiVal == pai)
            {
                mj.ISelected = select;
            }
        }
    }

    public void PaiHover(Majiang mj, bool on)
    {
        if (on)
        {
            mj.ChangeColor(col_Hover);
        }
        else if (!marked.Contains(mj))
        {
            mj.ReColor();
        }
    }

    /// <summary>
    /// While concealed triplets are being chosen a click toggles that value. Otherwise, on the
    /// player's turn, the first click raises the tile (and lowers the others) and a click on a
    /// raised tile chooses it.
    /// </summary>
    public void PaiClick(Majiang mj)
    {
        GameRun run = GameRun.Self;
        if (run != null && run.isAnpuing)
        {
            bool sel = !run.Anpu.Contains(mj.PaiVal);
            if (sel)
            {
                run.Anpu.Add(mj.PaiVal);
            }
            else
            {
                run.Anpu.Remove(mj.PaiVal);
            }
            AnpupaiClick(mj.PaiVal, sel);
            return;
        }
        if (!CanChupai)
        {
            return;
        }
        if (mj.ISelected)
        {
            Choose(mj);
            return;
        }
        foreach (Majiang other in MyPaiArr)
        {
            other.ISelected = other == mj;
        }
    }

    /// <summary>
    /// The time-out's choice: the raised tile, else the last (newly drawn) one.
    /// </summary>
    public void ChooseDefault()
    {
        Majiang pick = null;
        foreach (Majiang mj in MyPaiArr)
        {
            if (mj.Visible && mj.EventsEnable && (pick == null || !pick.ISelected))
            {
                pick = mj;
            }
        }
        if (pick != null)
        {
            Choose(pick);
        }
    }

    void Choose(Majiang mj)
    {
        Chosen = mj;
        CanChupai = false;
    }

    /// <summary>
    /// Back to a plain hand: nothing raised, marked, greyed or chosen.
    /// </summary>
    public void Init()
    {
        foreach (Majiang mj in MyPaiArr)
        {
            mj.ISelected = false;
            mj.EventsEnable = true;
            mj.ReColor();
        }
        marked.Clear();
        Chosen = null;
        CanChupai = false;
    }
}
