/*
 * Each test starts the app and drives it with the messages the Android side sends, taps and timed
 * waits. It then checks HUD widgets and the calls made back to the app. Widgets begin blank, so an
 * untouched text reads null and an untouched rect size is zero. The expected numbers trace how
 * coins become cash, how boxes widen, how progress segments are weighted and how animations are
 * timed.
 */
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

public class GameTests : Game
{
    [Fact]
    public void EnterGame_MovesGroupsOnceFillsOldInfoTellsIconPosition()
    {
        Start();
        var g = G;
        // The expected coin y, 1620, is Screen.height 1920 minus this 300, as the storage icon at
        // 0 gives 1920; the stub camera maps world points to themselves.
        g.CoinIconRect.localPosition = new Vector3(100, 300);
        Send("TopOffset", "20");
        Send("GameStatus", "{highest_level:5}");
        Level();
        Assert.True(g.Root.activeSelf);
        Assert.False(g.TargetSuccess.activeSelf);
        // A top offset of 20 puts the top group at -83; the same -83 after offset 50 and a second
        // level entry shows the groups move only once.
        Assert.Equal(new Vector2(0, -83), g.TopGroup_rect.anchoredPosition);
        Assert.Equal(new Vector2(0, -398.03f), g.MiddleGroup_rect.anchoredPosition);
        Assert.Equal(new Vector3(540, 1853.03f), g.BubbleRootMono.transform.localPosition);
        // Level 5 comes from highest_level, 300 is the last score of the level's list, and
        // progress starts at 0/300.
        Assert.Equal("5 300 0/300", g.CurLevel_Text.text + " " + g.CurLevelTargetScore_txt.text + " " + g.Progress_txt.text);
        Assert.Equal(0, g.SliderProgress.fillAmount);
        Assert.Contains("setCoinIconPosition(100,1620)", Calls);
        Assert.Contains("setStorageIconPosition(0,1920)", Calls);
        Send("TopOffset", "50");
        Level();
        Assert.Equal(new Vector2(0, -83), g.TopGroup_rect.anchoredPosition);
    }

    [Fact]
    public void GameStatus_HeadIconOldLevelInfoCoins()
    {
        Start();
        Send("GameStatus", "{head_image_url:'" + Png(3, 5) + "',highest_level:12,coin_value:123456}");
        Wait(.1f);
        var g = G;
        // The texture is checked after a 0.1 s wait (6 frames); its text is width x height of the
        // written header.
        Assert.Equal("3x5", g.HeadImg.texture.ToString());
        Assert.True(g.OldLevelGroup_obj.activeSelf);
        Assert.False(g.NewLevelGroup_obj.activeSelf);
        Assert.Equal("12 12", g.CurLevel_Text.text + " " + g.AllLevel_txt.text);
        Assert.Equal("123456", g.Coin_Text.text);
        // 123456 coins give 12.3456, cut (not rounded) to 12.34; six digits leave the coin box at
        // its zero size.
        Assert.Equal("≈12.34元", g.MoneyCoin_Text.text);
        Assert.Equal(Vector2.zero, g.CoinTxt_rect.sizeDelta);
    }

    [Fact]
    public void GameStatus_NewUiBadUrlAndCachedIconUntilReloading()
    {
        Start();
        var g = G;
        void Icon(string url, string shown)
        {
            Send("GameStatus", "{head_image_url:'" + url + "',highest_level:7,is_new_ui:true}");
            Wait(.1f);
            Assert.Equal(shown, g.HeadImg.texture?.ToString());
        }
        // Port 1 refuses the connection, and the listener below answers its one request with 404;
        // both leave the icon without texture.
        Icon("http://localhost:1/h.png", null);
        using (var server = new HttpListener())
        {
            server.Prefixes.Add("http://localhost:8766/");
            server.Start();
            server.GetContextAsync().ContinueWith(t => { t.Result.Response.StatusCode = 404; t.Result.Response.Close(); });
            Icon("http://localhost:8766/h.png", null);
        }
        Assert.True(g.NewLevelGroup_obj.activeSelf);
        Assert.False(g.OldLevelGroup_obj.activeSelf);
        Assert.Equal("7 7", g.NewCurrentLevel_txt.text + " " + g.RankSystem_CurrentLevel_txt.text);
        Icon(Png(1, 1), "1x1");
        // While an icon is shown a new one is not loaded: 1x1 stays until ReLoadingGame, after
        // which 2x2 loads.
        Icon(Png(2, 2), "1x1");
        Send("ReLoadingGame");
        Icon(Png(2, 2), "2x2");
    }

