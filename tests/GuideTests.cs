/*
 * Drives the guide overlay through the test base. Each test starts the game, sends named messages
 * with optional string arguments, taps buttons and advances time with Wait. It then checks the
 * overlay's objects and positions, and the call strings recorded in Calls and Last. The tests fix
 * three things: where the hand and highlight sit relative to the element pointed at, which call
 * strings a tap sends and in what order, and how long a closing guide stays before it is gone.
 * They also check how strong guides opened through OpenGuide and weak hand guides opened by
 * OnShowHandGuide's numeric id affect each other.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GuideTests : Game
{
    [Fact]
    public void DailyTaskGuide_OpensAtTaskTapGoesToTasks()
    {
        Start();
        // The task entry is placed before the guide opens, because the asserted hand and highlight
        // positions follow it.
        G.Task_rect.localPosition = new Vector3(300, 100);
        Send("ShowDailyTaskGuide");
        Assert.Equal("showDailyTaskGuideSuccess()", Last);
        var u = Guide;
        Assert.True(u.HandGroupAnis[3].gameObject.activeSelf && u.DailyMissionBGTarget_rect.gameObject.activeSelf);
        Assert.False(u.HandGroupAnis[2].gameObject.activeSelf || u.ReceiveBGTarget_rect.gameObject.activeSelf);
        Assert.Equal(new Vector3(300, 100), u.HandRoot_rect.localPosition);
        // The highlight keeps the entry's x but is expected at y 0, so (300, 100) gives (300, 0),
        // while the hand root copies the whole position.
        Assert.Equal(new Vector2(300, 0), u.DailyMissionBGTarget_rect.anchoredPosition);
        Calls.Clear();
        Tap(u.DailyMissionBtn);
        // One tap sends the click report first and the navigation call second.
        Assert.Equal(new[] { "clickDailyTaskGuide()", "goToTaskPage()" }, Calls);
        Wait(.6f);
        Assert.Null(Guide);
    }

    [Fact]
    public void WithdrawGuide_OpensAtCoinTapWithdraws()
    {
        Start();
        var g = G;
        g.CoinBtn_rect.localPosition = new Vector3(800, -60);
        // The withdraw guide opens indirectly: TopOffset and GuideType 2 are stored first, and the
        // GameStatus message, even with an empty object, is what shows it.
        Send("TopOffset", "20");
        Send("GuideType", "2");
        Send("GameStatus", "{}");
        Assert.Equal("showWithdrawGuideSuccess()", Last);
        // With a top offset of 20 the top group is expected at (0, -83) and the bottom
        // background's offsetMax at (0, -15).
        Assert.Equal(new Vector2(0, -83), g.TopGroup_rect.anchoredPosition);
        var u = Guide;
        Assert.True(u.ReceiveMoneyExtendPanel_obj.activeSelf && u.ReceiveBGTarget_rect.gameObject.activeSelf && u.HandGroupAnis[2].gameObject.activeSelf);
        Assert.Equal(new Vector3(800, -60), u.HandRoot_rect.localPosition);
        // The highlight keeps the coin's x and sits 40 above its y, so -60 becomes -20.
        Assert.Equal(new Vector2(800, -20), u.ReceiveBGTarget_rect.anchoredPosition);
        Assert.Equal(new Vector2(0, -15), u.BottomBG_rect.offsetMax);
        Calls.Clear();
        Tap(u.ReceiveBtn);
        // The coin click carries True here, against False when the coin is tapped under the
        // get-money reminder.
        Assert.Equal(new[] { "clickWithdrawGuide()", "clickCoinValue(True)" }, Calls);
        Wait(.6f);
        Assert.Null(Guide);
    }

    [Fact]
    public void GuideButtons_ClickOnceUntilShownAgain()
    {
        Start();
        Send("ShowDailyTaskGuide");
        var u = Guide;
        Tap(u.DailyMissionBtn);
        Tap(u.DailyMissionBtn);
        Tap(u.ReceiveBtn);
        Tap(u.ReceiveBtn);
        Assert.Single(Calls, "clickDailyTaskGuide()");
        Assert.Single(Calls, "clickWithdrawGuide()");
        // Showing the guide again makes both buttons interactable, so the once-only guard resets
        // on each show.
        Send("ShowDailyTaskGuide");
        Assert.True(u.DailyMissionBtn.interactable && u.ReceiveBtn.interactable);
    }

    [Fact]
    public void StrongGuides_LevelRedPacketThenClose()
    {
        Start();
        OpenGuide(ENGuideType.enLevel, 320, 900);
        var u = Guide;
        Assert.True(u.BGRoot_obj.activeSelf && u.TopBG_rect.gameObject.activeSelf && u.HandGroupAnis[1].gameObject.activeSelf);
        Assert.False(u.BottomBG_rect.gameObject.activeSelf || u.SpecialRoot_obj.activeSelf || u.HandGroupAnis[0].gameObject.activeSelf);
        Assert.Equal(new Vector3(320, 900), u.HandRoot_rect.localPosition);
        // With the extra true argument the right dialog is expected, not the left, and the hand
        // moves from index 1 to index 0.
        OpenGuide(ENGuideType.enRedPacket, 100, 200, true);
        Assert.True(u.HandGroupAnis[0].gameObject.activeSelf && u.RedPacketRightDialog_obj.activeSelf);
        Assert.False(u.HandGroupAnis[1].gameObject.activeSelf || u.RedPacketLeftDialog_obj.activeSelf);
        CloseGuide();
        // Closing plays hand 0's animation, and the overlay stays between 0.4 and 0.6 s before it
        // is removed.
        Assert.True(u.HandGroupAnis[0].isPlaying);
        Wait(.4f);
        Assert.NotNull(Guide);
        Wait(.2f);
        Assert.Null(Guide);
    }

    [Fact]
    public void GetMoneyBtnGuide_ClosesAfter8s()
    {
        Start();
        G.GetMoneyBtnGuideHolder_rect.localPosition = new Vector3(500, 50);
        Send("OnShowHandGuide", "8");
        Assert.Equal("showHandGuideSuccess(8)", Last);
        var u = Guide;
        Assert.False(u.BGRoot_obj.activeSelf);
        Assert.Equal(new Vector3(500, 50), u.HandRoot_rect.localPosition);
        Wait(7.9f);
        Assert.NotNull(Guide);
        Wait(.2f);
        Assert.Null(Guide);
        Assert.Equal("hideHandGuide()", Last);
        Assert.Equal(ENGuideType.enNone, User.Instance.GuideType);
    }

    [Fact]
    public void GetMoneyReminder_StopsOnCoinTap()
    {
        Start();
        var g = G;
        Send("OnShowHandGuide", "8");
        var a = g.GetMoneyBtnGuide_ani;
        Assert.True(a.isPlaying);
        // Tapping the coin during the reminder stops its animation, sets the light's alpha to 0,
        // removes the overlay and sends hideHandGuide before clickCoinValue(False).
        Tap(g.Coin);
        Assert.False(a.isPlaying);
        Assert.Equal(0, g.GetMoneyBtnGuideLight_img.color.a);
        Assert.Null(Guide);
        Assert.Equal(new[] { "hideHandGuide()", "clickCoinValue(False)" }, Calls.TakeLast(2));
    }

    [Fact]
    public void GuideIntercepts_WeakYieldsToStrongStrongIgnoresWeak()
    {
        Start();
        Send("OnShowHandGuide", "8");
        OpenGuide(ENGuideType.enLevel, 320, 900);
        Send("OnShowHandGuide", "8");
        var u = Guide;
        Assert.True(u.BGRoot_obj.activeSelf);
        Assert.Equal(new Vector3(320, 900), u.HandRoot_rect.localPosition);
        Wait(8.5f);
        Assert.NotNull(Guide);
    }

    [Fact]
    public void WeakHandGuides_PointDelayHandHideWhenDone()
    {
        Start();
        Level();
        var g = G;
        LevelManager.Instance.DestroyBlocker(1);
        LevelManager.Instance.PlaceCoinBlocker(10);
        Send("OnShowHandGuide", "1");
        Assert.Equal("showHandGuideSuccess(1)", Last);
        // The weak hand lives under RootRect, not in the overlay, and appears after a delay:
        // hidden at 0.1 s, shown and animating with alpha 1 by 0.3 s.
        Assert.Same(g.RootRect, g.WeakGuideRoot_rect.parent);
        Assert.Equal(new Vector3(210, 1400), g.WeakGuideRoot_rect.localPosition);
        Wait(.1f);
        Assert.False(g.WeakGuideRoot_obj.activeSelf);
        Wait(.2f);
        Assert.True(g.WeakGuideRoot_obj.activeSelf && g.WeakHand_ani.isPlaying);
        Assert.Equal(1, g.WeakHand_img.color.a);
        // A second weak id while one is showing only moves the hand, here from (210, 1400) to
        // (210, 1290).
        Send("OnShowHandGuide", "3");
        Assert.Equal(new Vector3(210, 1290), g.WeakGuideRoot_rect.localPosition);
        Send("OnWeakGuideChecked");
        Assert.Equal("hideHandGuide()", Last);
        Assert.False(g.WeakGuideRoot_obj.activeSelf);
        Assert.Equal(0, g.WeakHand_img.color.a);
    }

    [Fact]
    public void WeakGuides_DroppedWithoutTarget()
    {
        Start();
        Level();
        Send("OnReceiveCoinBtnHide");
        Send("OnRefreshDailyChestEvent", "{}");
        Send("ShowLotteryState", "false");
        for (int i = 0; i < 81; i++)
        {
            LevelManager.Instance.DestroyBlocker(0);
        }
        Calls.Clear();
        foreach (char id in "0134567")
        {
            Send("OnShowHandGuide", id.ToString());
        }
        Assert.Empty(Calls);
        Assert.Equal(ENGuideType.enNone, User.Instance.GuideType);
    }

    [Fact]
    public void BubbleGuide_FirstLaunchLiftsBubblesTapCloses()
    {
        Start();
        Level();
        var g = G;
        var b = g.BubbleRootMono.Bubble_list[0];
        Send("GetBubbleGuideSymbol", "true");
        Send("OnAddBubbleEvent", "{txt:'a',value:1}");
        Send("OnShowHandGuide", "9");
        Assert.Equal(new[] { "showBubbleGuideTip()", "showHandGuideSuccess(9)" }, Calls.TakeLast(2));
        var u = Guide;
        Assert.True(u.FullBG_obj.activeSelf && u.BubbleRoot_obj.activeSelf && u.BubbleTips_objs[0].activeSelf);
        Assert.False(u.TopBG_rect.gameObject.activeSelf || u.BubbleTips_objs[2].activeSelf);
        Assert.True(b.Bubble_canvas.overrideSorting);
        // The hand's local position is compared with the bubble button's world position, so the
        // two are expected to coincide here.
        Assert.Equal(b.Bubble_btn.transform.position, u.HandRoot_rect.localPosition);
        Tap(u.FullBG_btn);
        Wait(.4f);
        Assert.NotNull(Guide);
        Wait(.2f);
        Assert.Null(Guide);
        // Closing clears the bubble's overrideSorting, sends hideHandGuide then hideBubbleGuide,
        // and resets the first-launch symbol.
        Assert.False(b.Bubble_canvas.overrideSorting);
        Assert.Equal(new[] { "hideHandGuide()", "hideBubbleGuide()" }, Calls.TakeLast(2));
        Assert.False(User.Instance.GetBubbleGuideSymbol);
    }

    [Fact]
    public void BubbleGuide_HandSlidesTipShowsThenCloses()
    {
        Start();
        Level();
        // Without the symbol there is no background. The hand starts at (540, 520) and reaches the
        // bubble by 0.55 s, and because tip_text_switch is true, tip 2 shows instead of tip 0.
        Send("BubbleGuideInfoData", "{tip_show_delay:1,show_during:2,tip_text_switch:true}");
        Send("OnAddBubbleEvent", "{txt:'a',value:1}");
        Send("OnShowHandGuide", "9");
        var u = Guide;
        Assert.False(u.BGRoot_obj.activeSelf);
        Assert.Equal(new Vector3(540, 520), u.HandRoot_rect.localPosition);
        Wait(.55f);
        Assert.Equal(G.BubbleRootMono.Bubble_list[0].Bubble_btn.transform.position, u.HandRoot_rect.localPosition);
        Calls.Clear();
        Wait(1);
        Assert.True(u.BubbleTips_objs[2].activeSelf);
        Assert.False(u.BubbleTips_objs[0].activeSelf);
        Assert.Equal(new[] { "showBubbleGuideTip()" }, Calls);
        // The guide is still present 2.95 s after it was shown and gone by 3.15 s, ending with
        // hideBubbleGuide.
        Wait(1.4f);
        Assert.NotNull(Guide);
        Wait(.2f);
        Assert.Null(Guide);
        Assert.Equal("hideBubbleGuide()", Last);
    }

    [Fact]
    public void BubbleGuide_BackKeyCloses()
    {
        Start();
        Send("OnAddBubbleEvent", "{txt:'a',value:1}");
        Send("OnShowHandGuide", "9");
        // The Android back message closes the bubble guide with the same 0.4 to 0.6 s exit as a
        // tap.
        Send("OnReceiveAndroidBackCloseBubbleGuide");
        Wait(.4f);
        Assert.NotNull(Guide);
        Wait(.2f);
        Assert.Null(Guide);
        Assert.Equal("hideBubbleGuide()", Last);
    }
}
