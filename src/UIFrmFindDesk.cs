using UnityEngine;

/// <summary>
/// The find-a-desk window of the room list (shown by UIFrmRoom's desk buttons).
/// </summary>
public class UIFrmFindDesk : UIWindows
{
    public static UIFrmFindDesk self;

    public override void OnAwake()
    {
        self = this;
        base.OnAwake();
        BindClose();
    }
}
