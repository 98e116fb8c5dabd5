using UnityEngine;

/// <summary>
/// An award's details (name, price, picture), opened from its tile in the award window.
/// </summary>
public class UIFrmAwardMore : UIWindows
{
    private static UIFrmAwardMore self;

    public override void OnAwake()
    {
        if (GetType() == typeof(UIFrmAwardMore))
        {
            self = this;
        }
        base.OnAwake();
        BindClose();
    }

    public static void ShowAward(GameAwards award)
    {
        self.Show(award);
    }

    /// <summary>
    /// Fills LabelName, LabelCoin and the picture (while it downloads, none) and opens.
    /// </summary>
    protected void Show(GameAwards award)
    {
        transform.FindChild("LabelName").GetComponent<UILabel>().text = award.strName;
        transform.FindChild("LabelCoin").GetComponent<UILabel>().text = award.strCoin;
        transform.FindChild("imgAward").GetComponent<UITexture>().mainTexture = award.image;
        SetVisible(true, false);
    }
}
