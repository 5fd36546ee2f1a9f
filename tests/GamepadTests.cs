using UnityEngine;
using Xunit;

public class GamepadTests
{
    static Color ColorOf(Host Host, string Name) { return ((GUITexture)Host.Find(Name).GetComponent(typeof(GUITexture))).color; }

    [Fact]
    public void TheStickMovesTheHighlightToTheNearestButtonThatWay()
    {
        var Host = Make.Scene(Pad: true);
        Host.Run("pad 0 1");
        Assert.Equal("Help", Host.Menus.ChosenButton.name);
        Host.Run("pad 0 1");
        Assert.Equal("Play", Host.Menus.ChosenButton.name);
        Assert.Equal(Color.white.r, ColorOf(Host, "Play").r);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), ColorOf(Host, "Help"));
        Host.Run("pad 1 0");
        Assert.Equal("Help", Host.Menus.ChosenButton.name);
    }

    [Fact]
    public void AAndTheRightTriggerPressTheHighlightedButton()
    {
        var Host = Make.Scene(Pad: true);
        Host.Run("call Highlight Options");
        Host.Run("pad a");
        Assert.True(Make.Reported("Message ButtonWasPressed(Options)"));
        Host.Run("call Highlight Login");
        Host.Run("pad rt 1");
        Host.Run("call CheckController");
        Host.Frame();
        Assert.True(Make.Reported("Message ButtonWasPressed(Login)"));
    }

    [Fact]
    public void BPressesExitAndReturnsTheHighlightToTheLastButtonShown()
    {
        var Host = Make.Scene(Pad: true);
        Host.Run("call Highlight Play");
        Host.Run("call Sho Store");
        Host.Run("pad b");
        Assert.False(Scene.Find(Host.Menus.GUI, "Store").activeSelf);
        Assert.Equal("Play", Host.Menus.ChosenButton.name);
    }

    [Fact]
    public void APadPluggedInAfterTheStartIsIgnored()
    {
        var Host = Make.Scene();
        Input.Axes["X Axis"] = 1;
        Host.Run("pad a");
        Assert.False(Menus.IsController);
        Assert.Equal(0, Menus.ControllerAxis(0));
        Assert.Equal(3, Menus.ControllerButton(6));
        Assert.Null(Host.Menus.ChosenButton);
    }
}
