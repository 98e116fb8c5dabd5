/*
 * Lets each clickable pot report mouse input through four static events that carry the pot as
 * sender. The Unity mouse callbacks raise an event only when EventsEnable is set and a handler is
 * attached. Setting isxuanzhong changes the tint alpha of the pot's material to mark it as
 * selected.
 */
using UnityEngine;
/// <summary>
/// Events
/// </summary>
/// <param name="sender">Who is the emitter of this event.</param>

public delegate void bdx_PotEvents(bdx_Pot sender);

public class bdx_Pot : MonoBehaviour 
{
    public Renderer PaiRender;

    /// <summary>
    /// These events are static, so one subscription hears every pot. Handlers tell pots apart by
    /// the sender, for example by its Potbianhao.
    /// </summary>
    public static event bdx_PotEvents PotClick;
    public static event bdx_PotEvents PotMouseUp;
    public static event bdx_PotEvents PotMouseIn;
    public static event bdx_PotEvents PotMouseOut;        
    
    private bool ISxuanzhong;
    public bool isxuanzhong
    {
        set
        {
            ISxuanzhong = value;
            if (value)
            {
                // A selected pot uses tint alpha 80 and an unselected one uses 20. Reading
                // renderer.material gives this renderer its own material instance, so other pots
                // keep their tint.
                PaiRender.material.SetColor("_TintColor", new Color32(255,255,255, 80));
            }
            else
            {
                PaiRender.material.SetColor("_TintColor", new Color32(255, 255, 255, 20));
            }
        }
    }

    /// <summary>
    /// The public field and the Potbianhao property read and write the same value.
    /// </summary>
    public byte potbiaohao;
    public byte Potbianhao
    {
        get { return potbiaohao; }
        set
        {
            potbiaohao = value;
        }
    }

    public bool EventsEnable = true;

    /// <summary>
    /// Setting EventsEnable to false silences all four callbacks for this pot without touching the
    /// static subscriptions.
    /// </summary>
    void OnMouseDown()
    {
	    if (EventsEnable && (PotClick != null))
	    {
            PotClick(this);
	    }
    }
    void OnMouseUp()
    {
        if (EventsEnable && (PotMouseUp != null))
        {
            PotMouseUp(this);
        }
    }
    void OnMouseEnter()
    {
        if (EventsEnable && (PotMouseIn != null))
        {
            PotMouseIn(this);
        }
    }

    void OnMouseExit()
    {
        if (EventsEnable && (PotMouseOut != null))
        {
            PotMouseOut(this);
        }
    }
}
