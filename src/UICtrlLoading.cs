/*
 * Shows the startup loading screen. StartLoading picks the launch text, then reads an optional
 * JSON config from AndroidManager to choose a tip layout and bar style. Tick eases the fill toward
 * 0.98 and, for the new bar style, moves a red-packet marker with it. The end-loading event closes
 * the screen, while a game-status failure only stops and hides the bar.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UICtrlLoading : UICtrlBase
{
    public GameObject Root;
    public GameObject ProgressRoot;
    public GameObject Loading;
    public Image Progress;
    public RectTransform MainRect;
    public RectTransform RedPack_rect;
    public GameObject RedPackGroup_obj;
    public GameObject State1;
    public GameObject State2;
    public Text State1_Tip_txt;
    public Text State2_Tip_txt;
    public GameObject Launch_text;
    public GameObject Launch_text_glod;
    public Button RightAgeBtn;

    /// <summary>
    /// Marker travel at full fill, so x = 950 * fillAmount; a fill of 0.5 puts it at 475.
    /// </summary>
    private const float REDPACKET_MOVE_MAX_DIS = 950f;

    private bool m_IsStart = false;
    private LoadingBarType m_type = LoadingBarType.Old;
    /// <summary>
    /// Lets Tick skip the position write when the fill has not changed since the last frame.
    /// </summary>
    private float m_lastFillAmount = 0;
    private LoadingUIData m_loadingUIData;

    protected override void AddEvents()
    {
        RightAgeBtn.onClick.AddListener(OnClickRightAge);
        EventDispatcher.AddListener(GlobalEventsName.Events_EndLoading, EndLoading);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_GameStatusFailure, GameStatusFailure);
    }

    protected override void RemoveEvents()
    {
        RightAgeBtn.onClick.RemoveListener(OnClickRightAge);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_EndLoading, EndLoading);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_GameStatusFailure, GameStatusFailure);
    }

    public override void ShowUI(object[] args)
    {
        base.ShowUI(args);

        m_IsStart = false;
        Progress.fillAmount = 0;
        StartLoading();
    }

    private void OnClickRightAge()
    {
        AndroidManager.ClickRightAgeIcon();
    }

    private void StartLoading()
    {
        m_IsStart = true;
        Progress.fillAmount = 0;

        Root.SetActive(true);
        Loading.SetActive(true);
        Progress.gameObject.SetActive(true);
        ProgressRoot.SetActive(true);
        
        // Flavor id 2 shows the alternate launch text, and any other id shows the default.
        if (AndroidManager.GetFlavorId() == 2)
        {
            Launch_text_glod.SetActive(true);
            Launch_text.SetActive(false);
        }
        else
        {
            Launch_text.SetActive(true);
            Launch_text_glod.SetActive(false);
        }

        string uiConfig = AndroidManager.GetLoadingUiConfig();
        // With an empty config, the tip states, marker and m_type keep whatever they were before.
        if (!string.IsNullOrEmpty(uiConfig))
        {
            m_loadingUIData = JsonConvertHelper.Convert<LoadingUIData>(uiConfig);
            Debug.Log(string.Format("ForTest : <text_style> : {0}, <loading_bar_style> : {1}, <text> : {2}", m_loadingUIData.text_style, m_loadingUIData.loading_bar_style, m_loadingUIData.text));
            // text_style 1 uses State1 and any other value uses State2. Likewise,
            // loading_bar_style 1 keeps the plain bar, and anything else resets the marker to x 0
            // and makes Tick move it.
            switch (m_loadingUIData.text_style)
            {
                case 1:
                    State1.SetActive(true);
                    State2.SetActive(false);
                    State1_Tip_txt.text = m_loadingUIData.text;
                    break;
                default:
                    State1.SetActive(false);
                    State2.SetActive(true);
                    State2_Tip_txt.text = m_loadingUIData.text;
                    break;
            }
            switch (m_loadingUIData.loading_bar_style)
            {
                case 1:
                    RedPackGroup_obj.SetActive(false);
                    ChangeType(LoadingBarType.Old);
                    break;
                default:
                    RedPack_rect.anchoredPosition = new Vector2(0f, 0);
                    RedPackGroup_obj.SetActive(true);
                    ChangeType(LoadingBarType.New);
                    break;
            }
        }
    }

    public void ChangeType(LoadingBarType type)
    {
        m_type = type;
    }

    public void EndLoading()
    {
        // Resetting m_type stops the marker updates before the UI closes.
        m_IsStart = false;
        m_type = LoadingBarType.Old;

        UIManager.Instance.CloseUI<UICtrlLoading>();
    }

    /// <summary>
    /// Leaves the screen open but freezes the fill and hides the bar objects.
    /// </summary>
    public void GameStatusFailure()
    {
        m_IsStart = false;
        Loading.gameObject.SetActive(false);
        Progress.gameObject.SetActive(false);
        ProgressRoot.SetActive(false);
    }

    protected override void Tick()
    {
        if (m_IsStart)
        {
            // Lerp with t = 2 * deltaTime covers that share of the remaining gap each frame, so
            // the bar approaches 0.98 without reaching it. At 60 fps, the first frame from 0 fills
            // about 0.033.
            Progress.fillAmount = Mathf.Lerp(Progress.fillAmount, 0.98f, Time.deltaTime * 2f);
        }

        if (m_type == LoadingBarType.New)
        {
            if (m_lastFillAmount != Progress.fillAmount)
            {
                RedPack_rect.anchoredPosition = new Vector2(REDPACKET_MOVE_MAX_DIS * Progress.fillAmount, 0f);
            }
            m_lastFillAmount = Progress.fillAmount;
        }
    }
}
