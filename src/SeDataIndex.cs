/// <summary>
/// Sound effects, in the order of SoundManager's clips: each value indexes its own source.
/// </summary>
public enum SeDataIndex
{
    BUTTON,
    CANCEL,
    SLIDE,
    APPLAUSE,
    SPLASH,
    COIN,
    COIN1,
    COIN2,
    COIN3,
    COIN4,
}
