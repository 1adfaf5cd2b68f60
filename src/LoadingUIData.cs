/// <summary>
/// The loading screen's config from the app.
/// </summary>
public class LoadingUIData
{
    public int text_style;
    public int loading_bar_style;
    public string text;
}
