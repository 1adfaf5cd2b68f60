using CfgData;

///<summary>
/// 限时活动入口与倒计时
///</summary>
public class LimitTimeActivityRoot : CountDownRoot
{
    public void OnRegisterEvents()
    {
        Entry_btn.onClick.AddListener(OnClickEntry);
    }

    public void OnDeregisterEvents()
    {
        Entry_btn.onClick.RemoveListener(OnClickEntry);
    }

    public void OnRefreshIcon()
    {
        LimitTimeActivityData data = User.Instance.LimitTimeActivityData;
        StartCountDown(data.is_show, data.remain_seconds);
    }

    private void OnClickEntry()
    {
        AndroidManager.ClickLimitTimeActivity();
    }
}
