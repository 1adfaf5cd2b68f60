/*
 * Feeds the multiple-enter flag and remaining seconds into the shared countdown entry, and reports
 * a tap to the app.
 */
using CfgData;

///<summary>
/// 翻倍卡入口与倒计时
///</summary>
public class DoubleCardRoot : CountDownRoot
{
    public void OnRefreshTime(MultipleEnterData data)
    {
        StartCountDown(data.is_show, data.remain_seconds);
    }

    protected override void OnClickEntry()
    {
        AndroidManager.ClickDoubleCard();
    }
}
