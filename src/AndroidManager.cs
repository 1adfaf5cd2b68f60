/*
 * Connects the game to the Android app in both directions. Going out, each static method looks up
 * the current activity once through UnityPlayer.currentActivity, caches it, and calls a Java
 * method by name with its arguments; a few of these return an int or a string. Coming in, the app
 * addresses the object named AndroidManager, and each public instance method takes the message's
 * one string. That method parses the string as a number, a bool or JSON, stores any data on
 * User.Instance and then raises a named event through EventDispatcher. Storing comes before
 * notifying, so listeners read the new data.
 */
using System.Globalization;
using UnityEngine;
using CfgData;

/// <summary>
/// The bridge to the Android app: the static calls go to the current activity's Java methods, and the
/// app's UnitySendMessage("AndroidManager", method, payload) reaches the public methods below.
/// </summary>
public class AndroidManager : MonoBehaviour
{
    /// <summary>
    /// Static, so the activity is looked up once for the process and shared by every
    /// AndroidManager.
    /// </summary>
    private static AndroidJavaObject m_activity;

    private static AndroidJavaObject Activity
    {
        get
        {
            // Fetched on first use rather than at load, so no Java lookup happens until the game
            // first talks to the app.
            if (m_activity == null)
            {
                m_activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            }
            return m_activity;
        }
    }

    #region to the app
    /// <summary>
    /// Each call below names its Java method by a string, which the app matches by spelling. A
    /// mismatch is not caught when the game builds.
    /// </summary>
    public static int GetFlavorId()
    {
        return Activity.Call<int>("getFlavorId");
    }

    public static string GetLoadingUiConfig()
    {
        return Activity.Call<string>("getLoadingUiConfig");
    }

    public static void GoToProfilePage()
    {
        Activity.Call("goToProfilePage");
    }

    public static void GoToCashRedPacketPage()
    {
        Activity.Call("goToCashRedPacketPage");
    }

    public static void GoToNewUserWelfarePage()
    {
        Activity.Call("goToNewUserWelfarePage");
    }

    public static void GoToTaskPage()
    {
        Activity.Call("goToTaskPage");
    }

    public static void GoToBonusDog()
    {
        Activity.Call("goToBonusDog");
    }

    /// <summary>
    /// isGuide tells the app whether the tap came from a guide. The withdraw entry passes false.
    /// </summary>
    public static void ClickCoinValue(bool isGuide)
    {
        Activity.Call("clickCoinValue", isGuide);
    }

    public static void ClickFloatTreasureBox()
    {
        Activity.Call("clickFloatTreasureBox");
    }

    public static void ClickRightAgeIcon()
    {
        Activity.Call("clickRightAgeIcon");
    }

    public static void ClickDailyChestEntry()
    {
        Activity.Call("clickDailyChestEntry");
    }

    public static void ClickDailyTaskGuide()
    {
        Activity.Call("clickDailyTaskGuide");
    }

    public static void ClickWithdrawGuide()
    {
        Activity.Call("clickWithdrawGuide");
    }

    public static void ClickRankSystem()
    {
        Activity.Call("clickRankSystem");
    }

    /// <summary>
    /// Passes the coin icon's position as two ints, so a caller with float coordinates must round
    /// them first.
    /// </summary>
    public static void SetCoinIconPosition(int x, int y)
    {
        Activity.Call("setCoinIconPosition", x, y);
    }

    public static void SetStorageIconPosition(int x, int y)
    {
        Activity.Call("setStorageIconPosition", x, y);
    }

    public static void ShowHandGuideSuccess(int guideId)
    {
        Activity.Call("showHandGuideSuccess", guideId);
    }

    public static void ShowDailyTaskGuideSuccess()
    {
        Activity.Call("showDailyTaskGuideSuccess");
    }

    public static void ShowWithdrawGuideSuccess()
    {
        Activity.Call("showWithdrawGuideSuccess");
    }

    public static void HideHandGuide()
    {
        Activity.Call("hideHandGuide");
    }

    public static void HideBubbleGuide()
    {
        Activity.Call("hideBubbleGuide");
    }

    public static void ShowBubbleGuideTip()
    {
        Activity.Call("showBubbleGuideTip");
    }

    public static void OnSoundConfigClick(int type, bool status)
    {
        Activity.Call("onSoundConfigClick", type, status);
    }

    public static void RedPacketRainClick(bool canReceive)
    {
        Activity.Call("redPacketRainClick", canReceive);
    }

