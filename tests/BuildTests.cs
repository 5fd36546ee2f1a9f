using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One scene helper for every test: a fresh saved-values folder, then the example's scene with Menus started.
public static class Make
{
    public static GameServer Server = new GameServer();
    static int Port;

    // The game's server stand-in on a free loopback port; games.example reaches it through HTTP_PROXY.
    static Make()
    {
        var Free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        Free.Start();
        Port = ((System.Net.IPEndPoint)Free.LocalEndpoint).Port;
        Free.Stop();
        Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + Port);
        Server.Start(Port);
    }

    public static void Restart() { Server.Start(Port); }

    // Frames, in real time, until the server's answers have come in.
    public static void Until(Host Host, Func<bool> Done)
    {
        for (var i = 0; i < 2000 && !Done(); i++) { Host.Frame(); System.Threading.Thread.Sleep(2); }
    }

    public static Host Scene(bool NewUI = false, bool VR = false, bool Pad = false)
    {
        var Folder = Path.Combine(Path.GetTempPath(), "menus-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", Folder);
        PlayerPrefs.Reload();
        Menus.RetrievedAndroidStorefrontThisSession = false;
        Menus.AndroidStorefrontPath = "AndroidStorefront";
        Unibill.Unibiller.Reset();
        Menus.ServerTimeSynced = false;
        return new Host(NewUI, VR, Pad);
    }

    public static bool Reported(string Text) { return Engine.Reports.Contains(Text); }
}

public class BuildTests
{
    [Fact]
    public void StorefrontIsReadFromTheShippedFile()
    {
        Make.Scene();
        Assert.Equal(AndroidStorefronts.Google, Menus.AndroidStorefront());
        Assert.True(Menus.RetrievedAndroidStorefrontThisSession);
    }

    [Fact]
    public void MuteIsSavedAndRestoredAtTheNextStart()
    {
        var Host = Make.Scene();
        Host.Menus.MuteAudio(true);
        Assert.Equal(0, AudioListener.volume);
        AudioListener.volume = 1;
        PlayerPrefs.Reload();
        var Again = new Host();
        Assert.True(Again.Menus.Mute);
        Assert.Equal(0, AudioListener.volume);
        Again.Menus.MuteAudio(false);
        Assert.Equal(1, AudioListener.volume);
    }
}
