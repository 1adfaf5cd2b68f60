/// <summary>
/// Sound settings switches; 0 is the settings panel itself.
/// </summary>
public enum ENSoundType
{
    enBackGround = 1,
    enGameSound,
    enShock,
    enPromptSound,
}
