using UnityEngine;
using Xunit;

public class VRTests
{
    static GameObject Twin(Host Host, string Name) { return System.Array.Find(Host.Menus.GUITextures3D, t => t.name == Name + "3D"); }

    [Fact]
    public void EachShownTextureAndTextHasATwinPlacedAndColouredLikeIt()
    {
        var Host = Make.Scene(VR: true);
        var Play = Twin(Host, "Play");
        Assert.True(Play.activeSelf);
        Assert.Equal(new Vector3(0, 0.3f, 1 - 1 / 20000f), Play.transform.localPosition);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), ((Renderer)Play.GetComponent(typeof(Renderer))).sharedMaterial.color);
        var Text = System.Array.Find(Host.Menus.GUITextsMeshes3D, t => t.name == "PlayText3D");
        Assert.Equal("PLAY", Text.text);
        Host.Run("call Fade 0.5");
        Assert.True(((Renderer)Host.Menus.VRFade.GetComponent(typeof(Renderer))).enabled);
    }

    [Fact]
    public void TheGazeLightsAButtonNotABackgroundThatATapPressesAndLookingAwayHidesTheDot()
    {
        var Host = Make.Scene(VR: true);
        Host.Run("look Options");
        Assert.Equal(Twin(Host, "Options"), Host.Menus.LitButton);
        Assert.True(Host.Menus.VRDot.activeSelf);
        Assert.Equal(1, ((GUITexture)Host.Find("Options").GetComponent(typeof(GUITexture))).color.r);
        Host.Tap("Play");
        Assert.True(Make.Reported("Message ButtonWasPressed(Options)"));
        Assert.False(Make.Reported("Message ButtonWasPressed(Play)"));
        Host.Run("call Sho Boards");
        Host.Run("look BoardsImage");
        Assert.Null(Host.Menus.LitButton);
        Host.Run("look away");
        Assert.Null(Host.Menus.LitButton);
        Assert.False(Host.Menus.VRDot.activeSelf);
    }

    [Fact]
    public void GamepadAimingLandsTheCrosshairOnWhatItHitsAndKeepsItsAimAtNothing()
    {
        var Host = Make.Scene(VR: true, Pad: true);
        Host.Run("set GunsModulePresent True");
        Host.Run("set VRGamepadAiming True");
        Host.Menus.OVRCameraLeft.rotation = Host.Menus.OVRCameraRight.rotation = Quaternion.Euler(new Vector3(0, 60, 0));
        Host.Frame();
        Assert.Equal(1.14f, Host.Menus.VRCrosshairParent.transform.localScale.x, 2);
        Host.Run("look away");
        Assert.True(Host.Menus.VRCrosshairParent.transform.forward.z < 0);
        Assert.Null(Host.Menus.LitButton);
    }

    [Fact]
    public void AHiddenMenuHidesItsTwins()
    {
        var Host = Make.Scene(VR: true);
        Host.Run("call Sho OptionsMenu");
        Assert.True(Twin(Host, "Sound").activeSelf);
        Host.Run("call Hid OptionsMenu");
        Assert.False(Twin(Host, "Sound").activeSelf);
    }
}
