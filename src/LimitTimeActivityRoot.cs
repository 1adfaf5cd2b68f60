/*
 * Passes the limited-time activity's show flag and remaining seconds from User into the inherited
 * countdown, and reports entry clicks to AndroidManager.
 */
using CfgData;

///<summary>
/// 限时活动入口与倒计时
///</summary>
public class LimitTimeActivityRoot : CountDownRoot
{
    public void OnRefreshIcon()
    {
        LimitTimeActivityData data = User.Instance.LimitTimeActivityData;
        StartCountDown(data.is_show, data.remain_seconds);
    }

    protected override void OnClickEntry()
    {
        AndroidManager.ClickLimitTimeActivity();
    }
}