    [Fact]
    public void CashEstimate_KeepsNonZeroDigits()
    {
        Start();
        // Coins are divided by 10000, cut to two decimals, with trailing zeros dropped: 21000
        // gives 2.1, 10500 gives 1.05, and 99 gives 0.0099, shown as 0.
        foreach (var (coins, cash) in new[] { ("20000", "≈2元"), ("21000", "≈2.1元"), ("10500", "≈1.05元"), ("99", "≈0元") })
        {
            Send("RefreshCoinValue", coins);
            Assert.Equal(cash, G.MoneyCoin_Text.text);
        }
    }

    [Fact]
    public void CoinRefresh_ShowsCoinsCashAndWidens()
    {
        Start();
        Send("RefreshCoinValue", "123456789");
        var g = G;
        Assert.Equal("123456789", g.Coin_Text.text);
        // 123456789 coins give 12345.6789, cut to 12345.67. Nine digits widen the text to 190 and
        // the group to 414, which is 224 more.
        Assert.Equal("≈12345.67元", g.MoneyCoin_Text.text);
        Assert.Equal(new Vector2(190, 84), g.CoinTxt_rect.sizeDelta);
        Assert.Equal(new Vector2(414, 94), g.CoinGroup_rect.sizeDelta);
    }

    [Fact]
    public void CoinBox_WidensPast7DigitsNeverShrinks()
    {
        Start();
        Send("GameStatus", "{coin_value:12345678}");
        var g = G;
        // Eight digits give 172 and 396, 18 less than nine digits; seven digits sent afterwards
        // leave both widths unchanged.
        Assert.Equal(new Vector2(172, 84), g.CoinTxt_rect.sizeDelta);
        Assert.Equal(new Vector2(396, 94), g.CoinGroup_rect.sizeDelta);
        Send("RefreshCoinValue", "1234567");
        Assert.Equal(new Vector2(172, 84), g.CoinTxt_rect.sizeDelta);
    }

    [Fact]
    public void BlockerDestroyed_OldThenNewUi()
    {
        Start();
        Level();
        var g = G;
        LevelManager.Instance.DestroyBlocker(150);
        Assert.Equal("150/300", g.Progress_txt.text);
        // A score of 150 against the 300 target fills both bars to 0.5; the second 150 reaches the
        // target and shows the success mark.
        Assert.Equal(.5f, g.SliderProgress.fillAmount);
        Assert.Equal(.5f, g.SliderHighLightProgress.fillAmount);
        Assert.False(g.TargetSuccess.activeSelf);
        LevelManager.Instance.DestroyBlocker(150);
        Assert.True(g.TargetSuccess.activeSelf);
        Send("GameStatus", "{is_new_ui:true}");
        LevelManager.Instance.DestroyBlocker(10);
        // In the new UI the score texts show the full total of 310, while the progress text stays
        // at 300/300.
        Assert.Equal("310 310", g.NewCurrentScore_txt.text + " " + g.RankSystem_CurrentScore_txt.text);
        Assert.Equal("300/300", g.Progress_txt.text);
    }

