/*
 * Runs the in-game HUD overlay: AddEvents wires button clicks and dispatcher events, and most
 * handlers read the matching data block from User.Instance or LevelManager.Instance, then show,
 * hide or fill the related widgets. Most clicks do not change local state; they go out through
 * AndroidManager, and later events bring back the data to display. Tick drives five flag-and-timer
 * pairs (guide close, welfare tip close, red packet rain countdown, bonus collect panel, delayed
 * hand) that finish work started by the event handlers. OnEnterGame has to run before the HUD is
 * visible, because it applies the top offset, reports icon screen positions and hands fly targets
 * to LevelManager. RemoveEvents undoes every registration made in AddEvents.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using CfgData;

/// <summary>
/// Two level-info layouts live side by side, chosen by GameStatusData.is_new_ui: the old one shows
/// a fill bar and a score/target text, and the new one shows a three-star weighted slider.
/// </summary>
public class UICtrlGame : UICtrlBase
{
    /// <summary>
    /// ShowFloatTreasureBox rewinds this clip to normalized time 0 before playing it, so each new
    /// appearance of the box starts from the first frame.
    /// </summary>
    const string BOX_FLY_CLIP_NAME = "Anim_boxfly";
    /// <summary>
    /// Base anchored y of the top group before the device TopOffset is subtracted; with a TopOffset
    /// of 40 the group lands at -63 - 40 = -103.
    /// </summary>
    const float TOP_GROUP_ORI_Y_POS = -63f;
    /// <summary>
    /// Shifted by the same TopOffset as the top group, so the vertical gap between the two groups
    /// stays at 315.03 units on every device.
    /// </summary>
    const float MIDDLE_GROUP_ORI_Y_POS = -378.03f;

    /// <summary>
    /// Hidden by ShowUI and OnQuitGame and shown only at the end of OnEnterGame, after every label
    /// on it has been filled.
    /// </summary>
    public GameObject Root;
    public Button Head;

    public Button TreasureBox;
    /// <summary>
    /// OnShowWeakGuide reparents the hand under this rect for enWeak_TreasureBox and sets its local
    /// position to zero, so the hand follows the box.
    /// </summary>
    public RectTransform TreasureBox_rect;

    /// <summary>
    /// Old-UI marker for a met level target; OnEnterGame hides it for each level and
    /// OnBlockerDestroy turns it on once LevelManager reports success.
    /// </summary>
    public GameObject TargetSuccess;
    public Image SliderProgress;
    public Image SliderHighLightProgress;
    public Text CurLevel_Text;
    public Text CurLevelTargetScore_txt;
    public Text AllLevel_txt;
    public Text Progress_txt;

    /// <summary>
    /// Together with CoinIconRect, RedPacketFlyStart, NewScoreFly_trans and PiggyFlyEnd_rect, its
    /// world position is handed to LevelManager in OnEnterGame as a start or end point for the fly
    /// animations.
    /// </summary>
    public RectTransform CoinFlyStart;
    public RectTransform CoinIconRect;

    public Button Coin;
    public Text Coin_Text;
    public Text MoneyCoin_Text;
    /// <summary>
    /// For coin strings longer than seven characters, OnGetGameStatus and RefreshCoinValue widen
    /// this text and CoinGroup_rect by 18 units per extra character.
    /// </summary>
    public RectTransform CoinTxt_rect;
    public RectTransform CoinGroup_rect;
    /// <summary>
    /// Target of the enGetMoney guide that OnRedPacketGuide opens; its position is measured
    /// relative to RootRect.
    /// </summary>
    public RectTransform CoinBtn_rect;

    public RectTransform RedPacketFlyStart;

    public GameObject RedPacketRoot;
    public Button RedPacket;
    public Text RedPacket_Text;


    public Button NewuserWelfare;
    public GameObject NewuserWelfareRoot;

    public Button Task;
    /// <summary>
    /// Position source for the daily mission guide that OnShowDailyTaskGuide opens.
    /// </summary>
    public RectTransform Task_rect;

    private int m_headWidth = 88;
    private int m_headHeight = 88;
    public RawImage HeadImg;

    /// <summary>
    /// Common reference frame: all guide and hand positions are converted into RootRect's local
    /// space through Utils.Get2DRectPos before they are used.
    /// </summary>
    public RectTransform RootRect;

    public RectTransform SliderRect;
    
    public Text NewuserWelfareNum_txt;
    public GameObject NewuserWelfareGuide;
    public Text NewuserWelfareTargetTips_txt;
    public RectTransform NewuserWelfareTargetTipsTxt_rect;
    public RectTransform NewuserWelfareTargetTips_rect;
    public GameObject NewuserWelfareTargetTips;
    public GameObject NewuserWelfareGuideRoot_obj;
    public GameObject NewuserWelfareBG_obj;
    public Image NewuserWelfareBG_img;
    public Image NewuserWelfareSircle_img;
    public Animation NewuserWelfareGuide_ani;
    public Animation NewuserWelfareGuideBGChange_ani;
    public Animation NewuserWelfareGuideSircleChange_ani;


    public GameObject NewuerWelfareCanReceiveRoot_obj;
    public GameObject NewuerWelfareCanReceiveRoot_obj_new;
    public Text NewuerWelfareCanReceiveRoot_txt_new;
    public Animation NewuerWelfareTask_ani;
    public GameObject NewuerWelfareTaskRoot_obj;

    public RectTransform TopGroup_rect;
    public RectTransform MiddleGroup_rect;
    public Animation TreasureBoxAni;

    const string NEWUSERWELFARE_GUIDE_OPEN_CLIP_NAME = "Anim_UI_NewerWelfareGuideImg_open";
    const string NEWUSERWELFARE_GUIDE_CLOSE_CLIP_NAME = "Anim_UI_NewerWelfareGuideImg_close";
    const string NEWUSERWELFARE_TASK_OPEN_CLIP_NAME = "Anim_UI_ActivityStartTips_open";
    const string NEWUSERWELFARE_TASK_CLOSE_CLIP_NAME = "Anim_UI_ActivityStartTips_close";
    const string NEWUSERWELFARE_GUIDE_BGCHANGE_CLIP_NAME = "Anim_UI_NewerWelfare_GuideBG_Change";
    /// <summary>
    /// Flag, elapsed time and target time for closing the welfare guide: CloseGuide arms them with
    /// the close clip's length, and Tick hides the guide roots once the elapsed time reaches that
    /// length.
    /// </summary>
    bool m_timerSwitch;
    float m_timer;
    float m_waitTime;

    /// <summary>
    /// Same pattern for the welfare task tip; when this timer runs out, Tick hides the tip and also
    /// opens the welfare page through AndroidManager.
    /// </summary>
    bool m_tasktimerSwitch;
    float m_tasktimer;
    float m_taskwaitTime;

    /// <summary>
    /// Dim overlay color with alpha 160/255, about 0.63; NewUserWelfare writes it back to the guide
    /// background and circle images each time the guide opens.
    /// </summary>
    Color m_oriColor = new Color(0, 0, 0, 160f / 255f);

    //red packge rain 
    public GameObject RedPackageRain_Root_obj;
    public Button RedPackageRain_Click_btn;
    public GameObject RedPackageRain_ReceiveSignal_obj;
    public GameObject RedPackageRain_TimeCount_obj;
    public Text RedPackageRain_TimeCount_txt;
    /// <summary>
    /// Red packet rain countdown: the remaining seconds are held as a double and are reduced by
    /// frame time in Tick until they drop below zero.
    /// </summary>
    bool m_RedPacketRainTimecountSwitch;
    double m_RedPacketTotolSeconds;

    //lottery
    public GameObject Lottery_Root_obj;
    public Button Lottery_Click_btn;

    //get money
    public GameObject ReceiveCoin_Root_obj;
    public Button ReceiveCoin_btn;

    //lucky box
    public GameObject LuckyBox_obj;
    public Button LuckyBox_btn;
    public GameObject LuckyBoxCorner_obj;
    public Text LuckyBoxCorner_txt;

    //bonus dogs
    private bool m_isFirstLaunch = true;
    public GameObject BonusDogsEntrance_obj;
    public Button BonusDogsEntrance_btn;
    public GameObject BonusDogsCollectAni_obj;
    public Text BonusDogsEntranceValue_txt;
    public Text BonusDogsCollectAniProgress_txt;
    public Image BonusDogsCollectAniProgress_img;
    public Animation BonusDogsCollectAni_ani;
    /// <summary>
    /// The bonus collect panel stays open for m_bonusDogsWaitTime seconds, 3 by default, counted
    /// again from zero on every OnShowBonusDogsCollectAni call.
    /// </summary>
    float m_bonusDogsWaitTimer;
    bool m_bonusDogsSwitch;
    float m_bonusDogsWaitTime = 3;
    const string BONUSDOGS_OPEN_CLIP_NAME = "Anim_bonusdogs_open";
    const string BONUSDOGS_CLOSE_CLIP_NAME = "Anim_bonusdogs_close";

    /// <summary>
    /// 是否适配下移过
    /// </summary>
    public bool IsAlreadyAdapt
    {
        // True after OnEnterGame or OnRedPacketGuide has applied the TopOffset shift; both check
        // the flag so the shift is applied only once.
        get
        {
            return m_isAlreadyAdapt;
        }
    }

    public bool IsAlreadyShowFirstGuide
    {
        get
        {
            return m_isAlreadyShowGuide;
        }
    }

    /// <summary>
    /// The args are ignored and only Root is hidden; the HUD becomes visible later, through
    /// OnEnterGame.
    /// </summary>
    public override void ShowUI(object[] args)
    {
        Root.SetActive(false);
    }

    /// <summary>
    /// Every click and dispatcher listener added here has its removal in RemoveEvents, so a
    /// listener added here needs its removal there as well.
    /// </summary>
    protected override void AddEvents()
    {
        Head.onClick.AddListener(OnClickHead);
        TreasureBox.onClick.AddListener(OnClickTreasureBox);
        RedPacket.onClick.AddListener(OnClickRedPacket);
        NewuserWelfare.onClick.AddListener(OnClickNewuserWelfare);
        Task.onClick.AddListener(OnClickTask);
        Coin.onClick.AddListener(OnClickCoinBtn);
        RedPackageRain_Click_btn.onClick.AddListener(OnClickRedPackageRain);
        Lottery_Click_btn.onClick.AddListener(OnClickLotteryBtn);
        ReceiveCoin_btn.onClick.AddListener(OnClickReceiveCoinBtn);
        LuckyBox_btn.onClick.AddListener(OnClickLuckyBox);
        BonusDogsEntrance_btn.onClick.AddListener(OnClickBonusDogsBtn);
        LuckyBag_btn.onClick.AddListener(OnClickLuckyBag);
        SoundSetting.onClick.AddListener(OnClickSoundSetting);
        SoundSetting_Screen.onClick.AddListener(OnClickSoundSettingScreen);

        EventDispatcher.AddListener(GlobalEventsName.Events_EnterGame, OnEnterGame);
        EventDispatcher.AddListener(GlobalEventsName.Events_ReLoadingGame, OnReLoadingGame);
        EventDispatcher.AddListener(GlobalEventsName.Events_CloseGuide, CloseGuide);
        EventDispatcher.AddListener(GlobalEventsName.Events_DestroyBlokcer, OnBlockerDestroy);

        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_ShowFloatTreasureBox, ShowFloatTreasureBox);
        EventDispatcher.AddListener<long>(GlobalEventsName.Events_Receive_RefreshCoinValue, RefreshCoinValue);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_CashRedPacket, CashRedPacket);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_NewUserWelfare, NewUserWelfare);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_RemoveNewUserWelfare, RemoveNewUserWelfare);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_GameStatus, OnGetGameStatus);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnLoadNextLevel, OnLoadNextLevel);

        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_HideRedPacketRain, HideRedPacketRain);
        EventDispatcher.AddListener<int>(GlobalEventsName.Events_Receive_OnRedPacketRain, OnRedPacketRain);
        EventDispatcher.AddListener<bool>(GlobalEventsName.Events_Receive_ShowLotteryState, ShowLotteryState);

        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnReceiveCoinBtnShow, OnReceiveCoinBtnShow);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnReceiveCoinBtnHide, OnReceiveCoinBtnHide);

        EventDispatcher.AddListener<float>(GlobalEventsName.Events_Receive_OnBonusDogsEntrance, OnShowBounsDogsBtn);
        EventDispatcher.AddListener<float>(GlobalEventsName.Events_Receive_OnBonusDogsCollectAni, OnShowBonusDogsCollectAni);
        EventDispatcher.AddListener(GlobalEventsName.Events_Recerve_OnHideBonusDogsEntrance, OnHideBonusDogsEntrance);

        EventDispatcher.AddListener(GlobalEventsName.Events_GuideReceiveBtnClick, GuideReceiveMoneyBtnClick);
        EventDispatcher.AddListener(GlobalEventsName.Events_GuideDailyMissionBtnClick, GuideDailyMissionBtnClick);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_ShowDailyTaskGuide, OnShowDailyTaskGuide);

        EventDispatcher.AddListener(GlobalEventsName.Events_OnWeakGuideChecked, OnWeakGuideChecked);
        EventDispatcher.AddListener<int>(GlobalEventsName.Events_Receive_OnRefreshTaskCount, OnRefreshDailyMissionIconCorner);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnShowHandGuide, OnShowHandWeakGuide);
        //get money bubble
        EventDispatcher.AddListener<string, int>(GlobalEventsName.Events_Receive_OnAddBubbleEvent, OnAddBubbleEvent);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnLuckyBagEvent, OnReceiveLuckyBagEvent);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnLimitTimeActivityEvent, OnReceiveLimitTimeActivity);
        
        // The child components are optional: each one is initialised only when it is assigned, and
        // RemoveEvents and CloseUI tear down the same ones under the same null checks.
        if (GetmoneyOptimizeMono != null)
        {
            GetmoneyOptimizeMono.Init();
        }
        if (LimitTimeActMono != null)
        {
            LimitTimeActMono.OnRegisterEvents();
        }
        //rank system
        EventDispatcher.AddListener<double>(GlobalEventsName.Events_Receive_RefreshRedPacketValue, RefreshRedPacketValue);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnGetSoundConfigEvent, OnGetSoundConfig);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnGetRankInfoEvent, OnReceiveRankSystemEvent);
        RankSystem_RankPanel_Btn.onClick.AddListener(OnClickRankSystem);
        //new ui
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnRefreshDailyChestEvent, OnRefreshDailyChestEvent);
        //double card
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnMultipleEnterEvent, OnReceiveMultipleEnterEvent);
        if (DoubleCardMono != null)
        {
            DoubleCardMono.OnRegisterEvents();
        }
        //red packge
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnReceiveUpgradeRedPacket, OnReceiveUpgradeRedPackage);
        if (RedPackageMono != null)
        {
            RedPackageMono.Init();
        }
        //piggy bank
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnShowStorageCoinBubbleEvent, OnReceivePiggyDialogEvent);
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_OnShowCollectStorageCoinAnimEventData, OnReceivePiggyFlyCoinEvent);
        if (PiggyRoot != null)
        {
            PiggyRoot.Init();
        }
        //get money animator stop
        EventDispatcher.AddListener(GlobalEventsName.Events_OnGetMoneyBtnAniStop, OnCloseGetMoneyAni);
        //new ui bubble guide
        EventDispatcher.AddListener(GlobalEventsName.Events_OnBubbleGuideChangeSorting, OnBubbleGuide);
        EventDispatcher.AddListener(GlobalEventsName.Events_OnBubbleGuideResetSorting, OnBubbleGuideDone);
    }

    /// <summary>
    /// Prepares the HUD for a level: it adapts the layout once, reports icon screen positions to
    /// the Android side, fills the level labels for the active UI mode, and only then shows Root
    /// and passes the fly targets to LevelManager.
    /// </summary>
    public void OnEnterGame()
    {
        if (!m_isAlreadyAdapt)
        {
            // Moves both groups down by the device TopOffset; m_isAlreadyAdapt stops a second
            // entry from shifting them again.
            TopGroup_rect.anchoredPosition = new Vector2(0, TOP_GROUP_ORI_Y_POS - User.Instance.TopOffset);
            MiddleGroup_rect.anchoredPosition = new Vector2(0, MIDDLE_GROUP_ORI_Y_POS - User.Instance.TopOffset);
            m_isAlreadyAdapt = true;
        }

        // The screen point has its origin at the bottom left, so y is subtracted from
        // Screen.height; for example, on a 1920-high screen y = 1800 is sent as 120.
        Vector2 curPos = Camera.main.WorldToScreenPoint(CoinIconRect.position);
        curPos.y = Screen.height - curPos.y;
        AndroidManager.SetCoinIconPosition((int)curPos.x, (int)curPos.y);

        Vector2 piggyPos = Camera.main.WorldToScreenPoint(PiggyRoot.PiggyRoot_rect.position);
        piggyPos.y = Screen.height - piggyPos.y;
        AndroidManager.SetStorageIconPosition((int)piggyPos.x, (int)piggyPos.y);

        // The bubble root is placed from a map position computed against MiddleGroup_rect, which
        // has to be adapted first, and that is why this comes after the shift above.
        BubbleRootMono.InitBubbleRoot(LevelManager.Instance.Map.GetTiledTopUIPos(MiddleGroup_rect));
        TargetSuccess.SetActive(false);

        // The new UI resets the star slider to empty for the level, while the old UI sets the fill
        // bars straight to the current ratio.
        if (User.Instance.GameStatusData.is_new_ui)
        {
            NewCurrentLevel_txt.text = User.Instance.MaxLevel.ToString();
            NewCurrentScore_txt.text = LevelManager.Instance.CurLevelCore.ToString();
            RankSystem_CurrentLevel_txt.text = User.Instance.MaxLevel.ToString();
            RankSystem_CurrentScore_txt.text = LevelManager.Instance.CurLevelCore.ToString();
            
            ResetProgressBar();
        }
        else
        {
            // The fill ratio is total score over target; 150 out of 300 gives 0.5 on both the
            // normal and the highlight bar, and the text reads "150/300".
            float value = (float)(User.Instance.AllCore) / (float)(LevelManager.Instance.CurLevelTargetCore);
            SliderProgress.fillAmount = value;
            SliderHighLightProgress.fillAmount = value;
            CurLevel_Text.text = User.Instance.MaxLevel.ToString();
            CurLevelTargetScore_txt.text = LevelManager.Instance.CurLevelTargetCore.ToString();
            Progress_txt.text = string.Format("{0}/{1}", User.Instance.AllCore, LevelManager.Instance.CurLevelTargetCore);
        }
        

        Root.SetActive(true);

        // These world positions are read after Root is shown and the groups are moved, so
        // LevelManager gets the final on-screen places.
        LevelManager.Instance.OnReceiveSliderRectPos(GetWorldPos(SliderRect), GetWorldPos(CoinFlyStart),
            GetWorldPos(CoinIconRect), GetWorldPos(RedPacketFlyStart), NewScoreFly_trans.position, GetWorldPos(PiggyFlyEnd_rect));
    }

    public void OnReLoadingGame()
    {
        // Clearing the cached texture lets the next OnGetGameStatus download the head icon again.
        m_curUserHeadIcon = null;
    }

    public void OnGetGameStatus()
    {
        string headUrl = User.Instance.GameStatusData.head_image_url;
        // A download starts only when there is a URL and no icon is cached yet, so repeated status
        // events do not fetch the image again.
        if (!string.IsNullOrEmpty(headUrl) && m_curUserHeadIcon == null)
        {
            var downLoad = new InterceptableEnumerator(DownLoadHeadIcon(headUrl));
            // If the coroutine throws, the whole status handler runs again, which restarts the
            // download while the icon is still null and fills the status fields a second time.
            downLoad.RegisterCatchBlock((Exception e) =>
            {
                OnGetGameStatus();
            });
            // The coroutine is started on AppFacade.Instance rather than on this controller.
            AppFacade.Instance.StartCoroutine(downLoad);
        }

        // MaxLevel must be set before RefreshInfoGroupDisplay, which reads it for the level
        // labels.
        User.Instance.MaxLevel = User.Instance.GameStatusData.highest_level;
        RefreshInfoGroupDisplay();
        string coin = User.Instance.GameStatusData.coin_value.ToString();
        Coin_Text.text = coin;
        SetMoneyTxt(User.Instance.GameStatusData.coin_value);

        // Example: "123456789" has 9 characters, so the text becomes 154 + 36 = 190 wide and the
        // group 378 + 36 = 414; only lengths above seven change the sizes here.
        int count = coin.Length;
        if (count > 7)
        {
            CoinTxt_rect.sizeDelta = new Vector2(154 + 18 * (count - 7), 84);
            CoinGroup_rect.sizeDelta = new Vector2(378 + 18 * (count - 7), 94);
        }
        // While the enGetMoney guide is pending, every status refresh opens it again.
        if (User.Instance.GuideType == ENGuideType.enGetMoney)
        {
            OnRedPacketGuide();
        }
    }

    /// <summary>
    /// Converts coins to an approximate amount at 10000 coins per yuan, dropping anything below 100
    /// coins: 12345 gives "≈1.23元", 10500 gives "≈1.05元", 21000 gives "≈2.1元" and 20000 gives
    /// "≈2元".
    /// </summary>
    public void SetMoneyTxt(int coinCount)
    {
        // The shared builder is cleared on each call, so text from an earlier call never carries
        // over.
        builder.Clear();
        builder.Append("≈");
        int yuan = coinCount / 10000;
        coinCount -= yuan * 10000;
        int jiao = coinCount / 1000;
        coinCount -= jiao * 1000;
        int fen = coinCount / 100;
        // A zero jiao with a non-zero fen falls to the last branch and still prints both digits,
        // for example "1.05".
        if (jiao == 0 && fen == 0)
        {
            builder.Append(yuan);
            builder.Append("元");
        }
        else if (jiao != 0 && fen == 0)
        {
            builder.Append(yuan);
            builder.Append(".");
            builder.Append(jiao);
            builder.Append("元");
        }
        else
        {
            builder.Append(yuan);
            builder.Append(".");
            builder.Append(jiao);
            builder.Append(fen);
            builder.Append("元");
        }
        MoneyCoin_Text.text = builder.ToString();
    }

    /// <summary>
    /// Downloads the avatar as a readable texture; the using declaration disposes the request when
    /// the coroutine finishes.
    /// </summary>
    private IEnumerator DownLoadHeadIcon(string url)
    {
        using UnityWebRequest request = new UnityWebRequest(url);
        DownloadHandlerTexture texDl = new DownloadHandlerTexture(true);
        request.downloadHandler = texDl;
        yield return request.SendWebRequest();
        // On a network or HTTP error nothing is assigned, so HeadImg keeps its current texture and
        // color and m_curUserHeadIcon stays null.
        if (!request.isNetworkError && !request.isHttpError)
        {
            // Only the downloaded texture is kept and shown.
            m_curUserHeadIcon = texDl.texture;
            HeadImg.texture = m_curUserHeadIcon;
            HeadImg.color = Color.white;
        }
    }

    public void OnQuitGame()
    {
        Root.SetActive(false);
    }

    /// <summary>
    /// Acts only while the guide root is active; the close, background and circle clips play
    /// together, and Tick hides the roots after the length of the guide close clip.
    /// </summary>
    public void CloseGuide()
    {
        if (NewuserWelfareGuideRoot_obj.activeSelf)
        {
            NewuserWelfareGuide_ani.Play(NEWUSERWELFARE_GUIDE_CLOSE_CLIP_NAME);
            NewuserWelfareGuideBGChange_ani.Play(NEWUSERWELFARE_GUIDE_BGCHANGE_CLIP_NAME);
            NewuserWelfareGuideSircleChange_ani.Play(NEWUSERWELFARE_GUIDE_BGCHANGE_CLIP_NAME);
            m_waitTime = NewuserWelfareGuide_ani.GetClip(NEWUSERWELFARE_GUIDE_CLOSE_CLIP_NAME).length;
            m_timer = 0;
            m_timerSwitch = true;
        }
    }

    /// <summary>
    /// Each timer block runs only while its flag is set; the two welfare timers advance by
    /// Time.fixedDeltaTime, while the rain countdown and the later helpers use Time.deltaTime.
    /// </summary>
    protected override void Tick()
    {
        if (m_timerSwitch)
        {
            // The check comes before the increment, so the guide is hidden on the first tick on
            // which the elapsed time has already reached the clip length.
            if (m_timer >= m_waitTime)
            {
                NewuserWelfareGuideRoot_obj.SetActive(false);
                NewuserWelfareBG_obj.SetActive(false);
                m_timer = 0;
                m_timerSwitch = false;
            }
            m_timer += Time.fixedDeltaTime;
        }

        if (m_tasktimerSwitch)
        {
            if (m_tasktimer >= m_taskwaitTime)
            {
                NewuerWelfareTaskRoot_obj.SetActive(false);
                AndroidManager.GoToNewUserWelfarePage();
                m_tasktimer = 0;
                m_tasktimerSwitch = false;
            }
            m_tasktimer += Time.fixedDeltaTime;
        }

        if (m_RedPacketRainTimecountSwitch)
        {
            // The label shows the remaining time until it drops below zero; OnRedPackageTimeOver
            // then clears the switch, so it runs only once per countdown.
            if (m_RedPacketTotolSeconds >= 0)
            {
                RedPackageRain_TimeCount_txt.text = TimeUtils.GetFormatCountDownStr(m_RedPacketTotolSeconds);
                m_RedPacketTotolSeconds -= Time.deltaTime;
            }
            else
            {
                OnRedPackageTimeOver();
            }
        }
        // These helpers are called on every tick and return at once unless their own flags are
        // set.
        ClosingBonusDogsCollectAni();
        DelayWeakHand();
    }

    /// <summary>
    /// Runs after each blocker is cleared: the new UI moves the star slider, and the old UI updates
    /// its text, fill bars and success marker.
    /// </summary>
    public void OnBlockerDestroy()
    {
        if (User.Instance.GameStatusData.is_new_ui)
        {
            NewCurrentScore_txt.text = LevelManager.Instance.CurLevelCore.ToString();
            RankSystem_CurrentScore_txt.text = LevelManager.Instance.CurLevelCore.ToString();
            RefreshNewScoreSlider();
        }
        else
        {
            Progress_txt.text = string.Format("{0}/{1}", User.Instance.AllCore, LevelManager.Instance.CurLevelTargetCore);

            float value = (float)(User.Instance.AllCore) / (float)(LevelManager.Instance.CurLevelTargetCore);
            SliderProgress.fillAmount = value;
            SliderHighLightProgress.fillAmount = value;
            // The success marker is turned on once; its activeSelf check keeps later blocker
            // events from setting it again.
            if (!TargetSuccess.activeSelf && LevelManager.Instance.CurLevelTargetSuccess)
            {
                TargetSuccess.SetActive(true);
            }
        }
    }

    void OnClickHead()
    {
        AndroidManager.GoToProfilePage();
    }

    /// <summary>
    /// Same display steps as the coin part of OnGetGameStatus, but with the value carried by the
    /// event instead of the status data.
    /// </summary>
    public void RefreshCoinValue(long coinValue)
    {
        string coin = coinValue.ToString();
        Coin_Text.text = coin;
        SetMoneyTxt((int)coinValue);

        int count = coin.Length;
        if (count > 7)
        {
            CoinTxt_rect.sizeDelta = new Vector2(154 + 18 * (count - 7), 84);
            CoinGroup_rect.sizeDelta = new Vector2(378 + 18 * (count - 7), 94);
        }
    }

    public void ShowFloatTreasureBox()
    {
        // The normalized time is reset before Play so a box shown again mid-animation restarts its
        // fly clip.
        TreasureBoxAni[BOX_FLY_CLIP_NAME].normalizedTime = 0;
        TreasureBoxAni.Play(BOX_FLY_CLIP_NAME);
        TreasureBox.gameObject.SetActive(true);
    }

    void OnClickTreasureBox()
    {
        // The box is hidden before the Android side is told, so a second tap cannot reach it.
        TreasureBox.gameObject.SetActive(false);
        AndroidManager.ClickFloatTreasureBox();
    }

    public void CashRedPacket()
    {
        // Visibility follows the enabled flag, and the total is refreshed only when the root ends
        // up active.
        RedPacketRoot.SetActive(User.Instance.CashRedPacketData.enabled);
        if (RedPacketRoot.activeSelf)
        {
            RefreshRedPacketValue(User.Instance.CashRedPacketData.total);
        }
    }

    /// <summary>
    /// 刷新红包总额
    /// </summary>
    /// <param name="value"></param>
    public void RefreshRedPacketValue(double value)
    {
        // Two decimals are always shown; 3.5 becomes "3.50".
        RedPacket_Text.text = value.ToString("f2");
    }

    void OnClickRedPacket()
    {
        AndroidManager.GoToCashRedPacketPage();
    }

    void OnClickNewuserWelfare()
    {
        // While the tip-close timer runs, further taps are ignored, so the welfare page is opened
        // once, by Tick, when the close clip ends.
        if (m_tasktimerSwitch)
        {
            return;
        }

        // If the task tip is showing, the tap first plays its close clip and leaves the page
        // opening to Tick; otherwise the page opens at once.
        if (NewuerWelfareTaskRoot_obj.activeSelf)
        {
            NewuerWelfareTask_ani.Play(NEWUSERWELFARE_TASK_CLOSE_CLIP_NAME);
            m_taskwaitTime = NewuerWelfareTask_ani.GetClip(NEWUSERWELFARE_TASK_CLOSE_CLIP_NAME).length;
            m_tasktimer = 0;
            m_tasktimerSwitch = true;
        }
        else
        {
            AndroidManager.GoToNewUserWelfarePage();
        }
    }

    void OnClickTask()
    {
        AndroidManager.GoToTaskPage();
    }

    void OnClickCoinBtn()
    {
        // A tap during the en_GetMoneyBtn guide also closes that guide; the false argument
        // separates a plain tap from the guided one in GuideReceiveMoneyBtnClick, which passes
        // true.
        if (User.Instance.GuideType == ENGuideType.en_GetMoneyBtn)
        {//关闭引导
            EventDispatcher.Notify(GlobalEventsName.Events_CloseGuide);
        }
        AndroidManager.ClickCoinValue(false);
    }

    public void NewUserWelfare()
    {
        NewuserWelfareRoot.SetActive(true);
        // The target is floored before display, so 12.8 shows as "12".
        NewuserWelfareNum_txt.text = Mathf.FloorToInt(User.Instance.NewUserWelfarData.new_user_welfare_target).ToString();

        // The first-time guide takes over: both can-receive badges are hidden, the guide type is
        // set, the dim colors are restored and the open clip plays.
        if (User.Instance.NewUserWelfarData.is_need_guide)
        {
            if (NewuerWelfareCanReceiveRoot_obj.activeSelf)
            {
                NewuerWelfareCanReceiveRoot_obj.SetActive(false);
            }
            if (NewuerWelfareCanReceiveRoot_obj_new.activeSelf)
            {
                NewuerWelfareCanReceiveRoot_obj_new.SetActive(false);
            }

            User.Instance.GuideType = ENGuideType.enNewuerWelfare;
            NewuserWelfareGuideRoot_obj.SetActive(true);
            NewuserWelfareBG_obj.SetActive(true);
            NewuserWelfareBG_img.color = m_oriColor;
            NewuserWelfareSircle_img.color = m_oriColor;

            NewuserWelfareGuide_ani.Play(NEWUSERWELFARE_GUIDE_OPEN_CLIP_NAME);
        }
        else
        {
            if (User.Instance.NewUserWelfarData.is_start_take_task)
            {
                User.Instance.GuideType = ENGuideType.enNewuerWelfare;
                NewuerWelfareTaskRoot_obj.SetActive(true);
                // The tip is sized at 40 units per character; a 10-character message gives a text
                // width of 400 and a container width of 90 + 400 = 490.
                float targetWidth = 40 * User.Instance.NewUserWelfarData.tip_msg.Length;
                NewuserWelfareTargetTipsTxt_rect.sizeDelta = new Vector2(targetWidth, 104);
                NewuserWelfareTargetTips_txt.text = User.Instance.NewUserWelfarData.tip_msg;
                NewuserWelfareTargetTips_rect.sizeDelta = new Vector2(90 + NewuserWelfareTargetTipsTxt_rect.sizeDelta.x, 104);
                NewuserWelfareTargetTipsTxt_rect.localPosition = new Vector3(55, -5, 0);
                NewuerWelfareTask_ani.Play(NEWUSERWELFARE_TASK_OPEN_CLIP_NAME);
            }

            // The badge shows only when tasks can be taken, with the new layout carrying the cash
            // amount in green rich text and the old layout just toggled on.
            if (User.Instance.NewUserWelfarData.could_take_tasks_count > 0)
            {
                if (User.Instance.NewUserWelfarData.is_new_ui)
                {
                    NewuerWelfareCanReceiveRoot_obj.SetActive(false);
                    NewuerWelfareCanReceiveRoot_obj_new.SetActive(true);
                    NewuerWelfareCanReceiveRoot_txt_new.text = string.Format("可领<color=#008E4A>{0}</color>元",
                        User.Instance.NewUserWelfarData.new_ui_cash_count);
                }
                else
                {
                    NewuerWelfareCanReceiveRoot_obj.SetActive(true);
                    NewuerWelfareCanReceiveRoot_obj_new.SetActive(false);
                }
            }
            else
            {
                NewuerWelfareCanReceiveRoot_obj.SetActive(false);
                NewuerWelfareCanReceiveRoot_obj_new.SetActive(false);
            }
        }
    }

    public void RemoveNewUserWelfare()
    {
        // The dim background is hidden along with the entry, because it can still be active if the
        // guide was never closed.
        NewuserWelfareRoot.SetActive(false);
        NewuserWelfareBG_obj.SetActive(false);
    }



    /// <summary>
    /// All three level labels are updated whichever UI mode is active, so switching modes later
    /// shows the right level.
    /// </summary>
    public void OnLoadNextLevel()
    {
        AllLevel_txt.text = User.Instance.LoadNextLevelData.highest_level.ToString();
        User.Instance.MaxLevel = User.Instance.LoadNextLevelData.highest_level;
        CurLevel_Text.text = User.Instance.MaxLevel.ToString();
        //new ui
        NewCurrentLevel_txt.text = User.Instance.MaxLevel.ToString();
        //rank system
        RankSystem_CurrentLevel_txt.text = User.Instance.MaxLevel.ToString();

        // As with status refreshes, a pending enGetMoney guide is opened again after each level
        // load.
        if (User.Instance.GuideType == ENGuideType.enGetMoney)
        {
            OnRedPacketGuide();
        }
    }

    public void OnRedPacketGuide()
    {
        // Same one-time shift as OnEnterGame, applied here in case the guide arrives before the
        // player has entered a level.
        if (!m_isAlreadyAdapt)
        {
            TopGroup_rect.anchoredPosition = new Vector2(0, TOP_GROUP_ORI_Y_POS - User.Instance.TopOffset);
            MiddleGroup_rect.anchoredPosition = new Vector2(0, MIDDLE_GROUP_ORI_Y_POS - User.Instance.TopOffset);

            if (m_isFirstLaunch)
            {
                // Forcing the layout to rebuild right away makes the coin button's position
                // current before the guide reads it.
                LayoutRebuilder.ForceRebuildLayoutImmediate(TopGroup_rect);
                LayoutRebuilder.ForceRebuildLayoutImmediate(MiddleGroup_rect);
                m_isFirstLaunch = false;
            }
            m_isAlreadyAdapt = true;
        }
        // The guide is placed at the coin button's position in RootRect space, and the Android
        // side is then told the guide was shown.
        UIManager.Instance.OpenUI<UICtrlGuide>(Utils.Get2DRectPos(RootRect, CoinBtn_rect), ENGuideType.enGetMoney, false);
        AndroidManager.ShowWithdrawGuideSuccess();
    }

    public override void CloseUI()
    {
        // After the base close, the get-money and double-card children are also released.
        base.CloseUI();
        if (GetmoneyOptimizeMono != null)
        {
            GetmoneyOptimizeMono.OnQuit();
        }
        if (DoubleCardMono != null)
        {
            DoubleCardMono.OnDeregisterEvents();
        }
    }
    //---------------
    protected override void RemoveEvents()
    {
        // Undoes each registration made in AddEvents and shuts down the same optional child
        // components.
        Head.onClick.RemoveListener(OnClickHead);
        TreasureBox.onClick.RemoveListener(OnClickTreasureBox);
        RedPacket.onClick.RemoveListener(OnClickRedPacket);
        NewuserWelfare.onClick.RemoveListener(OnClickNewuserWelfare);
        Task.onClick.RemoveListener(OnClickTask);
        Coin.onClick.RemoveListener(OnClickCoinBtn);
        RedPackageRain_Click_btn.onClick.RemoveListener(OnClickRedPackageRain);
        Lottery_Click_btn.onClick.RemoveListener(OnClickLotteryBtn);
        ReceiveCoin_btn.onClick.RemoveListener(OnClickReceiveCoinBtn);
        LuckyBox_btn.onClick.RemoveListener(OnClickLuckyBox);
        BonusDogsEntrance_btn.onClick.RemoveListener(OnClickBonusDogsBtn);
        LuckyBag_btn.onClick.RemoveListener(OnClickLuckyBag);
        SoundSetting.onClick.RemoveListener(OnClickSoundSetting);
        SoundSetting_Screen.onClick.RemoveListener(OnClickSoundSettingScreen);

        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnLimitTimeActivityEvent, OnReceiveLimitTimeActivity);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_EnterGame, OnEnterGame);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_ReLoadingGame, OnReLoadingGame);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_CloseGuide, CloseGuide);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_DestroyBlokcer, OnBlockerDestroy);

        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_ShowFloatTreasureBox, ShowFloatTreasureBox);
        EventDispatcher.RemoveListener<long>(GlobalEventsName.Events_Receive_RefreshCoinValue, RefreshCoinValue);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_CashRedPacket, CashRedPacket);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_NewUserWelfare, NewUserWelfare);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_RemoveNewUserWelfare, RemoveNewUserWelfare);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_GameStatus, OnGetGameStatus);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnLoadNextLevel, OnLoadNextLevel);

        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_HideRedPacketRain, HideRedPacketRain);
        EventDispatcher.RemoveListener<int>(GlobalEventsName.Events_Receive_OnRedPacketRain, OnRedPacketRain);
        EventDispatcher.RemoveListener<bool>(GlobalEventsName.Events_Receive_ShowLotteryState, ShowLotteryState);

        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnReceiveCoinBtnShow, OnReceiveCoinBtnShow);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnReceiveCoinBtnHide, OnReceiveCoinBtnHide);

        EventDispatcher.RemoveListener<float>(GlobalEventsName.Events_Receive_OnBonusDogsEntrance, OnShowBounsDogsBtn);
        EventDispatcher.RemoveListener<float>(GlobalEventsName.Events_Receive_OnBonusDogsCollectAni, OnShowBonusDogsCollectAni);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Recerve_OnHideBonusDogsEntrance, OnHideBonusDogsEntrance);

        EventDispatcher.RemoveListener(GlobalEventsName.Events_GuideReceiveBtnClick, GuideReceiveMoneyBtnClick);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_GuideDailyMissionBtnClick, GuideDailyMissionBtnClick);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_ShowDailyTaskGuide, OnShowDailyTaskGuide);


        EventDispatcher.RemoveListener(GlobalEventsName.Events_OnWeakGuideChecked, OnWeakGuideChecked);
        EventDispatcher.RemoveListener<int>(GlobalEventsName.Events_Receive_OnRefreshTaskCount, OnRefreshDailyMissionIconCorner);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnShowHandGuide, OnShowHandWeakGuide);
        //get money bubble
        EventDispatcher.RemoveListener<string, int>(GlobalEventsName.Events_Receive_OnAddBubbleEvent, OnAddBubbleEvent);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnLuckyBagEvent, OnReceiveLuckyBagEvent);

        if (GetmoneyOptimizeMono != null)
        {
            GetmoneyOptimizeMono.OnQuit();
        }

        if (LimitTimeActMono != null)
        {
            LimitTimeActMono.OnDeregisterEvents();
        }
        //double card
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnMultipleEnterEvent, OnReceiveMultipleEnterEvent);
        if (DoubleCardMono != null)
        {
            DoubleCardMono.OnDeregisterEvents();
        }
        //rank system
        EventDispatcher.RemoveListener<double>(GlobalEventsName.Events_Receive_RefreshRedPacketValue, RefreshRedPacketValue);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnGetSoundConfigEvent, OnGetSoundConfig);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnGetRankInfoEvent, OnReceiveRankSystemEvent);
        RankSystem_RankPanel_Btn.onClick.RemoveListener(OnClickRankSystem);
        //new ui
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnRefreshDailyChestEvent, OnRefreshDailyChestEvent);
        //red packge
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnReceiveUpgradeRedPacket, OnReceiveUpgradeRedPackage);
        if (RedPackageMono != null)
        {
            RedPackageMono.Quit();
        }
        //piggy bank
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnShowStorageCoinBubbleEvent, OnReceivePiggyDialogEvent);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_OnShowCollectStorageCoinAnimEventData, OnReceivePiggyFlyCoinEvent);
        if (PiggyRoot != null)
        {
            PiggyRoot.OnQuit();
        }
        //get money animator stop
        EventDispatcher.RemoveListener(GlobalEventsName.Events_OnGetMoneyBtnAniStop, OnCloseGetMoneyAni);
        //new ui bubble guide
        EventDispatcher.RemoveListener(GlobalEventsName.Events_OnBubbleGuideChangeSorting, OnBubbleGuide);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_OnBubbleGuideResetSorting, OnBubbleGuideDone);
    }

    /// <summary>
    /// Returns the rect's world position as is; the fly targets in OnEnterGame are given in world
    /// space.
    /// </summary>
    private Vector3 GetWorldPos(RectTransform rect)
    {
        return rect.position;
    }

    public void HideRedPacketRain()
    {
        RedPackageRain_Root_obj.SetActive(false);
    }

    /// <summary>
    /// A positive duration starts the countdown with the receive signal hidden; zero or a negative
    /// value skips straight to the finished state, which also tells the Android side the rain is
    /// complete.
    /// </summary>
    public void OnRedPacketRain(int totalSeconds)
    {
        RedPackageRain_Root_obj.SetActive(true);
        if (totalSeconds > 0)
        {
            RedPackageRain_TimeCount_obj.SetActive(true);
            RedPackageRain_ReceiveSignal_obj.SetActive(false);
            m_RedPacketTotolSeconds = totalSeconds;
            m_RedPacketRainTimecountSwitch = true;
        }
        else
        {
            OnRedPackageTimeOver();
        }
    }

    public void ShowLotteryState(bool state)
    {
        Lottery_Root_obj.SetActive(state);
    }

    public void OnClickRedPackageRain()
    {
        // Passes true when no countdown is running, meaning the rain is ready to collect, and
        // false while the timer is still going.
        AndroidManager.RedPacketRainClick(!m_RedPacketRainTimecountSwitch);
    }

    public void OnClickLotteryBtn()
    {
        AndroidManager.LotteryClick();
    }

    /// <summary>
    /// Switches the widget to its receive state, zeroes the timer and stops the countdown before
    /// telling the Android side.
    /// </summary>
    void OnRedPackageTimeOver()
    {
        RedPackageRain_TimeCount_obj.SetActive(false);
        RedPackageRain_ReceiveSignal_obj.SetActive(true);
        m_RedPacketTotolSeconds = 0;
        m_RedPacketRainTimecountSwitch = false;
        AndroidManager.RedPacketRainComplete();
    }

    public void OnReceiveCoinBtnHide()
    {
        ReceiveCoin_Root_obj.SetActive(false);
    }

    public void OnReceiveCoinBtnShow()
    {
        ReceiveCoin_Root_obj.SetActive(true);
    }

    public void OnClickReceiveCoinBtn()
    {
        AndroidManager.AdTaskEnterClick();
    }

    public void OnClickLuckyBox()
    {
        AndroidManager.ClickDailyChestEntry();
    }

    public void OnClickBonusDogsBtn()
    {
        AndroidManager.GoToBonusDog();
    }

    public void OnShowBounsDogsBtn(float value)
    {
        BonusDogsEntrance_obj.SetActive(true);
        // The value is shown with the default float formatting, with no fixed number of decimals.
        BonusDogsEntranceValue_txt.text = value.ToString();
    }

    public void OnHideBonusDogsEntrance()
    {
        BonusDogsEntrance_obj.SetActive(false);
    }

    /// <summary>
    /// Each call reopens the panel, plays the open clip and restarts the 3-second close timer; a
    /// progress of 0.4567 shows "45.67%" and fills the image to 0.4567.
    /// </summary>
    public void OnShowBonusDogsCollectAni(float progress)
    {
        if (!BonusDogsCollectAni_obj.activeSelf)
        {
            BonusDogsCollectAni_obj.SetActive(true);
        }
        BonusDogsCollectAni_ani.Play(BONUSDOGS_OPEN_CLIP_NAME);
        BonusDogsCollectAniProgress_txt.text = (progress * 100).ToString("0.00") + "%";
        BonusDogsCollectAniProgress_img.fillAmount = progress;

        m_bonusDogsWaitTimer = 0;
        m_bonusDogsSwitch = true;
    }

    /// <summary>
    /// Closes the collect panel when its wait time runs out or when Escape is pressed, whichever
    /// comes first; either path clears the switch so the close clip plays once.
    /// </summary>
    void ClosingBonusDogsCollectAni()
    {
        if (m_bonusDogsSwitch)
        {
            if (m_bonusDogsWaitTimer >= m_bonusDogsWaitTime)
            {
                BonusDogsCollectAni_ani.Play(BONUSDOGS_CLOSE_CLIP_NAME);
                m_bonusDogsWaitTimer = 0;
                m_bonusDogsSwitch = false;
            }
            m_bonusDogsWaitTimer += UnityEngine.Time.deltaTime;

            // Escape is checked only while the panel timer is running, so the key has no effect
            // here at other times.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                BonusDogsCollectAni_ani.Play(BONUSDOGS_CLOSE_CLIP_NAME);
                m_bonusDogsWaitTimer = 0;
                m_bonusDogsSwitch = false;
            }
        }
    }

    //-------------------------------------------------

    #region new ui
    private const string GET_MONEY_BTN_REMIND_CLIP_NAME = "Anim_guide_getmoneybtn";
    public Text NewCurrentLevel_txt;
    public Text NewCurrentScore_txt;

    public Text RankSystem_CurrentLevel_txt;
    public Text RankSystem_CurrentScore_txt;
    

    /// <summary>
    /// The new-UI score slider; RefreshNewScoreSlider moves it from the last stored progress to the
    /// new value.
    /// </summary>
    public GUIProgress NewScoreSlider_progress;
    /// <summary>
    /// RefreshNewScoreSlider reads entries 0, 1 and 2, so the list needs at least three stars, and
    /// ResetProgressBar resets every entry it holds.
    /// </summary>
    public List<StarGoData> NewStarGoList;
    
    public GameObject OldLevelGroup_obj;
    public GameObject NewLevelGroup_obj;
    public Transform NewScoreFly_trans;

    /// <summary>
    /// Holds the hand; OnShowWeakGuide reparents it under RootRect or the treasure box before each
    /// use.
    /// </summary>
    public GameObject WeakGuideRoot_obj;//弱引导
    public RectTransform WeakGuideRoot_rect;
    public RectTransform ReceiveMoneyBoxBtn_rect;
    public RectTransform LuckyBoxBtn_rect;
    public RectTransform LotteryBtn_rect;

    public GameObject DailyMissionCorner_obj;
    public Text DailyMissionCorner_txt;

    public Image WeakHand_img;
    public Animation WeakHand_ani;

    public BubbleRoot BubbleRootMono;

    public GameObject LuckyBag_obj;
    public Button LuckyBag_btn;
    public Text LuckyBag_txt;
    public Image LuckyBagSlider_img;
    public GameObject LuckyBagSliderGroup_obj;
    
    public GetMoneyOptimizeRoot GetmoneyOptimizeMono;
    public DoubleCardRoot DoubleCardMono;

    /// <summary>
    /// Weights of the three star segments of the new slider; together they add up to 1, so a full
    /// bar means the third threshold has been reached.
    /// </summary>
    private float m_oneStarScoreScale = 0.35f;
    private float m_twoStarScoreScale = 0.3f;
    private float m_threeStarScoreScale = 0.35f;
    /// <summary>
    /// Seconds between arming a weak guide and showing the hand, giving the reparented root a
    /// moment before it appears.
    /// </summary>
    private float m_delayWaitTime_weakHand = 0.2f;

    /// <summary>
    /// Transparent and opaque white, used to hide and show the hand image without deactivating it.
    /// </summary>
    private Color m_emptyColor = new Color(1, 1, 1, 0);
    private Color m_fullColor = new Color(1, 1, 1, 1);
    #endregion
    //old level group
    #region
    private Texture2D m_curUserHeadIcon;
    /// <summary>
    /// Shared by OnEnterGame and OnRedPacketGuide so the TopOffset shift happens only once.
    /// </summary>
    private bool m_isAlreadyAdapt;
    private bool m_isAlreadyShowGuide;
    #endregion
    //sound setting
    #region
    public Button SoundSetting;
    public Button SoundSetting_Screen;
    public GameObject SoundGroup;

    #endregion
    //rank system
    #region
    public GameObject OldLevelInfoGroup_obj;
    public RectTransform HeadResposeArea_rect;

    public GameObject RankSystem_LevelInfoGroup_obj;
    public GameObject RankSystem_HeadRank_obj;
    public Image RankSystem_HeadRank_img;
    public Text RankSystem_HeadRank_txt;
    public GameObject RankSystem_HeadRank_SliderGroup_obj;
    public Image RankSystem_RankSymbol_img;
    public GUISlicedProgress RankSystem_RankSymbol_sliceProgress;
    public Text RankSystem_RankSymbol_progress_txt;
    public Button RankSystem_RankPanel_Btn;
    
    /// <summary>
    /// Indexed by the rank's color_id after it is clamped to the range 0 to 5.
    /// </summary>
    public List<RankSystemUIData> RankSystem_Sprites;

    /// <summary>
    /// Raised symbol position used while the rank progress bar is visible; otherwise the symbol
    /// sits at zero.
    /// </summary>
    private Vector2 Symbol_Normal_V2 = new Vector2(0, 18);
    #endregion
    //red package
    #region
    public RedPackageRoot RedPackageMono;
    #endregion
    //limit time package
    #region
    public LimitTimeActivityRoot LimitTimeActMono;
    #endregion
    //piggy bank
    public PiggyRoot PiggyRoot;
    /// <summary>
    /// World position of this rect is the end point of the piggy bank coin fly.
    /// </summary>
    public RectTransform PiggyFlyEnd_rect;
    //get money btn
    #region
    public RectTransform GetMoneyBtnGuideHolder_rect;
    public Animation GetMoneyBtnGuide_ani;
    public Image GetMoneyBtnGuideLight_img;
    #endregion
    ///<summary>
    ///按新旧版本UI切换关卡信息显示
    ///</summary>
    private void RefreshInfoGroupDisplay()
    {
        // The new mode shows MaxLevel on its own and the rank labels; the old mode shows MaxLevel
        // and the status's highest level.
        if (User.Instance.GameStatusData.is_new_ui)
        {
            NewLevelGroup_obj.SetActive(true);
            OldLevelGroup_obj.SetActive(false);          

            NewCurrentLevel_txt.text = User.Instance.MaxLevel.ToString();
            RankSystem_CurrentLevel_txt.text = User.Instance.MaxLevel.ToString();
        }
        else
        {
            NewLevelGroup_obj.SetActive(false);
            OldLevelGroup_obj.SetActive(true);
            CurLevel_Text.text = User.Instance.MaxLevel.ToString();
            AllLevel_txt.text = User.Instance.GameStatusData.highest_level.ToString();
        }
    }
    ///<summary>
    /// 重置进度条状态
    ///</summary>
    private void ResetProgressBar()
    {
        // Stored progress is zeroed so the next refresh animates from an empty bar, and every star
        // is stopped, rewound and set back to its normal look.
        m_previousScoreProgress = 0f;
        NewScoreSlider_progress.SliderShow(0f, false);
        for (int i = 0; i < NewStarGoList.Count; i++)
        {
            StarGoData data = NewStarGoList[i];
            data.Anim.Stop();
            data.Anim.Rewind();
            data.NormalStar.SetActive(true);
            data.NormalStar.transform.localRotation = Quaternion.identity;
            data.NormalStar.transform.localScale = Vector3.one;
            data.HightLightStar.SetActive(false);
            data.HightLightStar.transform.localRotation = Quaternion.identity;
            data.HightLightStar.transform.localScale = Vector3.one;
        }
    }
    /// <summary>
    /// Last fill passed to the slider, used as the animation start for the next refresh; a value of
    /// 1 or more freezes the bar until ResetProgressBar.
    /// </summary>
    private float m_previousScoreProgress;
    ///<summary>
    /// 刷新非关完成的进度条
    ///</summary>
    public void RefreshNewScoreSlider()
    {
        // Once the bar is full, further blocker events leave it and the stars as they are.
        if (m_previousScoreProgress >= 1)
        {//消除完成状态
            return;
        }

        int curStarCount = LevelManager.Instance.GetCurrentStarLevel();
        float targetScale = 0;
        // The bar is split into three weighted segments, 0.35, 0.3 and 0.35, which add up to 1.
        // Each segment fills by how far the score has moved between its two star thresholds.
        // Example: with thresholds 100, 200 and 300 and a score of 150, one star is earned and the
        // fill is 0.35 + 0.3 * 0.5 = 0.5.
        if (curStarCount >= 2)
        {
            targetScale = m_oneStarScoreScale + m_twoStarScoreScale +
                       m_threeStarScoreScale * (float)(LevelManager.Instance.CurLevelCore - LevelManager.Instance.StarScoreList[1])
                       / (float)(LevelManager.Instance.StarScoreList[2] - LevelManager.Instance.StarScoreList[1]);
        }
        else if (curStarCount >= 1)
        {
            targetScale = m_oneStarScoreScale + m_twoStarScoreScale *
                (float)(LevelManager.Instance.CurLevelCore - LevelManager.Instance.StarScoreList[0])
                / (float)(LevelManager.Instance.StarScoreList[1] - LevelManager.Instance.StarScoreList[0]);
        }
        else if (curStarCount >= 0)
        {
            targetScale = m_oneStarScoreScale * (float)LevelManager.Instance.CurLevelCore
                / (float)LevelManager.Instance.StarScoreList[0];
        }

        // Scores past the third threshold would give a fill above 1, so the value is capped at 1.
        targetScale = (targetScale > 1f) ? 1f : targetScale;

        // The slider animates from the stored previous fill to the new one, and the stored value
        // is then updated for the next call.
        NewScoreSlider_progress.SliderShow(targetScale, true, null, m_previousScoreProgress);
        m_previousScoreProgress = targetScale;
        //播放动画
        if (curStarCount >= 1 && !NewStarGoList[0].HightLightStar.activeSelf)
        {
            NewStarGoList[0].Anim.Play();
        }

        if (curStarCount >= 2 && !NewStarGoList[1].HightLightStar.activeSelf)
        {
            NewStarGoList[1].Anim.Play();
        }

        if (curStarCount >= 3 && !NewStarGoList[2].HightLightStar.activeSelf)
        {
            NewStarGoList[2].Anim.Play();
        }
    }


    /// <summary>
    /// Serializable so the star entries can be set up in the inspector.
    /// </summary>
    [Serializable]
    public class StarGoData
    {
        public GameObject Root;
        public Animation Anim;
        public GameObject NormalStar;
        public GameObject HightLightStar;
    }

    /// <summary>
    /// Reused by SetMoneyTxt to build the money text.
    /// </summary>
    private StringBuilder builder = new StringBuilder();
    ///<summary>
    /// 引导显示每日任务，此事件为引导面板点击后
    ///</summary>
    public void GuideDailyMissionBtnClick()
    {
        // The guide type is cleared before CloseGuide is sent, and the tap then goes on to the
        // normal task entry.
        AndroidManager.ClickDailyTaskGuide();
        User.Instance.GuideType = ENGuideType.enNone;
        EventDispatcher.Notify(GlobalEventsName.Events_CloseGuide);
        OnClickTask();
    }
    public void GuideReceiveMoneyBtnClick()
    {
        // Clears the guide and closes it, then reports a coin tap with true, marking it as coming
        // from the guide.
        AndroidManager.ClickWithdrawGuide();
        User.Instance.GuideType = ENGuideType.enNone;
        EventDispatcher.Notify(GlobalEventsName.Events_CloseGuide);
        AndroidManager.ClickCoinValue(true);
    }
    ///<summary>
    /// 显示每日任务的引导图，此引导事件为java触发
    ///</summary>
    public void OnShowDailyTaskGuide()
    {
        // Reports success first, then sets the guide type and opens the guide over the task
        // button.
        AndroidManager.ShowDailyTaskGuideSuccess();
        User.Instance.GuideType = ENGuideType.enDailyMission;
        UIManager.Instance.OpenUI<UICtrlGuide>(Utils.Get2DRectPos(RootRect, Task_rect), ENGuideType.enDailyMission, false);
    }

    ///<summary>
    /// 弱引导
    ///<para>引导逻辑</para>
    ///</summary>
    public void OnShowWeakGuide(ENGuideType type, Vector2 pos = new Vector2())
    {
        // Guide types below 100 are not weak guides and are ignored; for the rest, the Android
        // side receives the type value minus 100.
        if ((int)type < 100)
        {
            return;
        }

        // Any hand already showing is stopped and hidden before the new guide is placed, so two
        // hands never show at once.
        WeakHand_ani.Stop();
        WeakHand_img.color = m_emptyColor;
        WeakGuideRoot_obj.SetActive(false);
        User.Instance.GuideType = type;
        switch (type)
        {
            case ENGuideType.enWeak_Destory:
                WeakGuideRoot_rect.SetParent(RootRect);
                WeakGuideRoot_rect.localPosition = pos;
                break;
            case ENGuideType.enWeak_TreasureBox:
                WeakGuideRoot_rect.SetParent(TreasureBox_rect);
                WeakGuideRoot_rect.localPosition = Vector3.zero;
                break;
            case ENGuideType.enWeak_PropCoin:
                WeakGuideRoot_rect.SetParent(RootRect);
                WeakGuideRoot_rect.localPosition = pos;
                break;
            case ENGuideType.enWeak_PropRedPacket:
                WeakGuideRoot_rect.SetParent(RootRect);
                WeakGuideRoot_rect.localPosition = pos;
                break;
            case ENGuideType.enWeak_GetMoneyBox:
                // The button-based guides are dropped when their button is hidden: the guide type
                // goes back to enNone and nothing is reported.
                if (!ReceiveCoin_Root_obj.activeSelf)
                {
                    User.Instance.GuideType = ENGuideType.enNone;
                    return;
                }
                WeakGuideRoot_rect.SetParent(RootRect);
                WeakGuideRoot_rect.localPosition = Utils.Get2DRectPos(this.RootRect, ReceiveMoneyBoxBtn_rect);
                break;
            case ENGuideType.enWeak_DailyBox:
                if (!LuckyBox_obj.activeSelf)
                {
                    User.Instance.GuideType = ENGuideType.enNone;
                    return;
                }
                WeakGuideRoot_rect.SetParent(RootRect);
                WeakGuideRoot_rect.localPosition = Utils.Get2DRectPos(this.RootRect, LuckyBoxBtn_rect);
                break;
            case ENGuideType.enWeak_Lottery:
                if (!Lottery_Root_obj.activeSelf)
                {
                    User.Instance.GuideType = ENGuideType.enNone;
                    return;
                }
                WeakGuideRoot_rect.SetParent(RootRect);
                WeakGuideRoot_rect.localPosition = Utils.Get2DRectPos(this.RootRect, LotteryBtn_rect);
                break;
            case ENGuideType.en_GetMoneyBtn:
                // The coin-button and bubble guides use the full guide panel instead of the hand.
                GetMoneyBtnGuide_ani.Play(GET_MONEY_BTN_REMIND_CLIP_NAME);
                UIManager.Instance.OpenUI<UICtrlGuide>(Utils.Get2DRectPos(this.RootRect, GetMoneyBtnGuideHolder_rect), ENGuideType.en_GetMoneyBtn, false);
                break;
            case ENGuideType.en_Bubble:
                var targetTrans = BubbleRootMono.GetGuideBubbleTrans();
                // With no bubble to point at, no panel opens, yet success is still reported below.
                if (targetTrans != null)
                {
                    UIManager.Instance.OpenUI<UICtrlGuide>(Utils.Get2DRectPos(this.RootRect, targetTrans), ENGuideType.en_Bubble, false);
                }
                break;
        }
        // Only the hand-based types arm the delay timer; DelayWeakHand shows the hand after 0.2
        // seconds.
        if (type != ENGuideType.en_GetMoneyBtn && type != ENGuideType.en_Bubble)
        {
            m_delayTimer_weakHand = 0f;
            m_delaySwitch_weakHand = true;
        }
        AndroidManager.ShowHandGuideSuccess((int)type - 100);
    }

    private bool m_delaySwitch_weakHand;
    private float m_delayTimer_weakHand;

    /// <summary>
    /// Called on each tick; when the delay runs out it activates the root, makes the hand opaque
    /// and starts its clip, then clears the switch so this happens once.
    /// </summary>
    private void DelayWeakHand()
    {
        if (m_delaySwitch_weakHand)
        {
            if (m_delayTimer_weakHand >= m_delayWaitTime_weakHand)
            {
                WeakGuideRoot_obj.SetActive(true);
                WeakHand_img.color = m_fullColor;
                WeakHand_ani.Play("Anim_UI_HandGuide_Hand");
                m_delayTimer_weakHand = 0f;
                m_delaySwitch_weakHand = false;
            }
            m_delayTimer_weakHand += UnityEngine.Time.deltaTime;
        }
    }

    ///<summary>
    /// 收到弱引导操作成功的事件
    ///</summary>
    public void OnWeakGuideChecked()
    {
        // Hides the hand the same way OnShowWeakGuide does at its start, after telling the Android
        // side.
        AndroidManager.HideHandGuide();
        WeakHand_ani.Stop();
        WeakHand_img.color = m_emptyColor;
        WeakGuideRoot_obj.SetActive(false);
    }

    public void OnRefreshDailyMissionIconCorner(int count)
    {
        // A count of zero or less hides the badge instead of showing "0".
        if (count <= 0)
        {
            DailyMissionCorner_obj.SetActive(false);
        }
        else
        {
            DailyMissionCorner_obj.SetActive(true);
            DailyMissionCorner_txt.text = count.ToString();
        }
    }
    ///<summary>
    /// 显示弱手指引导控制
    ///</summary>
    public void OnShowHandWeakGuide()
    {
        // Only guide types of 101 and above are handled, and the position-based ones are first
        // given a spot on the board.
        if ((int)User.Instance.GuideType < 101)
        {
            return;
        }

        Vector2 pos = Vector2.zero;
        switch (User.Instance.GuideType)
        {
            case ENGuideType.enWeak_Destory:
                int index = LevelManager.Instance.Map.CheckEnd();
                // An index of -1 means there is no tile to point at, so the guide is cleared
                // instead of shown.
                if (index == -1)
                {
                    User.Instance.GuideType = ENGuideType.enNone;
                    return;
                }
                pos = Utils.Get2DRectPos(RootRect, LevelManager.Instance.Map.GetTiled(index).Position);
                break;
            case ENGuideType.enWeak_PropCoin:
                // A missing coin or red packet blocker also clears the guide, since there is
                // nothing to point the hand at.
                if (LevelManager.Instance.CoinBlocker == null)
                {
                    User.Instance.GuideType = ENGuideType.enNone;
                    return;
                }
                pos = Utils.Get2DRectPos(RootRect, LevelManager.Instance.CoinBlocker.Position);
                break;
            case ENGuideType.enWeak_PropRedPacket:
                if (LevelManager.Instance.RedPacketBlocker == null)
                {
                    User.Instance.GuideType = ENGuideType.enNone;
                    return;
                }
                pos = Utils.Get2DRectPos(RootRect, LevelManager.Instance.RedPacketBlocker.Position);
                break;
        }
        // Other types reach OnShowWeakGuide with a zero position and place themselves from their
        // own rects.
        OnShowWeakGuide(User.Instance.GuideType, pos);
    }
    ///<summary>
    /// 增加一个Bubble提示
    ///</summary>
    public void OnAddBubbleEvent(string txt, int value)
    {
        // Adding and laying out bubbles is left to BubbleRoot.
        BubbleRootMono.AddBubbles(txt, value);
    }

    public void OnBubbleGuide()
    {
        if (BubbleRootMono != null)
        {
            BubbleRootMono.ChangeSorting();
        }
    }

    public void OnBubbleGuideDone()
    {
        if (BubbleRootMono != null)
        {
            BubbleRootMono.ResetAllSorting();
        }
    }

    ///<summary>
    /// 收到幸运红包升级数据
    ///</summary>
    public void OnReceiveLuckyBagEvent()
    {
        LuckyBagData data = User.Instance.LuckyBagData;

        // When hidden, the whole entry goes; when shown, it carries either level progress or a
        // fixed come-back-tomorrow text with the slider hidden.
        if (data.isShow)
        {
            LuckyBag_obj.SetActive(true);
            if (data.isShowProgress)
            {
                LuckyBag_txt.text = string.Format("第{0}/{1}关", data.currentLevel, data.targetLevel);
                LuckyBagSlider_img.gameObject.SetActive(true);
                // The fill is current over target level; level 3 of 5 gives 0.6 and reads "第3/5关".
                LuckyBagSlider_img.fillAmount = (float)data.currentLevel / (float)data.targetLevel;
            }
            else
            {
                LuckyBag_txt.text = "明日继续";
                LuckyBagSlider_img.gameObject.SetActive(false);
            }
        }
        else
        {
            LuckyBag_obj.SetActive(false);
        }
    }

    public void OnClickLuckyBag()
    {
        AndroidManager.UpgradeLuckyBagClick();
    }

    private void OnClickSoundSetting()
    {
        // Toggles the panel and the full-screen catcher together, so a tap anywhere outside closes
        // the panel through OnClickSoundSettingScreen.
        SoundGroup.SetActive(!SoundGroup.activeSelf);
        AndroidManager.OnSoundConfigClick(0, SoundGroup.activeSelf);
        SoundSetting_Screen.gameObject.SetActive(SoundGroup.activeSelf);
    }

    public void OnClickSoundSettingScreen()
    {
        // Closes both the panel and the catcher and reports the panel as closed.
        SoundSetting_Screen.gameObject.SetActive(false);
        SoundGroup.SetActive(false);
        AndroidManager.OnSoundConfigClick(0, false);
    }

    /// <summary>
    /// Set once the switch rows are created, so later sound config events do not add duplicates.
    /// </summary>
    private bool m_HasGroup = false;
    private void SetSoundGroup(ENSoundType type, bool status)
    {
        // Each row is taken from the resource pool and parented without keeping its world
        // position, so it lays out inside the panel.
        GameObject obj = ResourcePool.Instance.Pop(GlobalResPath.UICtrlSoundSwitchPath);
        obj.SetActive(true);
        obj.transform.SetParent(SoundGroup.transform, false);
        obj.GetComponent<UICtrlSoundSwitch>().OnInitSoundData(type, status);
    }

    public void OnGetSoundConfig()
    {
        if (User.Instance.GetSoundConfigData.sound_config_ui_switch)
        {
            SoundSetting.gameObject.SetActive(true);

            // Three rows are always created on the first config; the prompt sound row is added
            // only when its own switch is on.
            if (!m_HasGroup)
            {
                m_HasGroup = true;
                SetSoundGroup(ENSoundType.enBackGround, User.Instance.GetSoundConfigData.background_sound_status);
                SetSoundGroup(ENSoundType.enGameSound, User.Instance.GetSoundConfigData.game_sound_status);
                SetSoundGroup(ENSoundType.enShock, User.Instance.GetSoundConfigData.shock_status);
                if (User.Instance.GetSoundConfigData.prompt_sound_ui_switch)
                {
                    SetSoundGroup(ENSoundType.enPromptSound, User.Instance.GetSoundConfigData.prompt_sound_status);
                }
            }
        }
        else
        {
            // With the feature off, both the button and any open panel are hidden; rows already
            // created stay in the panel.
            SoundSetting.gameObject.SetActive(false);
            SoundGroup.SetActive(false);
        }
    }

    public void OnReceiveMultipleEnterEvent()
    {
        // Passes the latest multiple-enter data to the double-card component.
        DoubleCardMono.OnRefreshTime(User.Instance.GetMultipleEnterData);
    }

    public void OnReceiveRankSystemEvent()
    {
        RankSystemData data = User.Instance.RankSystemData;

        // With ranks on, the old head group is swapped for the rank group and badge and the head
        // touch area is stretched to full width.
        if (data.have_rank_system)
        {
            if (OldLevelInfoGroup_obj.activeSelf)
            {
                OldLevelInfoGroup_obj.SetActive(false);
            }
            if(!RankSystem_LevelInfoGroup_obj.activeSelf)
            {
                RankSystem_LevelInfoGroup_obj.SetActive(true);
            }
            if(!RankSystem_HeadRank_obj.activeSelf)
            {
                RankSystem_HeadRank_obj.SetActive(true);
            }
            HeadResposeArea_rect.offsetMax = new Vector2(0, 0);

            RankSystem_HeadRank_txt.text = data.rank_name;
            //color id超限问题
            int colorIndex = Mathf.Clamp(data.color_id, 0, 5);
            if (colorIndex < RankSystem_Sprites.Count && colorIndex >= 0)
            {
                RankSystem_HeadRank_img.sprite = RankSystem_Sprites[colorIndex].HeadSprite;
                RankSystem_RankSymbol_img.sprite = RankSystem_Sprites[colorIndex].SymbolSprite;
            }

            // The progress bar's visibility also moves the rank symbol up by 18 units or back to
            // zero.
            if(data.progress_bar_visitable)
            {
                RankSystem_HeadRank_SliderGroup_obj.SetActive(true);
                RankSystem_RankSymbol_img.rectTransform.anchoredPosition = Symbol_Normal_V2;
            }
            else
            {
                RankSystem_HeadRank_SliderGroup_obj.SetActive(false);
                RankSystem_RankSymbol_img.rectTransform.anchoredPosition = Vector2.zero;
            }

            if (RankSystem_HeadRank_SliderGroup_obj.activeSelf)
            {
                RankSystem_RankSymbol_progress_txt.text = string.Format("{0}/{1}", data.current_star_count, data.target_star_count);
                // The fill is current over target stars; 2 of 5 shows "2/5" at 0.4.
                RankSystem_RankSymbol_sliceProgress.ShowProgress((float)data.current_star_count / (float)data.target_star_count);
            }
        }
        else
        {
            //old level info group
            if(!OldLevelInfoGroup_obj.activeSelf)
            {
                OldLevelInfoGroup_obj.SetActive(true);
            }
             if(RankSystem_LevelInfoGroup_obj.activeSelf)
            {
                RankSystem_LevelInfoGroup_obj.SetActive(false);
            }
            if (RankSystem_HeadRank_obj.activeSelf)
            {
                RankSystem_HeadRank_obj.SetActive(false);
            }
            // Without ranks, the head touch area is inset by 120 units on the right and by 10 and
            // 5 at the bottom left.
            HeadResposeArea_rect.offsetMax = new Vector2(-120, 0);
            HeadResposeArea_rect.offsetMin = new Vector2(10, 5);

        }
    }

    public void OnClickRankSystem()
    {
        AndroidManager.ClickRankSystem();
    }

    public void OnRefreshDailyChestEvent()
    {
        RefreshDailyChestData data = User.Instance.RefreshDailyChestData;
        // A disabled chest hides the whole entry; an enabled one shows its remaining count, and a
        // count of zero or less hides the badge.
        if (data.enable)
        {          
            LuckyBox_obj.SetActive(true);
            if(data.lastCount <= 0)
            {
                LuckyBoxCorner_obj.SetActive(false);
            }
            else
            {
                LuckyBoxCorner_obj.SetActive(true);
                LuckyBoxCorner_txt.text = data.lastCount.ToString();
            }
        }
        else
        {
            LuckyBox_obj.SetActive(false);
        }
    }

    public void OnReceiveLimitTimeActivity()
    {
        // The icon refresh is left to the limited-time activity component, when one is assigned.
        if (LimitTimeActMono != null)
        {
            LimitTimeActMono.OnRefreshIcon();
        }
    }

    public void OnReceiveUpgradeRedPackage()
    {
        // Upgrade data is handled by the red package component, when one is assigned.
        if (RedPackageMono != null)
        {
            RedPackageMono.OnReceiveEvents();
        }
    }

    ///<summary>
    /// 强制关闭按钮动画播放
    ///</summary>
    public void OnCloseGetMoneyAni()
    {
        // Only a playing clip is reset: its time is set to 0 and sampled so the first frame is
        // applied, then it stops and the light image is made fully transparent.
        if (GetMoneyBtnGuide_ani.isPlaying)
        {
            GetMoneyBtnGuide_ani[GET_MONEY_BTN_REMIND_CLIP_NAME].time = 0;
            GetMoneyBtnGuide_ani.Sample();
            GetMoneyBtnGuide_ani.Stop();
            Color orignColor = GetMoneyBtnGuideLight_img.color;
            GetMoneyBtnGuideLight_img.color = new Color(orignColor.r, orignColor.g, orignColor.b, 0);
        }
    }

    public void OnReceivePiggyDialogEvent()
    {
        // Piggy bank dialog and coin-fly events are passed to PiggyRoot when it is assigned.
        if (PiggyRoot != null)
        {
            PiggyRoot.OnReceiveDialogEvent();
        }
    }

    public void OnReceivePiggyFlyCoinEvent()
    {
        if (PiggyRoot != null)
        {
            PiggyRoot.OnReceiveFlyCoinEvent();
        }
    }
}
