using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One scene helper for every test: a fresh saved-values folder, then the example's scene with Menus started.
public static class Make
{
    public static Host Scene(bool NewUI = false, bool VR = false, bool Pad = false)
    {
        var Folder = Path.Combine(Path.GetTempPath(), "menus-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", Folder);
        PlayerPrefs.Reload();
        Menus.RetrievedAndroidStorefrontThisSession = false;
        Menus.AndroidStorefrontPath = "AndroidStorefront";
        Unibill.Unibiller.Reset();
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
