/*
 * Checks the loading screen from app start to board entry. It covers the first calls the game
 * makes and how the flavor id and loading UI config answers set in Answers choose the text and bar
 * style. It also checks how the bar fills and the red packet follows it, and how a status failure
 * and the age button behave.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : Game
{
    [Fact]
    public void AppStart_AsksAppAndOpensScreens()
    {
        Start();
        // Start asks for the flavor id and then the loading UI config, with no other call, and the
        // bar starts empty.
        Assert.Equal(new[] { "getFlavorId()", "getLoadingUiConfig()" }, Calls);
        Assert.NotNull(GameObject.Find("AndroidManager"));
        Assert.Equal(0, Loading.Progress.fillAmount);
        Assert.False(G.Root.activeSelf);
    }

    [Fact]
    public void LoadingScreen_GoldTextState1BarEasesRedPacketFollows()
    {
        Answers["getFlavorId"] = "2";
        Answers["getLoadingUiConfig"] = "{text_style:1,loading_bar_style:2,text:'hi'}";
        Start();
        var l = Loading;
        Assert.True(l.Launch_text_glod.activeSelf && l.State1.activeSelf && l.RedPackGroup_obj.activeSelf);
        Assert.False(l.Launch_text.activeSelf || l.State2.activeSelf);
        Assert.Equal("hi", l.State1_Tip_txt.text);
        Wait(.017f);
        // The bar eases towards 0.98: one 0.017 s step adds 0.98/30, and after 2 s it is past 0.95
        // but still below 0.98. The red packet's x is 950 times the fill, so a fill of 0.96 puts
        // it at 912.
        Assert.Equal(.98f / 30, l.Progress.fillAmount, 4);
        Wait(2);
        float f = l.Progress.fillAmount;
        Assert.InRange(f, .95f, .979f);
        Assert.Equal(950 * f, l.RedPack_rect.anchoredPosition.x, 2);
    }

    [Fact]
    public void LoadingScreen_PlainTextState2RedPacketHidden()
    {
        Answers["getFlavorId"] = "1";
        Answers["getLoadingUiConfig"] = "{text_style:3,loading_bar_style:1,text:'t'}";
        Start();
        var l = Loading;
        Assert.True(l.Launch_text.activeSelf && l.State2.activeSelf);
        Assert.False(l.Launch_text_glod.activeSelf || l.State1.activeSelf || l.RedPackGroup_obj.activeSelf);
        Assert.Equal("t", l.State2_Tip_txt.text);
        Wait(1);
        // With this config the red packet group is hidden and stays at zero while the bar fills.
        Assert.Equal(Vector2.zero, l.RedPack_rect.anchoredPosition);
    }

    [Fact]
    public void LoadingEnd_BoardEntryClosesLoading()
    {
        Start();
        Level();
        Assert.Null(Loading);
    }

    [Fact]
    public void GameStatusFailure_StopsAndHidesBar()
    {
        Start();
        Wait(.1f);
        // GameStatusFailure freezes the bar at its current fill and hides the loading object, the
        // bar and its root, but leaves the screen open.
        Send("GameStatusFailure");
        var l = Loading;
        float f = l.Progress.fillAmount;
        Wait(.5f);
        Assert.Equal(f, l.Progress.fillAmount);
        Assert.False(l.Loading.activeSelf || l.Progress.gameObject.activeSelf || l.ProgressRoot.activeSelf);
        Assert.NotNull(Loading);
    }

    [Fact]
    public void RightAgeTap_TellsApp()
    {
        Start();
        Tap(Loading.RightAgeBtn);
        Assert.Equal("clickRightAgeIcon()", Last);
    }
}
