/// <summary>
/// Resources paths of the prefabs.
/// </summary>
public static class GlobalResPath
{
    public const string UIPath = "Prefabs/UI/";
    public const string UICtrlSoundSwitchPath = "Prefabs/UI/Item/UICtrlSoundSwitch";
}
