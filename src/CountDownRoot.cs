using UnityEngine;
using UnityEngine.UI;

///<summary>
/// 倒计时入口: shown with its remaining time, counted down each frame and hidden at 0
///</summary>
public class CountDownRoot : MonoBehaviour
{
    public Button Entry_btn;
    public Text Time_txt;

    private double m_remainSeconds;
    private bool m_isCounting;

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
