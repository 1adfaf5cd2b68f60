/*
 * Checks the entry widgets driven by JSON messages: countdowns for the double card and the
 * limited-time activity, the upgrade red packet, the piggy bank and the rank header. Each test
 * sends a message and reads the widget's visibility, text, sprites and sizes. It then taps the
 * widget's button to check the single call string it reports.
 */
using UnityEngine;
using Xunit;

public class PartsTests : Game
{
    [Fact]
    public void DoubleCard_CountsDownTapTells()
    {
        Start();
        var d = G.DoubleCardMono;
        Send("OnMultipleEnterEvent", "{is_show:true,remain_seconds:75}");
        Assert.True(d.Entry_btn.gameObject.activeSelf);
        // Remaining seconds show as minutes and seconds: 75 gives 01:15, and 1.1 s later the text
        // reads 01:13.
        Assert.Equal("01:15", d.Time_txt.text);
        Wait(1.1f);
        Assert.Equal("01:13", d.Time_txt.text);
        Tap(d.Entry_btn);
        Assert.Equal("clickDoubleCard()", Last);
    }

    [Fact]
    public void Countdowns_HideAtEndOrWhenOff()
    {
        Start();
        var g = G;
        // Without is_show the limited-time entry stays hidden; a double card with 1 s left is
        // still visible at 0.9 s and hidden by 1.1 s.
        Send("OnLimitTimeActivityEvent", "{remain_seconds:9}");
        Assert.False(g.LimitTimeActMono.Entry_btn.gameObject.activeSelf);
        Send("OnMultipleEnterEvent", "{is_show:true,remain_seconds:1}");
        Wait(.9f);
        Assert.True(g.DoubleCardMono.Entry_btn.gameObject.activeSelf);
        Wait(.2f);
        Assert.False(g.DoubleCardMono.Entry_btn.gameObject.activeSelf);
    }

    [Fact]
    public void LimitTimeActivity_ShowsHoursTapTells()
    {
        Start();
        var l = G.LimitTimeActMono;
        Send("OnLimitTimeActivityEvent", "{is_show:true,remain_seconds:3725}");
        Assert.True(l.Entry_btn.gameObject.activeSelf);
        // Longer times gain an hours field: 3725 s is 1 h, 2 min and 5 s, shown as 01:02:05.
        Assert.Equal("01:02:05", l.Time_txt.text);
        Tap(l.Entry_btn);
        Assert.Equal("clickLimitTimeActivity()", Last);
    }

    [Fact]
    public void UpgradeRedPacket_ValueProgressTap()
    {
        Start();
        var r = G.RedPackageMono;
        Send("OnReceiveUpgradeRedPacket", "{value:1.5,progress:0.4}");
        // The value is written with two decimals, so 1.5 shows as 1.50, and the fill is set even
        // while the entry is hidden; only a message with is_show true shows it.
        Assert.False(r.Entry_btn.gameObject.activeSelf);
        Assert.Equal("1.50", r.Value_txt.text);
        Assert.Equal(.4f, r.Progress_img.fillAmount, 3);
        Send("OnReceiveUpgradeRedPacket", "{is_show:true}");
        Assert.True(r.Entry_btn.gameObject.activeSelf);
        Tap(r.Entry_btn);
        Assert.Equal("clickRedPackage()", Last);
    }

    [Fact]
    public void PiggyBank_DialogCoinFlyTap()
    {
        Start();
        var p = G.PiggyRoot;
        Send("OnShowStorageCoinBubbleEvent", "{text:'hi'}");
        Assert.True(p.Dialog_obj.activeSelf);
        Assert.Equal("hi", p.Dialog_txt.text);
        Send("OnShowCollectStorageCoinAnimEventData", "{storage_coin:42}");
        // The storage coin count is written as text when the coin-fly animation starts.
        Assert.True(p.CoinFly_ani.isPlaying);
        Assert.Equal("42", p.Coin_txt.text);
        Tap(p.Piggy_btn);
        Assert.Equal("clickPiggy()", Last);
    }

    [Fact]
    public void RankSystem_RankStarsTapAndFallBack()
    {
        Start();
        var g = G;
        // A full rank message hides the old level info and zeroes the head area's offsetMax.
        // Color_id 2 takes both sprites from entry 2, 1 of 4 stars reads 1/4 with a fill width of
        // 50, and the symbol sits at (0, 18) while the slider shows.
        Send("OnGetRankInfoEvent", "{have_rank_system:true,rank_name:'Gold',color_id:2,progress_bar_visitable:true,current_star_count:1,target_star_count:4}");
        Assert.False(g.OldLevelInfoGroup_obj.activeSelf);
        Assert.True(g.RankSystem_LevelInfoGroup_obj.activeSelf && g.RankSystem_HeadRank_obj.activeSelf && g.RankSystem_HeadRank_SliderGroup_obj.activeSelf);
        Assert.Equal(Vector2.zero, g.HeadResposeArea_rect.offsetMax);
        Assert.Equal("Gold", g.RankSystem_HeadRank_txt.text);
        Assert.Same(g.RankSystem_Sprites[2].HeadSprite, g.RankSystem_HeadRank_img.sprite);
        Assert.Same(g.RankSystem_Sprites[2].SymbolSprite, g.RankSystem_RankSymbol_img.sprite);
        Assert.Equal(new Vector2(0, 18), g.RankSystem_RankSymbol_img.rectTransform.anchoredPosition);
        Assert.Equal("1/4", g.RankSystem_RankSymbol_progress_txt.text);
        Assert.Equal(50, g.RankSystem_RankSymbol_sliceProgress.Fill_rect.sizeDelta.x);
        Tap(g.RankSystem_RankPanel_Btn);
        Assert.Equal("clickRankSystem()", Last);
        // Without star fields the slider hides and the symbol drops to (0, 0); an empty message
        // restores the old level info and the offsets (-120, 0) and (10, 5).
        Send("OnGetRankInfoEvent", "{have_rank_system:true}");
        Assert.False(g.RankSystem_HeadRank_SliderGroup_obj.activeSelf);
        Assert.Equal(Vector2.zero, g.RankSystem_RankSymbol_img.rectTransform.anchoredPosition);
        Send("OnGetRankInfoEvent", "{}");
        Assert.True(g.OldLevelInfoGroup_obj.activeSelf);
        Assert.False(g.RankSystem_LevelInfoGroup_obj.activeSelf || g.RankSystem_HeadRank_obj.activeSelf);
        Assert.Equal(new Vector2(-120, 0), g.HeadResposeArea_rect.offsetMax);
        Assert.Equal(new Vector2(10, 5), g.HeadResposeArea_rect.offsetMin);
    }

    [Fact]
    public void RankColour_ClampedTo0To5()
    {
        Start();
        var g = G;
        Send("OnGetRankInfoEvent", "{have_rank_system:true,color_id:9}");
        Assert.Same(g.RankSystem_Sprites[5].HeadSprite, g.RankSystem_HeadRank_img.sprite);
        Send("OnGetRankInfoEvent", "{have_rank_system:true,color_id:-3}");
        Assert.Same(g.RankSystem_Sprites[0].SymbolSprite, g.RankSystem_RankSymbol_img.sprite);
    }
}
