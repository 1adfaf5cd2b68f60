using CfgData;

///<summary>
/// 翻倍卡入口与倒计时
///</summary>
public class DoubleCardRoot : CountDownRoot
{
    public void OnRegisterEvents()
    {
        Entry_btn.onClick.AddListener(OnClickEntry);
    }

    public void OnDeregisterEvents()
    {
        Entry_btn.onClick.RemoveListener(OnClickEntry);
    }

    public void OnRefreshTime(MultipleEnterData data)
    {
        StartCountDown(data.is_show, data.remain_seconds);
    }

    private void OnClickEntry()
    {
        AndroidManager.ClickDoubleCard();
    }
}
