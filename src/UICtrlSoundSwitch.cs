/*
 * Shows one sound setting as an on/off toggle. OnInitSoundData sets its type, state and label.
 * Each click flips the state, redraws the two state objects and sends the type as an int, together
 * with the new state, to AndroidManager.
 */
using UnityEngine;
using UnityEngine.UI;

///<summary>
/// 声音设置中的一个开关
///</summary>
public class UICtrlSoundSwitch : MonoBehaviour
{
    public Text Name_txt;
    public GameObject On_obj;
    public GameObject Off_obj;
    public Button Switch_btn;

    private ENSoundType m_type;
    private bool m_status;

    private void Awake()
    {
        Switch_btn.onClick.AddListener(OnClickSwitch);
    }

    public void OnInitSoundData(ENSoundType type, bool status)
    {
        m_type = type;
        m_status = status;
        Name_txt.text = GetName(type);
        RefreshStatus();
    }

    private void OnClickSwitch()
    {
        // The local state flips and redraws before the app is told, so the display changes without
        // waiting for any answer.
        m_status = !m_status;
        RefreshStatus();
        AndroidManager.OnSoundConfigClick((int)m_type, m_status);
    }

    private void RefreshStatus()
    {
        On_obj.SetActive(m_status);
        Off_obj.SetActive(!m_status);
    }

    private static string GetName(ENSoundType type)
    {
        switch (type)
        {
            case ENSoundType.enBackGround:
                return "背景音乐";
            case ENSoundType.enGameSound:
                return "游戏音效";
            case ENSoundType.enShock:
                return "震动";
            // Any type other than the three named cases falls back to the prompt tone label.
            default:
                return "提示音";
        }
    }
}
