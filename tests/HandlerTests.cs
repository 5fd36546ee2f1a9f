using System;
using UnityEngine;
using Xunit;

public class HandlerTests
{
    [Fact]
    public void TheKeyboardTypesAndDeletesThePlayersName()
    {
        var Host = Make.Scene();
        Menus.PlayerName = string.Empty;
        Host.Run("call Sho CustomKeyboard");
        Host.Tap("KeyboardDelete");
        Assert.Equal(string.Empty, Menus.PlayerName);
        Host.Tap("KeyboardA");
        Host.Tap("KeyboardN");
        Host.Tap("KeyboardN");
        Host.Tap("KeyboardDelete");
        Assert.Equal("AN", Menus.PlayerName);
        Host.Tap("KeyboardDone");
        Assert.False(Host.Menus.CustomKeyboard.activeSelf);
    }

    [Fact]
    public void LoginFillsAnEmptyNameOrShowsTheErrorPopup()
    {
        var Host = Make.Scene();
        Menus.PlayerName = string.Empty;
        Environment.SetEnvironmentVariable("SOCIAL_USER", null);
        Host.Tap("Login");
        Assert.Equal("SIGNING IN FAILED.", ((GUIText)Host.Find("PopupText").GetComponent(typeof(GUIText))).text);
        Host.Tap("Popup1");
        Environment.SetEnvironmentVariable("SOCIAL_USER", "Sam");
        Host.Tap("Login");
        Assert.Equal("Sam", Menus.PlayerName);
        Environment.SetEnvironmentVariable("SOCIAL_USER", null);
    }

    [Fact]
    public void GoogleGameServicesOpenThePlatformUIOnlyOnGoogle()
    {
        var Host = Make.Scene();
        Host.Run("call ButtonWasPressed GoogleGameServicesLeaderboards");
        Host.Run("call ButtonWasPressed GoogleGameServicesAchievements");
        Assert.True(Make.Reported("Social: leaderboards shown"));
        Assert.True(Make.Reported("Social: achievements shown"));
        Engine.Reports.Clear();
        Menus.RetainedAndroidStorefront = AndroidStorefronts.Amazon;
        Host.Run("call ButtonWasPressed GoogleGameServicesLeaderboards");
        Assert.False(Make.Reported("Social: leaderboards shown"));
    }

    [Fact]
    public void AFriendMatchStartsAgainstThatOpponentOrFails()
    {
        OnlineTests.Report("Fran", 21);
        OnlineTests.Find(21);
        var Friend = Menus.OpponentDatabaseID;
        var Host = OnlineTests.Report("Gil", 22);
        Menus.OpponentName = string.Empty;
        Saver.Set("totalWins", 7);
        Host.Run("call ButtonWasPressed Friend" + Friend);
        Make.Until(Host, () => Make.Reported("Message MatchStarted"));
        Assert.True(Menus.IsFriendMatch);
        Assert.Equal("Fran", Menus.OpponentName);
        Menus.CurrentBoard = 0;
        Host.Run("call LeaderboardsWasPressed Leaderboards");
        Make.Until(Host, () => ((GUIText)Host.Find("BoardsLeftScore").GetComponent(typeof(GUIText))).text != string.Empty);
        Assert.StartsWith("7\n", ((GUIText)Host.Find("BoardsLeftScore").GetComponent(typeof(GUIText))).text);
        Host.Run("call ButtonWasPressed Friend99999");
        Make.Until(Host, () => Scene.Find(Host.Menus.GUI, "Popup").activeSelf);
        Assert.Equal("NO MATCH FOUND", ((GUIText)Host.Find("PopupHeadText").GetComponent(typeof(GUIText))).text);
    }
}
