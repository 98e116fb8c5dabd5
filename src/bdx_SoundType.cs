/// <summary>
/// Sound channels of bdx_SoundHelper; each value indexes its AudioSource in targets, and channel 0
/// is the background music.
/// </summary>
public enum bdx_SoundType
{
    backSound = 0,
    deskSound,
    playerSound,
    effectSound,
    chatSound,
    uiSound,
}