    [Fact]
    public void StarBar_WeightedSegmentsCappedAt1()
    {
        Start();
        Send("GameStatus", "{is_new_ui:true}");
        Level();
        var g = G;
        var fill = g.NewScoreSlider_progress.Fill_img;
        var stars = g.NewStarGoList;
        Assert.Equal(0, fill.fillAmount);
        Assert.False(stars[0].HightLightStar.activeSelf);
        // Thresholds 100, 200 and 300 give segments weighted 0.35, 0.3 and 0.35. A total of 50
        // gives 0.175, 150 gives 0.35 + 0.15 = 0.5, and 250 gives 0.65 + 0.175 = 0.825.
        foreach (var (score, f) in new[] { (50, .175f), (100, .5f), (100, .825f) })
        {
            LevelManager.Instance.DestroyBlocker(score);
            Wait(.4f);
            Assert.Equal(f, fill.fillAmount, 3);
        }
        // A total of 250 has passed the second star's threshold but not the third's.
        Assert.True(stars[1].Anim.isPlaying);
        Assert.False(stars[2].Anim.isPlaying);
        LevelManager.Instance.DestroyBlocker(100);
        Wait(.15f);
        // A total of 350 is past the last threshold, so the fill aims at the cap of 1; after only
        // 0.15 s it is halfway from 0.825, at 0.9125.
        Assert.Equal(.9125f, fill.fillAmount, 2);
        Assert.True(stars[2].Anim.isPlaying);
    }

    [Fact]
    public void NextLevel_ShowsLevelAndWithdrawGuide()
    {
        Start();
        var g = G;
        Send("GuideType", "2");
        // The guide type 2 sent before the next-level load makes it open the guide and report the
        // withdraw guide.
        Send("OnLoadNextLevel", "{highest_level:13}");
        foreach (var t in new[] { g.AllLevel_txt, g.CurLevel_Text, g.NewCurrentLevel_txt, g.RankSystem_CurrentLevel_txt })
        {
            Assert.Equal("13", t.text);
        }
        Assert.NotNull(Guide);
        Assert.Equal("showWithdrawGuideSuccess()", Last);
    }

    [Fact]
    public void TreasureBox_TapHidesShowFlies()
    {
        Start();
        var g = G;
        Tap(g.TreasureBox);
        Assert.Equal("clickFloatTreasureBox()", Last);
        Assert.False(g.TreasureBox.gameObject.activeSelf);
        Send("ShowFloatTreasureBox");
        Assert.True(g.TreasureBox.gameObject.activeSelf && g.TreasureBoxAni.isPlaying);
    }

    [Fact]
    public void CashRedPacket_ShowsTotalRefreshesTapsHides()
    {
        Start();
        var g = G;
        Send("CashRedPacket", "{enabled:true,total:3.5}");
        Assert.True(g.RedPacketRoot.activeSelf);
        // Totals show two decimals, so 3.5 reads 3.50 and 1.234 reads 1.23. A later message
        // without enabled hides the root and keeps the last value.
        Assert.Equal("3.50", g.RedPacket_Text.text);
        Send("RefreshRedPacketValue", "1.234");
        Assert.Equal("1.23", g.RedPacket_Text.text);
        Tap(g.RedPacket);
        Assert.Equal("goToCashRedPacketPage()", Last);
        Send("CashRedPacket", "{total:9}");
        Assert.False(g.RedPacketRoot.activeSelf);
        Assert.Equal("1.23", g.RedPacket_Text.text);
    }

    [Fact]
    public void NewUserWelfare_GuideCloseRemove()
    {
        Start();
        var g = G;
        Send("NewUserWelfare", "{new_user_welfare_target:2.7,is_need_guide:true}");
        Assert.True(g.NewuserWelfareRoot.activeSelf && g.NewuserWelfareGuideRoot_obj.activeSelf && g.NewuserWelfareGuide_ani.isPlaying);
        // A target of 2.7 shows only its whole part, 2; the background alpha is 160/255.
        Assert.Equal("2", g.NewuserWelfareNum_txt.text);
        Assert.False(g.NewuerWelfareCanReceiveRoot_obj.activeSelf || g.NewuerWelfareCanReceiveRoot_obj_new.activeSelf);
        Assert.Equal(160f / 255, g.NewuserWelfareBG_img.color.a, 3);
        CloseGuide();
        // After the guide closes, the background is still shown at 0.4 s and is gone by 0.6 s.
        Wait(.4f);
        Assert.True(g.NewuserWelfareBG_obj.activeSelf);
        Wait(.2f);
        Assert.False(g.NewuserWelfareGuideRoot_obj.activeSelf || g.NewuserWelfareBG_obj.activeSelf);
        Send("RemoveNewUserWelfare");
        Assert.False(g.NewuserWelfareRoot.activeSelf);
    }

