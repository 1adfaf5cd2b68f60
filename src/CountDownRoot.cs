using UnityEngine;
using UnityEngine.UI;

///<summary>
/// 倒计时入口: shown with its remaining time, counted down each frame and hidden at 0; a tap goes to OnClickEntry
///</summary>
public abstract class CountDownRoot : MonoBehaviour
{
    public Button Entry_btn;
    public Text Time_txt;

    private double m_remainSeconds;
    private bool m_isCounting;

    public void OnRegisterEvents()
    {
        Entry_btn.onClick.AddListener(OnClickEntry);
    }

    public void OnDeregisterEvents()
    {
        Entry_btn.onClick.RemoveListener(OnClickEntry);
    }

    protected abstract void OnClickEntry();

    protected void StartCountDown(bool isShow, double remainSeconds)
    {
        m_remainSeconds = remainSeconds;
        m_isCounting = isShow;
        Entry_btn.gameObject.SetActive(isShow);
        Time_txt.text = TimeUtils.GetFormatCountDownStr(m_remainSeconds);
    }

    private void Update()
    {
        if (!m_isCounting)
        {
            return;
        }
        m_remainSeconds -= Time.deltaTime;
        // The entry hides when the time runs out.
        if (m_remainSeconds <= 0)
        {
            m_isCounting = false;
            Entry_btn.gameObject.SetActive(false);
            return;
        }
        Time_txt.text = TimeUtils.GetFormatCountDownStr(m_remainSeconds);
    }
}
