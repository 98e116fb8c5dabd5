/// <summary>
/// The screen's aspect class, from the widest to the squarest; Maybe_Other for anything else.
/// </summary>
public enum ScreenType
{
    Maybe_16x9,
    Maybe_5x3,
    Maybe_16x10,
    Maybe_3x2,
    Maybe_4x3,
    Maybe_Other
}
