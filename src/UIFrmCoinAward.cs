/// <summary>
/// The details of a coin pack (award kind 4): the award detail window's fields.
/// </summary>
public class UIFrmCoinAward : UIFrmAwardMore
{
    private static UIFrmCoinAward self;

    public override void OnAwake()
    {
        self = this;
        base.OnAwake();
    }

    public static new void ShowAward(GameAwards award)
    {
        self.Show(award);
    }
}