    [Fact]
    public void NewUserWelfare_TaskTipDelaysPageAndBadges()
    {
        Start();
        var g = G;
        Send("NewUserWelfare", "{is_start_take_task:true,tip_msg:'abcde',could_take_tasks_count:1,is_new_ui:true,new_ui_cash_count:1.5}");
        Assert.Equal("abcde", g.NewuserWelfareTargetTips_txt.text);
        // A five-character tip gives a text width of 200 and a tip box 90 wider, at 290.
        Assert.Equal(new Vector2(200, 104), g.NewuserWelfareTargetTipsTxt_rect.sizeDelta);
        Assert.Equal(new Vector2(290, 104), g.NewuserWelfareTargetTips_rect.sizeDelta);
        Assert.Equal("可领<color=#008E4A>1.5</color>元", g.NewuerWelfareCanReceiveRoot_txt_new.text);
        Assert.False(g.NewuerWelfareCanReceiveRoot_obj.activeSelf);
        Tap(g.NewuserWelfare);
        Tap(g.NewuserWelfare);
        // The task tip shows at 0.4 s and is gone by 0.6 s; the three taps are expected to give
        // only two page calls.
        Wait(.4f);
        Assert.True(g.NewuerWelfareTaskRoot_obj.activeSelf);
        Wait(.2f);
        Assert.False(g.NewuerWelfareTaskRoot_obj.activeSelf);
        Tap(g.NewuserWelfare);
        Assert.Equal(2, Calls.Count(c => c == "goToNewUserWelfarePage()"));
        Send("NewUserWelfare", "{could_take_tasks_count:1}");
        // Without is_new_ui the old badge shows; an empty message hides both badges.
        Assert.True(g.NewuerWelfareCanReceiveRoot_obj.activeSelf);
        Send("NewUserWelfare", "{}");
        Assert.False(g.NewuerWelfareCanReceiveRoot_obj.activeSelf || g.NewuerWelfareCanReceiveRoot_obj_new.activeSelf);
    }

    [Fact]
    public void RedPacketRain_CountsDownThenReady()
    {
        Start();
        var g = G;
        Send("OnRedPacketRain", "2");
        Assert.True(g.RedPackageRain_Root_obj.activeSelf && g.RedPackageRain_TimeCount_obj.activeSelf);
        Assert.False(g.RedPackageRain_ReceiveSignal_obj.activeSelf);
        Tap(g.RedPackageRain_Click_btn);
        Assert.Equal("redPacketRainClick(False)", Last);
        Wait(.5f);
        // A 2 s countdown reads 00:01 after 0.5 s, the remaining 1.5 s cut to whole seconds. By
        // 2.1 s it is ready and reports completion, and taps report False before that and True
        // after.
        Assert.Equal("00:01", g.RedPackageRain_TimeCount_txt.text);
        Wait(1.6f);
        Assert.True(g.RedPackageRain_ReceiveSignal_obj.activeSelf);
        Assert.False(g.RedPackageRain_TimeCount_obj.activeSelf);
        Assert.Equal("redPacketRainComplete()", Last);
        Tap(g.RedPackageRain_Click_btn);
        Assert.Equal("redPacketRainClick(True)", Last);
        Send("HideRedPacketRain");
        Assert.False(g.RedPackageRain_Root_obj.activeSelf);
        // A countdown of 0 is ready at once.
        Send("OnRedPacketRain", "0");
        Assert.True(g.RedPackageRain_Root_obj.activeSelf);
        Assert.Equal("redPacketRainComplete()", Last);
    }

    [Fact]
    public void Lottery_ShownByStateTapTells()
    {
        Start();
        var g = G;
        Send("ShowLotteryState", "false");
        Assert.False(g.Lottery_Root_obj.activeSelf);
        Send("ShowLotteryState", "true");
        Assert.True(g.Lottery_Root_obj.activeSelf);
        Tap(g.Lottery_Click_btn);
        Assert.Equal("lotteryClick()", Last);
    }

