using UnityEngine;
using Xunit;

public class TouchTests
{
    static GUITexture Texture(Host Host, string Name) { return (GUITexture)Host.Find(Name).GetComponent(typeof(GUITexture)); }

    [Fact]
    public void TapDarkensPlaysTheSoundAndPressesTheButtonOnRelease()
    {
        var Host = Make.Scene();
        var Play = Texture(Host, "Play");
        Input.touches = new[] { new Touch { position = Host.Centre(Play.gameObject), phase = TouchPhase.Began } };
        Host.Frame();
        Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 0.5f), Play.color);
        Assert.True(Make.Reported("Sound: Tap at volume 1"));
        Assert.False(Make.Reported("Message ButtonWasPressed(Play)"));
        Input.touches = new[] { new Touch { position = Host.Centre(Play.gameObject), phase = TouchPhase.Ended } };
        Host.Frames(2);
        Assert.True(Make.Reported("Message ButtonWasPressed(Play)"));
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), Play.color);
    }

    [Fact]
    public void MutedTapPlaysNothingAndATapEndingElsewherePressesNothing()
    {
        var Host = Make.Scene();
        Host.Menus.MuteSounds = true;
        Host.Drag("Play", 0, -300);
        Host.Run("drag Store 0 10");
        Host.Run("tap PlayText");
        Assert.False(Make.Reported("Sound: Tap at volume 1"));
        Assert.False(Make.Reported("Message ButtonWasPressed(Play)"));
        Assert.Equal(-1, Host.Menus.TouchOnMenuButton);
    }

    [Fact]
    public void TheFrontMostOfTwoOverlappingButtonsIsPressedAndAMouseClickPressesToo()
    {
        var Host = Make.Scene();
        Host.Tap("Help");
        Assert.True(Make.Reported("Message ButtonWasPressed(Help)"));
        Assert.False(Make.Reported("Message ButtonWasPressed(Play)"));
        Host.Run("click Options");
        Assert.True(Make.Reported("Message ButtonWasPressed(Options)"));
    }

    [Fact]
    public void ExitHidesItsMenu()
    {
        var Host = Make.Scene();
        Host.Run("call Sho OptionsMenu");
        Host.Tap("EXIT");
        Assert.False(Scene.Find(Host.Menus.GUI, "OptionsMenu").activeSelf);
    }

    [Fact]
    public void InATutorialOnlyTheAllowedButtonWorksAndAdvancesTheTutorial()
    {
        var Host = Make.Scene();
        Host.Menus.IsTutorial = true;
        Host.Menus.TutorialAllow = "Options";
        Menus.TutorialState = 0;
        Host.Tap("Play");
        Assert.False(Make.Reported("Message ButtonWasPressed(Play)"));
        Host.Tap("Options");
        Assert.True(Make.Reported("Message ButtonWasPressed(Options)"));
        Assert.Equal(1, Menus.TutorialState);
    }

    [Fact]
    public void AScrollFollowsTheFingerStaysInItsLimitAndGlidesOn()
    {
        var Host = Make.Scene();
        var List = Host.Find("List").transform;
        Host.Drag("List", 0, 64);
        var Released = List.localPosition.y;
        Assert.InRange(Released, 0.1f, 0.5f);
        Host.Frames(5);
        Assert.True(List.localPosition.y > Released);
        Host.Drag("List", 0, 2000);
        Host.Wait(2);
        Assert.Equal(0.5f, List.localPosition.y);
    }

    [Fact]
    public void BackKeyQuitsUnlessAPublishingProjectCapturesIt()
    {
        var Host = Make.Scene();
        Host.Menus.IsPublishingProject = Host.Menus.PublishingCaptureBackButton = true;
        Host.Run("key escape");
        Assert.True(Make.Reported("Message PublishingBackButton"));
        Assert.True(Engine.Running);
        Host.Menus.PublishingCaptureBackButton = false;
        Host.Run("key escape");
        Assert.False(Engine.Running);
    }

    [Fact]
    public void NewUIClickIsBroadcastAndItsTouchIsKeptOnlyInTouchesAll()
    {
        var Host = Make.Scene(NewUI: true);
        UnityEngine.EventSystems.EventSystem.current.PointersOverUI.Add(0);
        Input.touches = new[] { new Touch { fingerId = 0, phase = TouchPhase.Began } };
        Host.Frame();
        Assert.Empty(Host.Menus.Touches);
        Assert.Single(Host.Menus.TouchesAll);
        Host.Tap("Play");
        Assert.True(Make.Reported("Message ButtonWasPressed(Play)"));
        Host.Run("drag Play 0 10");
    }
}
