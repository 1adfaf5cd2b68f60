/// <summary>
/// Names the two loading bar styles; as enum values Old is 0 and New is 1.
/// </summary>
public enum LoadingBarType
{
    Old,
    New,
}
