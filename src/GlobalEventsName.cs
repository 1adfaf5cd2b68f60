/// <summary>
/// The name of every event the screens, the board and the Android bridge raise or listen to.
/// </summary>
public static class GlobalEventsName
{
    /// <summary>
    /// Raised with no arguments, as the guide close command does.
    /// </summary>
    public const string Events_CloseGuide = "Events_CloseGuide";
    /// <summary>
    /// Listeners must use this constant's exact text, Events_DestroyBlokcer, as the event name.
    /// </summary>
    public const string Events_DestroyBlokcer = "Events_DestroyBlokcer";
    public const string Events_EndLoading = "Events_EndLoading";
    public const string Events_EnterGame = "Events_EnterGame";
    public const string Events_GuideDailyMissionBtnClick = "Events_GuideDailyMissionBtnClick";
    public const string Events_GuideReceiveBtnClick = "Events_GuideReceiveBtnClick";
    public const string Events_OnBubbleGuideChangeSorting = "Events_OnBubbleGuideChangeSorting";
    public const string Events_OnBubbleGuideResetSorting = "Events_OnBubbleGuideResetSorting";
    public const string Events_OnGetMoneyBtnAniStop = "Events_OnGetMoneyBtnAniStop";
    /// <summary>
    /// Raised by AndroidManager.OnWeakGuideChecked with no arguments.
    /// </summary>
    public const string Events_OnWeakGuideChecked = "Events_OnWeakGuideChecked";
    /// <summary>
    /// Raised by AndroidManager.ReLoadingGame with no arguments; the app's payload is dropped.
    /// </summary>
    public const string Events_ReLoadingGame = "Events_ReLoadingGame";
    /// <summary>
    /// Raised with no argument after User.Instance.CashRedPacketData is set.
    /// </summary>
    public const string Events_Receive_CashRedPacket = "Events_Receive_CashRedPacket";
    /// <summary>
    /// Raised after User.Instance.GameStatusData is set, so listeners read the new status from
    /// there rather than from an argument.
    /// </summary>
    public const string Events_Receive_GameStatus = "Events_Receive_GameStatus";
    public const string Events_Receive_GameStatusFailure = "Events_Receive_GameStatusFailure";
    public const string Events_Receive_HideRedPacketRain = "Events_Receive_HideRedPacketRain";
    /// <summary>
    /// Raised after NewUserWelfarData on User.Instance is set.
    /// </summary>
    public const string Events_Receive_NewUserWelfare = "Events_Receive_NewUserWelfare";
    /// <summary>
    /// Carries two arguments, the bubble text and an int value, so listeners register
    /// Action&lt;string, int&gt;.
    /// </summary>
    public const string Events_Receive_OnAddBubbleEvent = "Events_Receive_OnAddBubbleEvent";
    public const string Events_Receive_OnBonusDogsCollectAni = "Events_Receive_OnBonusDogsCollectAni";
    /// <summary>
    /// This event and the collect animation event both carry a float.
    /// </summary>
    public const string Events_Receive_OnBonusDogsEntrance = "Events_Receive_OnBonusDogsEntrance";
    public const string Events_Receive_OnGetRankInfoEvent = "Events_Receive_OnGetRankInfoEvent";
    public const string Events_Receive_OnGetSoundConfigEvent = "Events_Receive_OnGetSoundConfigEvent";
    public const string Events_Receive_OnLimitTimeActivityEvent = "Events_Receive_OnLimitTimeActivityEvent";
    public const string Events_Receive_OnLoadNextLevel = "Events_Receive_OnLoadNextLevel";
    public const string Events_Receive_OnLuckyBagEvent = "Events_Receive_OnLuckyBagEvent";
    public const string Events_Receive_OnMultipleEnterEvent = "Events_Receive_OnMultipleEnterEvent";
    public const string Events_Receive_OnReceiveAndroidBackCloseBubbleGuide = "Events_Receive_OnReceiveAndroidBackCloseBubbleGuide";
    public const string Events_Receive_OnReceiveCoinBtnHide = "Events_Receive_OnReceiveCoinBtnHide";
    public const string Events_Receive_OnReceiveCoinBtnShow = "Events_Receive_OnReceiveCoinBtnShow";
    public const string Events_Receive_OnReceiveUpgradeRedPacket = "Events_Receive_OnReceiveUpgradeRedPacket";
    /// <summary>
    /// Carries an int parsed from the app's text.
    /// </summary>
    public const string Events_Receive_OnRedPacketRain = "Events_Receive_OnRedPacketRain";
    public const string Events_Receive_OnRefreshDailyChestEvent = "Events_Receive_OnRefreshDailyChestEvent";
    /// <summary>
    /// Carries the task count as an int.
    /// </summary>
    public const string Events_Receive_OnRefreshTaskCount = "Events_Receive_OnRefreshTaskCount";
    public const string Events_Receive_OnShowCollectStorageCoinAnimEventData = "Events_Receive_OnShowCollectStorageCoinAnimEventData";
    /// <summary>
    /// Raised after User.Instance.GuideType is set to 100 plus the app's weak guide id.
    /// </summary>
    public const string Events_Receive_OnShowHandGuide = "Events_Receive_OnShowHandGuide";
    public const string Events_Receive_OnShowStorageCoinBubbleEvent = "Events_Receive_OnShowStorageCoinBubbleEvent";
    /// <summary>
    /// Carries a long. EventDispatcher matches delegate types exactly, so an Action&lt;int&gt;
    /// listener would never be called.
    /// </summary>
    public const string Events_Receive_RefreshCoinValue = "Events_Receive_RefreshCoinValue";
    /// <summary>
    /// Carries a double.
    /// </summary>
    public const string Events_Receive_RefreshRedPacketValue = "Events_Receive_RefreshRedPacketValue";
    public const string Events_Receive_RemoveNewUserWelfare = "Events_Receive_RemoveNewUserWelfare";
    public const string Events_Receive_ShowDailyTaskGuide = "Events_Receive_ShowDailyTaskGuide";
    public const string Events_Receive_ShowFloatTreasureBox = "Events_Receive_ShowFloatTreasureBox";
    /// <summary>
    /// Carries a bool.
    /// </summary>
    public const string Events_Receive_ShowLotteryState = "Events_Receive_ShowLotteryState";
    /// <summary>
    /// Its name and value are spelled Recerve, so listeners must use this constant; a retyped
    /// Receive name is a different event.
    /// </summary>
    public const string Events_Recerve_OnHideBonusDogsEntrance = "Events_Recerve_OnHideBonusDogsEntrance";
}