    [Fact]
    public void ReceiveCoinButton_HideShowTap()
    {
        Start();
        var g = G;
        Send("OnReceiveCoinBtnHide");
        Assert.False(g.ReceiveCoin_Root_obj.activeSelf);
        Send("OnReceiveCoinBtnShow");
        Assert.True(g.ReceiveCoin_Root_obj.activeSelf);
        Tap(g.ReceiveCoin_btn);
        Assert.Equal("adTaskEnterClick()", Last);
    }

    [Fact]
    public void DailyChest_BadgeCountTapAndHide()
    {
        Start();
        var g = G;
        Send("OnRefreshDailyChestEvent", "{enable:true,lastCount:3}");
        Assert.True(g.LuckyBox_obj.activeSelf && g.LuckyBoxCorner_obj.activeSelf);
        // lastCount 3 shows the corner badge; enable without lastCount hides only the badge, and
        // an empty message hides the whole chest.
        Assert.Equal("3", g.LuckyBoxCorner_txt.text);
        Tap(g.LuckyBox_btn);
        Assert.Equal("clickDailyChestEntry()", Last);
        Send("OnRefreshDailyChestEvent", "{enable:true}");
        Assert.False(g.LuckyBoxCorner_obj.activeSelf);
        Send("OnRefreshDailyChestEvent", "{}");
        Assert.False(g.LuckyBox_obj.activeSelf);
    }

    [Fact]
    public void BonusDogs_EntrancePopupAutoCloseBackKey()
    {
        Start();
        var g = G;
        Send("OnBonusDogsEntrance", "2.5");
        Assert.Equal("2.5", g.BonusDogsEntranceValue_txt.text);
        Tap(g.BonusDogsEntrance_btn);
        Assert.Equal("goToBonusDog()", Last);
        Send("OnHideBonusDogsEntrance");
        Assert.False(g.BonusDogsEntrance_obj.activeSelf);
        Send("OnBonusDogsCollectAni", "0.256");
        // 0.256 shows as 25.60% and fills the image to 0.256.
        Assert.Equal("25.60%", g.BonusDogsCollectAniProgress_txt.text);
        Assert.Equal(.256f, g.BonusDogsCollectAniProgress_img.fillAmount, 3);
        var a = g.BonusDogsCollectAni_ani;
        Wait(2.9f);
        // The collect animation is not playing at 2.9 s and plays again by 3.1 s.
        Assert.False(a.isPlaying);
        Wait(.2f);
        Assert.True(a.isPlaying);
        Send("OnBonusDogsCollectAni", "0.5");
        Wait(.3f);
        // The key counts as down for one frame only; 0.3 s later the animation is still playing.
        PlayerLoop.PressKey(KeyCode.Escape);
        Wait(.3f);
        Assert.True(a.isPlaying);
    }

    [Fact]
    public void DailyMissionBadge_CountOrHidden()
    {
        Start();
        var g = G;
        Send("OnRefreshTaskCount", "3");
        Assert.True(g.DailyMissionCorner_obj.activeSelf);
        Assert.Equal("3", g.DailyMissionCorner_txt.text);
        Send("OnRefreshTaskCount", "0");
        Assert.False(g.DailyMissionCorner_obj.activeSelf);
    }

    [Fact]
    public void MoneyBubbles_FillFreeSlotsTapTells()
    {
        Start();
        var b = G.BubbleRootMono.Bubble_list;
        Assert.False(b[0].Bubble_btn.gameObject.activeSelf);
        Send("OnAddBubbleEvent", "{txt:'0.3元',value:30}");
        Send("OnAddBubbleEvent", "{txt:'1元',value:100}");
        Assert.Equal("0.3元 1元", b[0].Bubble_txt.text + " " + b[1].Bubble_txt.text);
        Tap(b[0].Bubble_btn);
        Assert.Equal("clickBubble(30)", Last);
        // Bubbles take free slots in order; a tapped bubble reports its value and hides, and the
        // other stays shown.
        Assert.False(b[0].Bubble_btn.gameObject.activeSelf);
        Assert.True(b[1].Bubble_btn.gameObject.activeSelf);
    }