    public static void RedPacketRainComplete()
    {
        Activity.Call("redPacketRainComplete");
    }

    public static void LotteryClick()
    {
        Activity.Call("lotteryClick");
    }

    public static void AdTaskEnterClick()
    {
        Activity.Call("adTaskEnterClick");
    }

    public static void UpgradeLuckyBagClick()
    {
        Activity.Call("upgradeLuckyBagClick");
    }

    public static void ClickDoubleCard()
    {
        Activity.Call("clickDoubleCard");
    }

    public static void ClickLimitTimeActivity()
    {
        Activity.Call("clickLimitTimeActivity");
    }

    public static void ClickRedPackage()
    {
        Activity.Call("clickRedPackage");
    }

    public static void ClickPiggy()
    {
        Activity.Call("clickPiggy");
    }

    /// <summary>
    /// Sends back the value the bubble was filled with. BubbleRoot passes the number it stored for
    /// the tapped slot.
    /// </summary>
    public static void ClickBubble(int value)
    {
        Activity.Call("clickBubble", value);
    }
    #endregion

    #region from the app
    /// <summary>
    /// Uses the invariant culture so numbers from the app parse the same on every device locale.
    /// Text that is not an integer throws.
    /// </summary>
    private static int ParseInt(string value)
    {
        return int.Parse(value, CultureInfo.InvariantCulture);
    }

    public void TopOffset(string value)
    {
        // Only stored; nothing is notified, so readers pick up the value the next time they look.
        User.Instance.TopOffset = float.Parse(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The raw enum value, e.g. 2 for the withdraw guide.
    /// </summary>
    public void GuideType(string value)
    {
        // The number is cast without a check, so a value that names no ENGuideType member is
        // stored as it is.
        User.Instance.GuideType = (ENGuideType)ParseInt(value);
    }

    public void BubbleGuideInfoData(string json)
    {
        // Replaces any earlier guide data whole; User.Instance keeps only the latest.
        User.Instance.BubbleGuideInfoData = JsonConvertHelper.Convert<BubbleGuideInfoData>(json);
    }

    public void GetBubbleGuideSymbol(string value)
    {
        // bool.Parse accepts true or false in any case and throws on anything else, such as 1.
        User.Instance.GetBubbleGuideSymbol = bool.Parse(value);
    }

    public void GameStatus(string json)
    {
        // Stored before notifying, so every listener of Events_Receive_GameStatus reads this
        // status.
        User.Instance.GameStatusData = JsonConvertHelper.Convert<GameStatusData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_GameStatus);
    }

    public void GameStatusFailure(string payload)
    {
        // The payload is ignored; only the event is raised.
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_GameStatusFailure);
    }

