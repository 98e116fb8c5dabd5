/// <summary>
/// The safe box's withdraw panel: the deposit panel's fields, sending 2_42.
/// </summary>
public class UISafeboxTakeMoney : UISafeboxSaveMoney
{
    private static UISafeboxTakeMoney self;

    protected override byte Scmd
    {
        get { return 42; }
    }

    protected override void OnAwake()
    {
        self = this;
    }

    public static new void SetShowFouce()
    {
        self.Focus();
    }
}
