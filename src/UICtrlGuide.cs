/*
 * Drives a hand-pointer guide overlay. ShowUI receives a target position, a guide type and a side
 * flag. ShowGuide hides every panel, then one setup method per type shows the dimmed background,
 * cutout and hand animation that type needs. Tick advances three timers in a fixed order: a
 * countdown that closes the get-money button guide, a delayed destroy that waits for close
 * animations, and a bubble state machine that slides the hand, shows tips and then closes.
 * CloseGuide tears the UI down at once for the button and bubble guides, and for other types plays
 * close clips and lets DestroyTick finish; external close events reach it through DoClosing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Logic;

/// <summary>
/// 引导界面
/// </summary>

public class UICtrlGuide : UICtrlBase
{
    /// <summary>
    /// Type of the guide now on screen. ShowUI compares it with the incoming type, CloseGuide
    /// switches on it, and DestroyUI sets it back to enNone.
    /// </summary>
    private ENGuideType m_curType = ENGuideType.enNone;

    /// <summary>
    /// 气泡引导状态
    /// </summary>
    public enum enBubbleGuideState
    {
        None = 0,           // null
        /// <summary>
        /// FirstLaunch has no timeout in BubbleGuideTick. It ends only through OnClickFullBGBtn or
        /// DoClosing.
        /// </summary>
        FirstLaunch,        // 第一次
        Start,              // 开始状态（可不要）
        Doing,              // 手点击状态
        ShowingTips,        // 显示提示
        Closing,            // 关闭状态
    }
    /// <summary>
    /// 领取福利引导状态
    /// </summary>
    public enum enGetMoneyGuideState
    {
        None = 0,           // null
        Counting,           // 计时状态
    }

    public RectTransform RootRect;
    public GameObject BGRoot_obj;
    public GameObject ReceiveMoneyExtendPanel_obj;
    public GameObject SpecialRoot_obj;
    public RectTransform TopBG_rect;
    public RectTransform BottomBG_rect;
    public RectTransform ReceiveBGTarget_rect;
    public RectTransform DailyMissionBGTarget_rect;
    public Animation BGAni;
    public RectTransform HandRoot_rect;
    /// <summary>
    /// Hand animations by guide: 0 red packet, 1 enLevel, 2 enGetMoney, 3 daily mission. ShowGuide
    /// hides all of them before one is shown, and CloseGuide takes the close clip length from
    /// element 0.
    /// </summary>
    public Animation[] HandGroupAnis;
    public GameObject RedPacketLeftDialog_obj;
    public GameObject RedPacketRightDialog_obj;
    public Button ReceiveBtn;
    public Button DailyMissionBtn;

    #region 获得彩金引导动画
    public GameObject GetMoneyRoot_obj;
    #endregion

    #region 气泡点击引导
    public GameObject FullBG_obj;
    public GameObject BubbleRoot_obj;
    public Animation Bubble_ani;
    /// <summary>
    /// Needs at least three entries. Entries 0 and 1 are the first-launch texts chosen by
    /// m_guideTipTxtIndex, and entry 2 is the delayed tip shown in ShowingTips.
    /// </summary>
    public List<GameObject> BubbleTips_objs;
    public Animation BubbleTip_ani;
    public Button FullBG_btn;
    #endregion

    private const string OPEN_CLIP_NAME = "Anim_UI_HandGuideBlackBG_open";
    private const string CLOSE_CLIP_NAME = "Anim_UI_HandGuideBlackBG_close";
    private const string HAND_OPEN_CLIP_NAME = "Anim_UI_HandGuide_open";
    private const string HAND_CLOSE_CLIP_NAME = "Anim_UI_HandGuide_close";
    /// <summary>
    /// m_switch arms DestroyTick, and m_timer counts up toward m_waitTime. CloseGuide computes
    /// m_waitTime once.
    /// </summary>
    private bool m_switch = false;
    private float m_waitTime;
    private float m_timer;

    private float GET_MONEY_GUIDE_DIALOG_WAIT_TIME = 8f;
    private enGetMoneyGuideState m_getMoneyCurState;
    private float m_getMoneyTimer = 0f;

    /// <summary>
    /// These are defaults only, because OnBubbleGuide overwrites both from BubbleGuideInfoData.
    /// </summary>
    private float m_bubbleTipTime = 15f;
    private float m_bubbleDeadLineTiem = 20f;
    private bool m_tipTxtSwitch = true;
    private int m_guideTipTxtIndex = 1;

    /// <summary>
    /// Start point of the hand's slide on the non-first-launch bubble path. BubbleGuideTick spreads
    /// the distance to m_bubbleTarPos over BUBBLE_GUIDE_HAND_MOVE_TIME.
    /// </summary>
    private Vector3 m_uiOriPos = new Vector3(0, 0, 0);
    private float BUBBLE_GUIDE_HAND_MOVE_TIME = 0.5f;
    private Vector3 m_bubbleTarPos;

    private enBubbleGuideState m_bubbleCurState;
    private float m_bubbleTimer = 0f;
    private float m_bubbleCloseAniLength;

    /// <summary>
    /// Sets the countdown state and restarts its timer. Moving to None also tells listeners to stop
    /// the get-money button animation, which is why ShowUI and CloseGuide change the state through
    /// here.
    /// </summary>
    private void ChangeGetMoneyState(enGetMoneyGuideState state)
    {
        if (state == enGetMoneyGuideState.None)
        {
            EventDispatcher.Notify(GlobalEventsName.Events_OnGetMoneyBtnAniStop);
        }
        m_getMoneyCurState = state;
        m_getMoneyTimer = 0f;
    }

    private void GetMoneyTick()
    {
        if (m_getMoneyCurState == enGetMoneyGuideState.None)
        {
            return;
        }
        // The timer is tested before it is advanced. With an 8-second wait, the guide closes on
        // the first frame after the summed deltas reach 8. CloseGuide then sets the state to None,
        // which ends the ticks.
        if (m_getMoneyTimer >= GET_MONEY_GUIDE_DIALOG_WAIT_TIME)
        {
            CloseGuide();
            return;
        }
        m_getMoneyTimer += Time.deltaTime;
    }

    /// <summary>
    /// Runs the entry action of the new bubble state, then records the state and zeroes
    /// m_bubbleTimer. Every change goes through here, so BubbleGuideTick measures each state from
    /// its entry.
    /// </summary>
    private void ChangeBubbleState(enBubbleGuideState state)
    {
        if (state == enBubbleGuideState.ShowingTips)
        {
            // 显示文字信息
            if (m_tipTxtSwitch)
            {
                // When tip_text_switch is off, nothing is shown or played here, but the state
                // still becomes ShowingTips and later closes on schedule.
                BubbleTips_objs[2].SetActive(true);
                BubbleTips_objs[1].SetActive(false);
                BubbleTips_objs[0].SetActive(false);
                BubbleTip_ani.Play(OPEN_CLIP_NAME);

                AndroidManager.ShowBubbleGuideTip();
            }
        }
        else if (state == enBubbleGuideState.FirstLaunch)
        {
            // 选择对应文字信息
            switch (m_guideTipTxtIndex)
            {
                // guide_tip_text_type 1 shows entry 0 and 2 shows entry 1. Any other value hides
                // all three and skips the Android call. The open clip after the switch plays in
                // every case.
                case 1:

                    // Default
                    BubbleTips_objs[2].SetActive(false);
                    BubbleTips_objs[1].SetActive(false);
                    BubbleTips_objs[0].SetActive(true);

                    AndroidManager.ShowBubbleGuideTip();
                    break;
                case 2:

                    // Simple
                    BubbleTips_objs[2].SetActive(false);
                    BubbleTips_objs[1].SetActive(true);
                    BubbleTips_objs[0].SetActive(false);

                    AndroidManager.ShowBubbleGuideTip();
                    break;
                default:

                    // None
                    BubbleTips_objs[2].SetActive(false);
                    BubbleTips_objs[1].SetActive(false);
                    BubbleTips_objs[0].SetActive(false);
                    break;
            }
            BubbleTip_ani.Play(OPEN_CLIP_NAME);
        }
        else if (state == enBubbleGuideState.Closing)
        {
            // The length is cached so the Closing branch of BubbleGuideTick waits exactly for the
            // clip to end before calling CloseGuide.
            m_bubbleCloseAniLength = Bubble_ani.GetClip(HAND_CLOSE_CLIP_NAME).length;
            Bubble_ani.Play(HAND_CLOSE_CLIP_NAME);
        }
        m_bubbleCurState = state;
        m_bubbleTimer = 0f;
    }

    /// <summary>
    /// Advances the bubble state machine once per frame: Start slides the hand, Doing waits for the
    /// tip delay, ShowingTips waits out the rest of show_during, and Closing waits for the close
    /// clip before CloseGuide.
    /// </summary>
    private void BubbleGuideTick()
    {
        if (m_bubbleCurState == enBubbleGuideState.None)
        {
            return;
        }
        switch (m_bubbleCurState)
        {
            case enBubbleGuideState.Start:
                // Each frame adds (target - origin) * deltaTime / BUBBLE_GUIDE_HAND_MOVE_TIME. At
                // 60 fps with 0.5 s, that is 1/30 of the distance per frame, so the hand arrives
                // in about 30 frames.
                HandRoot_rect.localPosition += (m_bubbleTarPos - m_uiOriPos) / (BUBBLE_GUIDE_HAND_MOVE_TIME / Time.deltaTime);
                // The test uses the time minus one frame, because this frame's step already
                // reaches the end. The hand is then snapped to the exact target to drop
                // accumulated float error.
                if (m_bubbleTimer >= BUBBLE_GUIDE_HAND_MOVE_TIME - Time.deltaTime)
                {
                    ChangeBubbleState(enBubbleGuideState.Doing);
                    HandRoot_rect.localPosition = m_bubbleTarPos;
                }
                break;
            case enBubbleGuideState.Doing:
                if (m_bubbleTimer >= m_bubbleTipTime)
                {
                    ChangeBubbleState(enBubbleGuideState.ShowingTips);
                }
                break;
            case enBubbleGuideState.ShowingTips:
                // The timer restarted when ShowingTips began, so subtracting the tip delay starts
                // Closing show_during seconds after Doing began. With 15 and 20, the tip stays up
                // for 5 seconds.
                if (m_bubbleTimer >= m_bubbleDeadLineTiem - m_bubbleTipTime)
                {
                    ChangeBubbleState(enBubbleGuideState.Closing);
                }
                break;
            case enBubbleGuideState.Closing:
                if (m_bubbleTimer >= m_bubbleCloseAniLength)
                {
                    CloseGuide();
                }
                break;
            case enBubbleGuideState.FirstLaunch:

                break;
        }
        // The delta is added after any state change made this frame, so a newly entered state
        // starts its next tick one deltaTime in.
        m_bubbleTimer += Time.deltaTime;
    }

    /// <summary>
    /// args must hold a Vector3 target, the guide type and a bool side flag, in that order.
    /// Unboxing throws if any slot holds another type.
    /// </summary>
    public override void ShowUI(object[] args)
    {
        base.ShowUI(args);

        // 关闭拦截
        if (m_curType >= 0)
        {
            int newType = (int)args[1];
            // 虚线---->宝箱
            if ((int)m_curType < 100 && newType > 100)
            {
                return;
            }
            // 气泡---->非气泡
            if ((int)m_curType > 100 && newType < 100)
            {
                if (m_bubbleCurState != enBubbleGuideState.None)
                {
                    ChangeBubbleState(enBubbleGuideState.None);
                }
                if (m_getMoneyCurState != enGetMoneyGuideState.None)
                {
                    ChangeGetMoneyState(enGetMoneyGuideState.None);
                }
            }
        }

        m_curType = (ENGuideType)args[1];
        ShowGuide((Vector3)args[0], (ENGuideType)args[1], (bool)args[2]);
    }

    protected override void AddEvents()
    {
        ReceiveBtn.onClick.AddListener(OnClickReceiveBtn);
        DailyMissionBtn.onClick.AddListener(OnClickDailyMissionGuideBtn);
        // Both close events go through DoClosing, so a bubble guide always gets its close
        // animation.
        EventDispatcher.AddListener(GlobalEventsName.Events_CloseGuide, DoClosing);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnReceiveAndroidBackCloseBubbleGuide, DoClosing);

        FullBG_btn.onClick.AddListener(OnClickFullBGBtn);
    }

    /// <summary>
    /// Checks the type stored on User, not m_curType. A bubble guide enters Closing and
    /// BubbleGuideTick destroys it once the clip ends; any other guide closes at once.
    /// </summary>
    private void DoClosing()
    {
        if (User.Instance.GuideType == ENGuideType.en_Bubble)
        {
            ChangeBubbleState(enBubbleGuideState.Closing);
        }
        else
        {
            CloseGuide();
        }
    }

    private void OnClickFullBGBtn()
    {
        // Only the first-launch bubble guide reacts to the full-screen background. It fades the
        // background and then closes through the bubble state machine.
        if (User.Instance.GuideType == ENGuideType.en_Bubble && m_bubbleCurState == enBubbleGuideState.FirstLaunch)
        {
            BGAni.Play(CLOSE_CLIP_NAME);
            ChangeBubbleState(enBubbleGuideState.Closing);
        }
    }

    protected override void RemoveEvents()
    {
        ReceiveBtn.onClick.RemoveListener(OnClickReceiveBtn);
        DailyMissionBtn.onClick.RemoveListener(OnClickDailyMissionGuideBtn);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_CloseGuide, DoClosing);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnReceiveAndroidBackCloseBubbleGuide, DoClosing);

        // Unlike the single-handler removals above, this clears every runtime listener on
        // FullBG_btn.
        FullBG_btn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Resets the delayed destroy and shared widgets, then delegates to one setup method per type.
    /// A type with no case leaves all hands, dialogs and the bubble hidden.
    /// </summary>
    private void ShowGuide(Vector3 targetPos, ENGuideType type, bool isLeft)
    {
        m_timer = 0;
        m_switch = false;

        // The buttons disable themselves when clicked. Re-enabling them here lets each new guide
        // accept one click.
        ReceiveBtn.interactable = true;
        DailyMissionBtn.interactable = true;

        ReceiveMoneyExtendPanel_obj.SetActive(false);
        RedPacketLeftDialog_obj.SetActive(false);
        RedPacketRightDialog_obj.SetActive(false);
        BubbleRoot_obj.SetActive(false);
        for (int i = 0; i < HandGroupAnis.Length; i++)
        {
            HandGroupAnis[i].gameObject.SetActive(false);
        }

        switch (type)
        {
            case ENGuideType.enDailyMission:
                OnDailyMissionGuide(targetPos);
                break;
            case ENGuideType.enGetMoney:
                OnReceiveMoney(targetPos);
                break;
            case ENGuideType.enRedPacket:
                OnRedPackage(targetPos);
                SetRedPacketDialog(isLeft);
                break;
            case ENGuideType.enLevel:
                OnTiled(targetPos);
                break;
            case ENGuideType.en_GetMoneyBtn:
                OnGetMoneyBtn(targetPos);
                break;
            case ENGuideType.en_Bubble:
                OnBubbleGuide(targetPos);
                break;

        }
    }

    /// <summary>
    /// The get-money button and bubble guides are destroyed immediately and hide their Android-side
    /// guides. Every other type plays its close clips and arms DestroyTick.
    /// </summary>
    public void CloseGuide()
    {
        switch (m_curType)
        {
            case ENGuideType.en_GetMoneyBtn:
                ChangeGetMoneyState(enGetMoneyGuideState.None);
                User.Instance.GuideType = ENGuideType.enNone;
                DestroyUI();
                AndroidManager.HideHandGuide();
                break;
            case ENGuideType.en_Bubble:
                // Clearing the symbol makes the next OnBubbleGuide take the sliding-hand path
                // instead of the first-launch one.
                if (User.Instance.GetBubbleGuideSymbol)
                {
                    User.Instance.GetBubbleGuideSymbol = false;
                }
                ChangeBubbleState(enBubbleGuideState.None);
                // Undoes the Events_OnBubbleGuideChangeSorting sent on the first-launch path.
                EventDispatcher.Notify(GlobalEventsName.Events_OnBubbleGuideResetSorting);
                User.Instance.GuideType = ENGuideType.enNone;
                DestroyUI();
                AndroidManager.HideHandGuide();
                AndroidManager.HideBubbleGuide();
                break;
            default:
                // Computed only while m_waitTime is not positive, then reused for every later
                // close. For example, clips of 0.3 s and 0.5 s give a wait of 0.5 s.
                if (m_waitTime <= 0)
                {
                    m_waitTime = Mathf.Max(BGAni.GetClip(CLOSE_CLIP_NAME).length,
                        HandGroupAnis[0].GetClip(HAND_CLOSE_CLIP_NAME).length);
                }
                BGAni.Play(CLOSE_CLIP_NAME);
                for (int i = 0; i < HandGroupAnis.Length; i++)
                {
                    // Only hand groups shown by the current guide play their close clip.
                    if (HandGroupAnis[i].gameObject.activeSelf)
                    {
                        HandGroupAnis[i].Play(HAND_CLOSE_CLIP_NAME);
                    }
                }
                m_timer = 0;
                m_switch = true;
                break;
        }
    }

    /// <summary>
    /// 删除界面
    /// </summary>
    private void DestroyUI()
    {
        // Closes the UI through UIManager and clears m_curType, so later calls see no active
        // guide.
        UIManager.Instance.CloseUI<UICtrlGuide>();
        m_curType = ENGuideType.enNone;
    }

    /// <summary>
    /// Once armed, counts m_timer up to m_waitTime, then disarms itself and calls DestroyUI.
    /// </summary>
    private void DestroyTick()
    {
        if (m_switch)
        {
            if (m_timer >= m_waitTime)
            {
                m_timer = 0;
                m_switch = false;
                DestroyUI();
            }
            else
            {
                m_timer += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// The get-money countdown runs before the destroy timer and the bubble machine each frame.
    /// </summary>
    protected override void Tick()
    {
        GetMoneyTick();
        DestroyTick();
        BubbleGuideTick();
    }

    #region 彩金提现按钮引导
    /// <summary>
    /// 彩金提现按钮引导
    /// </summary>
    /// <param name="v3"></param>
    private void OnGetMoneyBtn(Vector3 v3)
    {
        // Uses no dimmed background. The hand sits at v3, and the guide closes itself after
        // GET_MONEY_GUIDE_DIALOG_WAIT_TIME unless a state change resets the countdown first.
        BGRoot_obj.SetActive(false);
        GetMoneyRoot_obj.SetActive(true);
        HandRoot_rect.localPosition = v3;
        ChangeGetMoneyState(enGetMoneyGuideState.Counting);
    }
    #endregion

    #region 气泡点击引导
    /// <summary>
    /// 气泡引导
    /// </summary>
    /// <param name="v3"></param>
    private void OnBubbleGuide(Vector3 v3)
    {
        // The symbol selects the path, and the four settings set the tip delay, total duration,
        // tip switch and first-launch text for this run.
        bool isInit = User.Instance.GetBubbleGuideSymbol;
        m_bubbleTipTime = User.Instance.BubbleGuideInfoData.tip_show_delay;
        m_bubbleDeadLineTiem = User.Instance.BubbleGuideInfoData.show_during;
        m_tipTxtSwitch = User.Instance.BubbleGuideInfoData.tip_text_switch;
        m_guideTipTxtIndex = User.Instance.BubbleGuideInfoData.guide_tip_text_type;

        if (isInit)
        {
            // First-launch path: full-screen background, no slide, and the state machine parks in
            // FirstLaunch until the background is clicked.
            BGRoot_obj.SetActive(true);
            SpecialRoot_obj.SetActive(false);
            TopBG_rect.gameObject.SetActive(false);
            BottomBG_rect.gameObject.SetActive(false);
            FullBG_obj.SetActive(true);
            BubbleRoot_obj.SetActive(true);
            HandRoot_rect.localPosition = v3;
            EventDispatcher.Notify(GlobalEventsName.Events_OnBubbleGuideChangeSorting);
            ChangeBubbleState(enBubbleGuideState.FirstLaunch);
        }
        else
        {
            // The hand starts at the position GetTiledUIPos returns for 76 and slides to v3 during
            // Start.
            m_uiOriPos = LevelManager.Instance.Map.GetTiledUIPos(RootRect, 76);
            BGRoot_obj.SetActive(false);
            HandRoot_rect.localPosition = m_uiOriPos;
            BubbleRoot_obj.SetActive(true);
            m_bubbleTarPos = v3;

            Bubble_ani.Play(HAND_OPEN_CLIP_NAME);
            ChangeBubbleState(enBubbleGuideState.Start);
        }
    }
    #endregion

    /// <summary>
    /// 每日任务引导
    /// </summary>
    private void OnDailyMissionGuide(Vector3 v3)
    {
        BGRoot_obj.SetActive(true);
        TopBG_rect.gameObject.SetActive(false);
        BottomBG_rect.gameObject.SetActive(true);
        SpecialRoot_obj.SetActive(true);
        FullBG_obj.SetActive(false);
        ReceiveBGTarget_rect.gameObject.SetActive(false);
        DailyMissionBGTarget_rect.gameObject.SetActive(true);

        // The cutout is centred on v3.x with its bottom edge on its anchor. The bottom background
        // starts 2 units below the cutout's top and ends 1000 above its anchor. With a height of
        // 120, the centre is at y 60 and the background begins at 118.
        Vector2 sizeData = DailyMissionBGTarget_rect.sizeDelta;
        DailyMissionBGTarget_rect.anchoredPosition = new Vector2(v3.x, sizeData.y / 2);
        BottomBG_rect.offsetMin = new Vector2(0, sizeData.y - 2);
        BottomBG_rect.offsetMax = new Vector2(0, 1000);
        BGAni.Play(OPEN_CLIP_NAME);
        HandRoot_rect.gameObject.SetActive(true);
        HandRoot_rect.localPosition = v3;
        HandGroupAnis[3].gameObject.SetActive(true);
        HandGroupAnis[3].Play(HAND_OPEN_CLIP_NAME);
    }

    /// <summary>
    /// 彩金提现引导
    /// </summary>
    private void OnReceiveMoney(Vector3 v3)
    {
        BGRoot_obj.SetActive(true);
        TopBG_rect.gameObject.SetActive(false);
        BottomBG_rect.gameObject.SetActive(true);
        SpecialRoot_obj.SetActive(true);
        FullBG_obj.SetActive(false);
        ReceiveBGTarget_rect.gameObject.SetActive(true);
        DailyMissionBGTarget_rect.gameObject.SetActive(false);

        // The cutout hangs below the top inset. With a height of 200 and TopOffset 50, its centre
        // is at y -150 and it spans -50 to -250. The bottom background's top edge is at -245,
        // which is 5 units into the cutout.
        Vector2 sizeData = ReceiveBGTarget_rect.sizeDelta;
        ReceiveBGTarget_rect.anchoredPosition = new Vector2(v3.x, -sizeData.y / 2 - User.Instance.TopOffset);
        BottomBG_rect.offsetMax = new Vector2(0, -(sizeData.y - 5) - User.Instance.TopOffset);
        ReceiveMoneyExtendPanel_obj.SetActive(true);
        BGAni.Play(OPEN_CLIP_NAME);
        HandRoot_rect.gameObject.SetActive(true);
        HandRoot_rect.localPosition = v3;
        HandGroupAnis[2].gameObject.SetActive(true);
        HandGroupAnis[2].Play(HAND_OPEN_CLIP_NAME);
    }

    /// <summary>
    /// 红包引导
    /// </summary>
    private void OnRedPackage(Vector3 v3)
    {
        BGRoot_obj.SetActive(true);
        TopBG_rect.gameObject.SetActive(true);
        BottomBG_rect.gameObject.SetActive(false);
        SpecialRoot_obj.SetActive(false);
        FullBG_obj.SetActive(false);
        // Zero offsets stretch the top background over its whole anchor area.
        TopBG_rect.offsetMax = Vector2.zero;
        TopBG_rect.offsetMin = Vector2.zero;
        BGAni.Play(OPEN_CLIP_NAME);
        HandRoot_rect.gameObject.SetActive(true);
        HandRoot_rect.localPosition = Utils.Get2DRectPos(RootRect, v3);
        HandGroupAnis[0].gameObject.SetActive(true);
        HandGroupAnis[0].Play(HAND_OPEN_CLIP_NAME);
    }

    /// <summary>
    /// isLeft true shows the right dialog and false shows the left, so the dialog is on the side
    /// opposite the flag.
    /// </summary>
    public void SetRedPacketDialog(bool isLeft)
    {
        RedPacketLeftDialog_obj.SetActive(!isLeft);
        RedPacketRightDialog_obj.SetActive(isLeft);
    }

    /// <summary>
    /// 虚线引导
    /// </summary>
    private void OnTiled(Vector3 v3)
    {
        BGRoot_obj.SetActive(true);
        TopBG_rect.gameObject.SetActive(true);
        BottomBG_rect.gameObject.SetActive(false);
        SpecialRoot_obj.SetActive(false);
        FullBG_obj.SetActive(false);
        TopBG_rect.offsetMax = Vector2.zero;
        TopBG_rect.offsetMin = Vector2.zero;
        BGAni.Play(OPEN_CLIP_NAME);
        HandRoot_rect.gameObject.SetActive(true);
        HandRoot_rect.localPosition = Utils.Get2DRectPos(RootRect, v3);
        HandGroupAnis[1].gameObject.SetActive(true);
        HandGroupAnis[1].Play(HAND_OPEN_CLIP_NAME);
    }

    public void OnClickReceiveBtn()
    {
        EventDispatcher.Notify(GlobalEventsName.Events_GuideReceiveBtnClick);
        // Disabled after one notification, so repeated taps send nothing until ShowGuide
        // re-enables it.
        ReceiveBtn.interactable = false;
    }

    public void OnClickDailyMissionGuideBtn()
    {
        EventDispatcher.Notify(GlobalEventsName.Events_GuideDailyMissionBtnClick);
        // Same one-shot rule as the receive button.
        DailyMissionBtn.interactable = false;
    }
}
