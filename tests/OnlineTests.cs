using System;
using UnityEngine;
using Xunit;

public class OnlineTests
{
    static string Text(Host Host, string Name) { return ((GUIText)Host.Find(Name).GetComponent(typeof(GUIText))).text; }
    static bool Shown(Host Host, string Name) { return Scene.Find(Host.Menus.GUI, Name).activeSelf; }

    public static Host Report(string Name, int Mode)
    {
        var Host = Make.Scene();
        Menus.PlayerName = Name;
        Menus.GameMode = Mode;
        Menus.MatchAction = "0123456789ABCDEF";
        var Before = Make.Server.Reported;
        Host.Run("call ReportMatch");
        Make.Until(Host, () => Make.Server.Reported > Before);
        Assert.True(Make.Reported("Message MatchPrefixGenerate"));
        return Host;
    }

    public static Host Find(int Mode)
    {
        var Host = Make.Scene();
        Host.Run("call FindMatch " + Mode);
        Assert.Equal("FINDING MATCH", Text(Host, "LoadingText"));
        Make.Until(Host, () => !Host.Menus.LoadingMenu.activeSelf);
        return Host;
    }

    [Fact]
    public void ServerTimeIsStoredAtStartAndAfterAPauseOfAMinute()
    {
        var Host = Make.Scene();
        Make.Until(Host, () => Menus.ServerTimeSynced);
        Assert.InRange(Menus.ServerSeconds, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 5, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        Menus.ServerTimeSynced = false;
        Host.Run("pause");
        Host.Run("resume");
        Host.Wait(1);
        Assert.False(Menus.ServerTimeSynced);
        Host.Run("pause");
        Host.Menus.LastPauseTime = DateTime.Now.AddSeconds(-61);
        Host.Run("resume");
        Make.Until(Host, () => Menus.ServerTimeSynced);
        Assert.True(Menus.ServerTimeSynced);
    }

    [Fact]
    public void WithTheServerDownTimeStaysUnsyncedAndRequestsShowTheErrorPopup()
    {
        Make.Server.Stop();
        try
        {
            var Host = Make.Scene();
            Host.Run("call LeaderboardsWasPressed Leaderboards");
            Host.Run("call FindMatch 9");
            Make.Until(Host, () => Shown(Host, "BoardsError") && Shown(Host, "Popup"));
            Assert.True(Shown(Host, "BoardsError"));
            Assert.False(Menus.ServerTimeSynced);
            Assert.Equal("NO MATCH FOUND", Text(Host, "PopupHeadText"));
            Saver.Set("ClaimedPrizeBefore", true);
            Host.Run("call ClaimPrize");
            Make.Until(Host, () => Text(Host, "PopupHeadText") == "ERROR");
            Assert.Equal("ERROR", Text(Host, "PopupHeadText"));
        }
        finally { Make.Restart(); }
    }

    [Fact]
    public void TheFirstPrizeIsLocalLaterOnesAreClaimedAtTheServer()
    {
        var Host = Make.Scene();
        Menus.TutorialState = 0;
        Host.Run("call ClaimPrize");
        Host.Wait(2);
        Assert.True(Menus.FirstPrize);
        Assert.Equal(1, Menus.TutorialState);
        Assert.Equal("PRIZE", Text(Host, "PopupHeadText"));
        Assert.InRange(Menus.TimeUntilNextPrize, 86000, 86400);
        Saver.Set("LastPrizeClaim", 1);
        Host.Run("call ClaimPrize");
        Make.Until(Host, () => Engine.Reports.FindAll(r => r == "Message PrizeClaimed").Count == 2);
        Assert.Equal(2, Engine.Reports.FindAll(r => r == "Message PrizeClaimed").Count);
        Assert.False(Menus.FirstPrize);
        Saver.Set("LastPrizeClaim", 1);
        Host.Run("call ClaimPrize");
        Make.Until(Host, () => Text(Host, "PopupText") == "NO PRIZE IS READY YET.");
        Assert.Equal("NO PRIZE IS READY YET.", Text(Host, "PopupText"));
    }

    [Fact]
    public void LeaderboardsShowTheRanksAndSwitchBoards()
    {
        Report("Lee Board", 5);
        var Host = Make.Scene();
        Host.Tap("Leaderboards");
        Assert.Equal("GETTING SCORES", Text(Host, "LoadingText"));
        Make.Until(Host, () => Text(Host, "BoardsLeftName").Contains("Lee Board"));
        Assert.Equal("WINS", Text(Host, "BoardsTitle"));
        Assert.StartsWith("1.\n", Text(Host, "BoardsLeftNum"));
        Host.Tap("LeaderboardsNext");
        Make.Until(Host, () => Text(Host, "BoardsLeftScore") != string.Empty);
        Assert.Equal("LEVEL", Text(Host, "BoardsTitle"));
        Assert.False(Shown(Host, "BoardsError"));
        Host.Menus.LeaderboardsGotScores("1,Ann,3,2,Bob,2,3,Cy,1".Split(','));
        Host.Menus.LeaderboardsGotScores("1,Ann,3,2,Bob,2,3,Cy,1".Split(','));
        Assert.Equal("Ann\nBob\n", Text(Host, "BoardsLeftName"));
        Assert.Equal("Cy\n", Text(Host, "BoardsRightName"));
    }

    [Fact]
    public void AReportedMatchIsFoundByAnotherDeviceAndNoneFailsOrIsCancelled()
    {
        var Before = Make.Server.Reported;
        Menus.MatchAction = "short";
        Make.Scene().Run("call ReportMatch");
        Assert.Equal(Before, Make.Server.Reported);
        var Cancelled = Make.Scene();
        Cancelled.Run("call FindMatch 12");
        Cancelled.Tap("EXIT");
        Make.Until(Cancelled, () => !Cancelled.Menus.LoadingMenu.activeSelf);
        Cancelled.Wait(6);
        Assert.False(Shown(Cancelled, "Popup"));
        var Reporter = Report("Ann Smith", 12);
        Assert.Equal("12-" + Menus.RandomSeed, Menus.MatchPrefix);
        var Seed = Menus.RandomSeed;
        Find(12);
        Assert.True(Make.Reported("Message MatchStarted"));
        Assert.Equal("Ann Smith", Menus.OpponentName);
        Assert.Equal(Seed, Menus.RandomSeed);
        Assert.True(Menus.IsSim);
    }

    [Fact]
    public void TheOpponentAsksForARematchOrDeclines()
    {
        Report("Rex", 13);
        var Host = Find(13);
        Host.Run("call Sho GameOver");
        UnityEngine.Random.InitState(3);
        Host.Run("call RematchWait");
        Make.Until(Host, () => Text(Host, "GameOverSpeech") == "Play again?");
        Host.Tap("GameOverRematch");
        Assert.True(Make.Reported("Message RematchStarted"));
        Assert.Equal("Rex", Menus.OpponentName);
        UnityEngine.Random.InitState(2);
        Host.Run("call RematchWait");
        Host.Wait(11);
        Assert.True(Make.Reported("Message RematchDeniedByOpponent"));
    }
}
