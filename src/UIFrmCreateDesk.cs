using UnityEngine;

/// <summary>
/// The create-a-desk window of the room list (shown by UIFrmRoom's desk buttons).
/// </summary>
public class UIFrmCreateDesk : UIWindows
{
    public static UIFrmCreateDesk self;

    public override void OnAwake()
    {
        self = this;
        base.OnAwake();
        BindClose();
    }
}
