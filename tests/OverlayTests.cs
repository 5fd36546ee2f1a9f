using UnityEngine;
using Xunit;

public class OverlayTests
{
    static string Text(Host Host, string Name) { return ((GUIText)Host.Find(Name).GetComponent(typeof(GUIText))).text; }
    static string UIText(Host Host, string Name) { return ((UnityEngine.UI.Text)Host.Find(Name).GetComponent(typeof(UnityEngine.UI.Text))).text; }

    [Fact]
    public void LoadingShowsItsTextInCapitalsPulsesAndItsDarkFormBlocksTaps()
    {
        var Host = Make.Scene();
        Host.Run("call LoadingExit \"finding a match\" \"vs bob\"");
        Assert.Equal("FINDING A MATCH", Text(Host, "LoadingText"));
        Assert.Equal("VS BOB", Text(Host, "LoadingMatchText"));
        var Before = Host.Menus.LoadingWheel.color;
        Host.Frames(3);
        Assert.NotEqual(Before, Host.Menus.LoadingWheel.color);
        Host.Run("call LoadingMatchTextSet \"2 players\"");
        Assert.Equal("2 players", Text(Host, "LoadingMatchText"));
        Host.Run("call LoadingDark wait");
        Assert.True(Host.Menus.LoadingDarkButton.activeSelf);
        Assert.False(Host.Menus.LoadingExitButton.activeSelf);
        Host.Tap("Play");
        Assert.False(Make.Reported("Message ButtonWasPressed(Play)"));
        var UI = Make.Scene(NewUI: true);
        UI.Run("call LoadingExit \"finding a match\" \"vs bob\"");
        Assert.Equal("VS BOB", UIText(UI, "LoadingMatchText"));
    }

    [Fact]
    public void OldPopupsBreakTheirTextAndTheirButtonsCloseThemOrShowTheStore()
    {
        var Host = Make.Scene();
        Host.Menus.PopupBreakLength = 12;
        Host.Run("call Popup \"\" \"one two three four five\"");
        Assert.Equal(string.Empty, Text(Host, "PopupHeadText"));
        Assert.Equal("ONE TWO\nTHREE FOUR\nFIVE", Text(Host, "PopupText"));
        Host.Tap("Popup1");
        Assert.False(Scene.Find(Host.Menus.GUI, "Popup").activeSelf);
        Host.Run("call Popup1 Head Text Instance done");
        Assert.Equal("DONE", Text(Host, "Popup1Text"));
        Host.Run("call Popup2 Unlock \"Not enough coins\" UnlockNotEnough");
        Assert.Equal("YES", Text(Host, "PopupTwo1Text"));
        Host.Tap("PopupTwo1");
        Assert.True(Scene.Find(Host.Menus.GUI, "Store").activeSelf);
        Assert.False(Scene.Find(Host.Menus.GUI, "Popup").activeSelf);
        Host.Run("call PopupShare Share \"Tell your friends\" Share");
        Assert.True(Host.Find("PopupShareTwitter").activeInHierarchy);
    }

    [Fact]
    public void RateAsksAndYesOpensTheStorePage()
    {
        var Host = Make.Scene();
        Host.Run("call RateApp");
        Host.Tap("PopupTwo1");
        Assert.True(Make.Reported("Application.OpenURL https://play.google.com/store/apps/details?id=com.example.menus"));
    }

    [Fact]
    public void NewUIPopupsCallBackOnCloseAfterTheirDelay()
    {
        var Host = Make.Scene(NewUI: true);
        Host.Run("call Popup Head Body @callback 1");
        Assert.Equal("Head", UIText(Host, "PopupHeadText"));
        Host.Tap("Popup");
        Assert.False(Make.Reported("Popup closed"));
        Host.Wait(1);
        Host.Tap("Popup");
        Assert.True(Make.Reported("Popup closed"));
        Assert.False(Host.Menus.PopupMenu.activeSelf);
        Host.Menus.PopupUIHeadText = null;
        Host.Run("call Popup Choose \"Which one\" Left Right @callback");
        Assert.Equal("Choose. Which one", UIText(Host, "PopupText"));
        Assert.Equal("LEFT", UIText(Host, "PopupButton1Text"));
        Host.Tap("PopupTwo1");
        Assert.True(Make.Reported("Popup answered True"));
    }

    [Fact]
    public void OldGUIOnlyPopupsLogTheirErrorInTheNewUI()
    {
        var Host = Make.Scene(NewUI: true);
        Host.Run("call Popup1 a b c d");
        Host.Run("call Popup2 a b c");
        Host.Run("call PopupShare a b c");
        Assert.True(Make.Reported("Error: Popup1() not supported in new UI system"));
        Assert.True(Make.Reported("Error: Popup2() not supported in new UI system"));
        Assert.True(Make.Reported("Error: PopupShare() not supported in new UI system"));
    }

    [Fact]
    public void FadesReachTheirAlphaBlockTouchesWhileFadingOutAndHideAtZero()
    {
        var Host = Make.Scene();
        Host.Run("call Fade 0 10");
        Host.Frames(3);
        Assert.False(Host.Menus.FadeTexture.enabled);
        Host.Run("call FadeLight 0.5");
        Assert.True(Host.Menus.IsFadingOut);
        Assert.Equal(Host.Menus.LightTexture, Host.Menus.FadeTexture.texture);
        Host.Tap("Play");
        Assert.False(Make.Reported("Message ButtonWasPressed(Play)"));
        Host.Wait(2);
        Assert.Equal(0.5f, Host.Menus.FadeTexture.color.a);
        Assert.False(Host.Menus.IsFadingOut);
        var UI = Make.Scene(NewUI: true);
        UI.Run("call FadeColor 0 1,0,0 10");
        UI.Frames(3);
        Assert.Equal(0, UI.Menus.FadeImage.color.g);
        Assert.False(UI.Menus.FadeImage.enabled);
    }

    [Fact]
    public void FadeAudioRampsAndStopsAtZero()
    {
        var Host = Make.Scene();
        var Source = Host.Menus.EffectsSource;
        Source.volume = 0;
        Host.Run("call FadeAudio effects 1 2");
        Assert.True(Source.isPlaying);
        Host.Wait(1);
        Assert.Equal(1, Source.volume);
        Host.Run("call FadeAudio effects 0 2");
        Host.Wait(1);
        Assert.Equal(0, Source.volume);
        Assert.False(Source.isPlaying);
    }
}