    [Fact]
    public void LuckyBag_ProgressTomorrowHiddenTap()
    {
        Start();
        var g = G;
        Send("OnLuckyBagEvent", "{isShow:true,isShowProgress:true,currentLevel:3,targetLevel:5}");
        Assert.True(g.LuckyBag_obj.activeSelf && g.LuckyBagSlider_img.gameObject.activeSelf);
        Assert.Equal("第3/5关", g.LuckyBag_txt.text);
        // Level 3 of 5 fills the bar to 0.6. isShow without isShowProgress shows the other text
        // and hides the bar.
        Assert.Equal(.6f, g.LuckyBagSlider_img.fillAmount, 3);
        Tap(g.LuckyBag_btn);
        Assert.Equal("upgradeLuckyBagClick()", Last);
        Send("OnLuckyBagEvent", "{isShow:true}");
        Assert.Equal("明日继续", g.LuckyBag_txt.text);
        Assert.False(g.LuckyBagSlider_img.gameObject.activeSelf);
        Send("OnLuckyBagEvent", "{}");
        Assert.False(g.LuckyBag_obj.activeSelf);
    }

    [Fact]
    public void SoundSettings_SwitchesOncePanelToggleTaps()
    {
        Start();
        var g = G;
        Send("OnGetSoundConfigEvent", "{sound_config_ui_switch:true,background_sound_status:true}");
        var group = g.SoundGroup.transform;
        // Three switches are built. The one at index 1 reports id 2 and starts off, since only the
        // background sound status is true.
        Assert.Equal(3, group.childCount);
        var sw = group.GetChild(1).GetComponent<UICtrlSoundSwitch>();
        Assert.Equal("游戏音效", sw.Name_txt.text);
        Assert.True(sw.Off_obj.activeSelf);
        Tap(sw.Switch_btn);
        Assert.Equal("onSoundConfigClick(2,True)", Last);
        Assert.True(sw.On_obj.activeSelf);
        Tap(g.SoundSetting);
        // Each SoundSetting tap toggles the panel and reports id 0 with the new state; a tap on
        // the screen closes it and reports False.
        Assert.Equal("onSoundConfigClick(0,False)", Last);
        Tap(g.SoundSetting);
        Assert.Equal("onSoundConfigClick(0,True)", Last);
        Tap(g.SoundSetting_Screen);
        Assert.Equal("onSoundConfigClick(0,False)", Last);
        Assert.False(g.SoundGroup.activeSelf || g.SoundSetting_Screen.gameObject.activeSelf);
        Send("OnGetSoundConfigEvent", "{sound_config_ui_switch:true,prompt_sound_ui_switch:true}");
        // A second config still leaves three children, so switches are not added twice. An empty
        // config hides the button, and once the UI is closed a config does not show it again.
        Assert.Equal(3, group.childCount);
        Send("OnGetSoundConfigEvent", "{}");
        Assert.False(g.SoundSetting.gameObject.activeSelf);
        UIManager.Instance.CloseUI<UICtrlGame>();
        Send("OnGetSoundConfigEvent", "{sound_config_ui_switch:true}");
        Assert.False(g.SoundSetting.gameObject.activeSelf);
    }

    [Fact]
    public void HudTaps_TellApp()
    {
        Start();
        var g = G;
        // Calls made at start-up are cleared, so only the four taps remain; the coin and get-money
        // buttons both report clickCoinValue(False).
        Calls.Clear();
        Tap(g.Head);
        Tap(g.Task);
        Tap(g.Coin);
        Tap(g.GetmoneyOptimizeMono.GetMoney_btn);
        Assert.Equal(new[] { "goToProfilePage()", "goToTaskPage()", "clickCoinValue(False)", "clickCoinValue(False)" }, Calls);
    }

    [Fact]
    public void QuitGame_HidesHudAndClosedHudIgnoresApp()
    {
        Start();
        var g = G;
        g.OnQuitGame();
        Assert.False(g.Root.activeSelf);
        UIManager.Instance.CloseUI<UICtrlGame>();
        Assert.Null(G);
        Send("RefreshCoinValue", "5");
        // The closed UI no longer gets the message, so its coin text keeps its blank null.
        Assert.Null(g.Coin_Text.text);
    }
}
