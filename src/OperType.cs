/// <summary>Argument of UIMainOper.ShowGameOper: 2 = ready and leave buttons.</summary>
public enum OperType
{
    SHOW_READY_BTN = 2
}
