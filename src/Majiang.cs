using UnityEngine;

/// <summary>
/// One mahjong tile: its value (shown as the face sprite's name), owner, selection, colour and
/// input. A hand tile passes the pointer to its hand; a picker tile (uiEventsEnable) raises the
/// static ui events instead.
/// </summary>
public class Majiang : MonoBehaviour
{
    public static event Event_Majiang uipaiClick;
    public static event Event_Majiang uipaiMouseIn;
    public static event Event_Majiang uipaiMouseOut;

    /// <summary>
    /// How far a selected tile is raised.
    /// </summary>
    public const float SelectLift = 0.2f;

    public bool uiEventsEnable;
    public HandsPai hand;

    byte paiVal;
    byte owner;
    bool eventEnable = true;
    bool selected;
    bool turnRound;
    int backColorIndex;

    UISprite Face
    {
        get { return GetComponent<UISprite>(); }
    }

    public byte PaiVal
    {
        get { return paiVal; }
        set
        {
            paiVal = value;
            ShowFace();
        }
    }

    /// <summary>
    /// For a picker tile, the index of its entry in MJHelper.CurrOper.
    /// </summary>
    public byte Owner
    {
        get { return owner; }
        set { owner = value; }
    }

    public bool Visible
    {
        get { return gameObject.activeSelf; }
        set
        {
            if (!value)
            {
                ISelected = false;
            }
            gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// Whether the tile takes pointer input; it switches its collider too.
    /// </summary>
    public bool EventsEnable
    {
        get { return eventEnable; }
        set
        {
            eventEnable = value;
            if (collider != null)
            {
                collider.enabled = value;
            }
        }
    }

    public bool ISelected
    {
        get { return selected; }
        set
        {
            if (selected != value)
            {
                selected = value;
                transform.localPosition += new Vector3(0, value ? SelectLift : -SelectLift, 0);
            }
        }
    }

    /// <summary>
    /// Face up (false) or face down (true), showing the back of colour BackColorIndex.
    /// </summary>
    public bool TurnRound
    {
        set
        {
            turnRound = value;
            ShowFace();
        }
    }

    public int BackColorIndex
    {
        set
        {
            backColorIndex = value;
            ShowFace();
        }
    }

    void ShowFace()
    {
        if (Face != null)
        {
            Face.spriteName = turnRound ? "back" + backColorIndex : paiVal.ToString();
        }
    }

    public void ChangeColor(Color32 col)
    {
        if (Face != null)
        {
            Face.color = col;
        }
    }

    public void ReColor()
    {
        ChangeColor(new Color32(255, 255, 255, 255));
    }

    public void G_OnMouseEnter()
    {
        if (!eventEnable)
        {
            return;
        }
        if (uiEventsEnable)
        {
            if (uipaiMouseIn != null)
            {
                uipaiMouseIn(this);
            }
        }
        else if (hand != null)
        {
            hand.PaiHover(this, true);
        }
    }

    public void G_OnMouseDown()
    {
        if (!eventEnable)
        {
            return;
        }
        if (uiEventsEnable)
        {
            if (uipaiClick != null)
            {
                uipaiClick(this);
            }
        }
        else if (hand != null)
        {
            hand.PaiClick(this);
        }
    }

    public void G_OnMouseExit()
    {
        if (!eventEnable)
        {
            return;
        }
        if (uiEventsEnable)
        {
            if (uipaiMouseOut != null)
            {
                uipaiMouseOut(this);
            }
        }
        else if (hand != null)
        {
            hand.PaiHover(this, false);
        }
    }

    // The pointer callbacks: Unity's mouse messages on the collider, NGUI's click and hover.
    void OnMouseEnter()
    {
        G_OnMouseEnter();
    }

    void OnMouseDown()
    {
        G_OnMouseDown();
    }

    void OnMouseExit()
    {
        G_OnMouseExit();
    }

    void OnClick()
    {
        G_OnMouseDown();
    }

    void OnHover(bool isOver)
    {
        if (isOver)
        {
            G_OnMouseEnter();
        }
        else
        {
            G_OnMouseExit();
        }
    }
}
