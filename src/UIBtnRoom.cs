/// <summary>
/// Holds the image button, collider, background, icon sprites and labels of one room slot, plus the
/// tip text shown for it.
/// </summary>
public class UIBtnRoom
{
    public string RoomTip;

    public UIImageButton roomImgBtn;
    public UnityEngine.BoxCollider roomBoxCollider;

    public UISprite roomBackGround;

    public UISprite roomImgBei;
    public UISprite roomImgBuFengDing;

    public UILabel roomLable;
    public UILabel roomDesc;
    public UILabel RoomDiJin;
}