    public void OnLoadNextLevel(string json)
    {
        // The next-level message carries only highest_level, which is stored before the event.
        User.Instance.LoadNextLevelData = JsonConvertHelper.Convert<LoadNextLevelData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnLoadNextLevel);
    }

    public void ReLoadingGame(string payload)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_ReLoadingGame);
    }

    public void RefreshCoinValue(string value)
    {
        // Sent as a long, so listeners must register Action<long>. EventDispatcher finds no
        // listener of any other type.
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_RefreshCoinValue, long.Parse(value, CultureInfo.InvariantCulture));
    }

    public void ShowFloatTreasureBox(string payload)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_ShowFloatTreasureBox);
    }

    public void CashRedPacket(string json)
    {
        // The cash data's total is a double, matching the double that RefreshRedPacketValue sends
        // on its own.
        User.Instance.CashRedPacketData = JsonConvertHelper.Convert<CashRedPacketData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_CashRedPacket);
    }

    public void RefreshRedPacketValue(string value)
    {
        // Carries a double, so a listener registered as Action<float> would not receive it.
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_RefreshRedPacketValue, double.Parse(value, CultureInfo.InvariantCulture));
    }

    public void NewUserWelfare(string json)
    {
        User.Instance.NewUserWelfarData = JsonConvertHelper.Convert<NewUserWelfareData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_NewUserWelfare);
    }

    public void RemoveNewUserWelfare(string payload)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_RemoveNewUserWelfare);
    }

    public void OnRedPacketRain(string value)
    {
        // Carries an int parsed with the invariant culture.
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnRedPacketRain, ParseInt(value));
    }

    public void HideRedPacketRain(string payload)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_HideRedPacketRain);
    }

    public void ShowLotteryState(string value)
    {
        // Carries a bool, so listeners must take Action<bool>.
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_ShowLotteryState, bool.Parse(value));
    }

    public void OnReceiveCoinBtnShow(string payload)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnReceiveCoinBtnShow);
    }

    public void OnReceiveCoinBtnHide(string payload)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnReceiveCoinBtnHide);
    }

    public void OnBonusDogsEntrance(string value)
    {
        // Both bonus dog events carry a float parsed with the invariant culture, so the text 1.5
        // is sent as 1.5 on any locale.
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnBonusDogsEntrance, float.Parse(value, CultureInfo.InvariantCulture));
    }

    public void OnBonusDogsCollectAni(string value)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnBonusDogsCollectAni, float.Parse(value, CultureInfo.InvariantCulture));
    }

    public void OnHideBonusDogsEntrance(string payload)
    {
        // This event's constant is Events_Recerve_OnHideBonusDogsEntrance, and listeners must use
        // that constant for the event to reach them.
        EventDispatcher.Notify(GlobalEventsName.Events_Recerve_OnHideBonusDogsEntrance);
    }

    public void ShowDailyTaskGuide(string payload)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_ShowDailyTaskGuide);
    }

    public void OnRefreshTaskCount(string value)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnRefreshTaskCount, ParseInt(value));
    }

    /// <summary>
    /// The app's weak guide id; the guide type is 100 + id.
    /// </summary>
    public void OnShowHandGuide(string value)
    {
        // Weak guide ids are offset by 100, so 3 becomes 103, enWeak_PropCoin. The type is stored
        // before the event is raised.
        User.Instance.GuideType = (ENGuideType)(100 + ParseInt(value));
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnShowHandGuide);
    }

    public void OnWeakGuideChecked(string payload)
    {
        // Raises an event whose name has no Receive prefix; the payload is ignored.
        EventDispatcher.Notify(GlobalEventsName.Events_OnWeakGuideChecked);
    }

    public void OnReceiveAndroidBackCloseBubbleGuide(string payload)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnReceiveAndroidBackCloseBubbleGuide);
    }

    public void OnAddBubbleEvent(string json)
    {
        AddBubbleData data = JsonConvertHelper.Convert<AddBubbleData>(json);
        // The payload is not stored. Its two fields travel as the event's string and int
        // arguments, so listeners take Action<string, int>.
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnAddBubbleEvent, data.txt, data.value);
    }

    public void OnLuckyBagEvent(string json)
    {
        User.Instance.LuckyBagData = JsonConvertHelper.Convert<LuckyBagData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnLuckyBagEvent);
    }

    public void OnGetSoundConfigEvent(string json)
    {
        // Replaced whole on each message, like the other stored payloads.
        User.Instance.GetSoundConfigData = JsonConvertHelper.Convert<SoundConfigData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnGetSoundConfigEvent);
    }

    public void OnGetRankInfoEvent(string json)
    {
        User.Instance.RankSystemData = JsonConvertHelper.Convert<RankSystemData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnGetRankInfoEvent);
    }

    public void OnRefreshDailyChestEvent(string json)
    {
        User.Instance.RefreshDailyChestData = JsonConvertHelper.Convert<RefreshDailyChestData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnRefreshDailyChestEvent);
    }

    public void OnMultipleEnterEvent(string json)
    {
        User.Instance.GetMultipleEnterData = JsonConvertHelper.Convert<MultipleEnterData>(json);
        // Holds is_show and remain_seconds, the kind of data DoubleCardRoot.OnRefreshTime takes.
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnMultipleEnterEvent);
    }

    public void OnLimitTimeActivityEvent(string json)
    {
        User.Instance.LimitTimeActivityData = JsonConvertHelper.Convert<LimitTimeActivityData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnLimitTimeActivityEvent);
    }

    public void OnReceiveUpgradeRedPacket(string json)
    {
        User.Instance.UpgradeRedPacketData = JsonConvertHelper.Convert<UpgradeRedPacketData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnReceiveUpgradeRedPacket);
    }

    public void OnShowStorageCoinBubbleEvent(string json)
    {
        User.Instance.StorageCoinBubbleData = JsonConvertHelper.Convert<StorageCoinBubbleData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnShowStorageCoinBubbleEvent);
    }

    public void OnShowCollectStorageCoinAnimEventData(string json)
    {
        User.Instance.CollectStorageCoinAnimData = JsonConvertHelper.Convert<CollectStorageCoinAnimData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnShowCollectStorageCoinAnimEventData);
    }
    #endregion
}
