using System;
using UnityEngine;

// The scene Unity would load for the menus: blank placeholders named as the menu script looks them up, and the
// inspector fields a scene sets. Old GUI by default; a NewUI canvas with newUI; the VR camera objects with vr.
public static class Scene
{
    public static Menus Build(bool NewUI, bool VR)
    {
        Engine.Reset();
        global::Menus.IsVR = VR;
        global::Menus.NewUI = null;
        var Holder = new GameObject("Menus");
        var Dark = new Texture2D(1, 1, TextureFormat.ARGB32, false) { name = "Dark" };
        GameObject GUI = null;
        if (NewUI) BuildNewUI();
        else GUI = BuildGUI(VR);
        var Menus = (Menus)Holder.AddComponent(typeof(Menus));
        Menus.GUI = GUI;
        Menus.DarkTexture = Dark;
        Menus.TapSound = new AudioClip { name = "Tap" };
        Menus.BackSound = new AudioClip { name = "Back" };
        if (!NewUI)
        {
            var Buttons = new System.Collections.Generic.List<GameObject>();
            foreach (GUITexture Each in GUI.GetComponentsInChildren(typeof(GUITexture), true))
                if (Each.texture != null && Each.name != "List") Buttons.Add(Each.gameObject);
            Menus.Buttons = Buttons.ToArray();
            Menus.ButtonsTouchZones = Array.ConvertAll(Menus.Buttons, b => Vector2.one);
            Menus.Scrolls = new[] { Find(GUI, "List") };
            Menus.ScrollsLimitArray = new[] { 1f };
            Menus.ScrollsDirection = new[] { false };
            Menus.CustomKeyboard = Find(GUI, "CustomKeyboard");
        }
        else
        {
            Menus.GameOverSpeech = (UnityEngine.UI.Text)Find(Menus.NewUI, "GameOverSpeech").GetComponent(typeof(UnityEngine.UI.Text));
            foreach (UnityEngine.UI.Button Each in Menus.NewUI.GetComponentsInChildren(typeof(UnityEngine.UI.Button), true))
                if (Each.name != "Popup" && !Each.name.StartsWith("PopupTwo"))
                {
                    var Name = Each.name;
                    Each.onClick.AddListener(() => Menus.Menu.ButtonWasPressedBroadcast(Name));
                }
        }
        foreach (var Field in Boards)
            typeof(Menus).GetField(Field).SetValue(Menus, Find(NewUI ? global::Menus.NewUI : GUI, Field).GetComponent(NewUI ? typeof(UnityEngine.UI.Text) : typeof(GUIText)));
        if (VR) BuildVR(Menus);
        return Menus;
    }

    static readonly string[] Boards = { "BoardsTitle", "BoardsError", "BoardsLeftNum", "BoardsLeftName", "BoardsLeftScore", "BoardsRightNum", "BoardsRightName", "BoardsRightScore" };

    public static GameObject Find(GameObject Root, string Name)
    {
        var Found = Menus.Get(Root.transform, Name);
        return Found == null ? null : Found.gameObject;
    }

    static GameObject Child(GameObject Parent, string Name, bool Active = true)
    {
        var Made = new GameObject(Name);
        if (Parent != null) Made.transform.parent = Parent.transform;
        Made.SetActive(Active);
        return Made;
    }

    // A GUITexture placed as Unity's old GUI does: at the screen's centre, offset by its pixel inset (design pixels).
    static GameObject Texture(GameObject Parent, string Name, float X, float Y, float W, float H, float Z, string Label = null)
    {
        var Made = Child(Parent, Name);
        Made.transform.localPosition = new Vector3(0.5f, 0.5f, Z);
        Made.transform.localScale = new Vector3(0, 0, 1);
        var Texture = (GUITexture)Made.AddComponent(typeof(GUITexture));
        Texture.pixelInset = new Rect(X, Y, W, H);
        Texture.texture = new Texture2D(1, 1, TextureFormat.ARGB32, false) { name = Label == "Back" ? "Back" : Name };
        if (Label != null && Label != "Back") Text(Made, Name + "Text", Label, X + W / 2, Y + H / 2, Z + 0.1f);
        return Made;
    }

    static GameObject Text(GameObject Parent, string Name, string Words, float X, float Y, float Z)
    {
        var Made = Child(Parent, Name);
        Made.transform.localPosition = new Vector3(0, 0, Z);
        var Text = (GUIText)Made.AddComponent(typeof(GUIText));
        Text.text = Words;
        Text.pixelOffset = new Vector2(X, Y);
        return Made;
    }

    static GameObject Plain(GameObject Parent, string Name, float X, float Y, float W, float H, float Z)
    {
        var Made = Texture(Parent, Name, X, Y, W, H, Z);
        ((GUITexture)Made.GetComponent(typeof(GUITexture))).texture = null;
        return Made;
    }

    static GameObject BuildGUI(bool VR)
    {
        var GUI = Child(null, "GUI");
        var Main = Child(GUI, "Main");
        Texture(Main, "Play", -100, 120, 200, 60, 1, "PLAY");
        Texture(Main, "Help", 60, 130, 80, 40, 2, "?");
        Texture(Main, "Leaderboards", -100, 40, 200, 60, 1, "SCORES");
        Texture(Main, "Options", -100, -40, 200, 60, 1, "OPTIONS");
        Texture(Main, "Login", -100, -120, 200, 60, 1, "LOGIN");
        Texture(Main, "MORE0", -420, -300, 120, 120, 1, "MORE");
        Texture(Main, "MORE1", -280, -300, 120, 120, 1, "MORE");
        var Scroll = Child(GUI, "Scroll");
        Scroll.transform.localPosition = new Vector3(0.5f, 0.5f, 0);
        var List = Plain(Scroll, "List", 200, -300, 260, 500, 1);
        List.transform.localPosition = new Vector3(0, 0, 1);
        ((GUITexture)List.GetComponent(typeof(GUITexture))).texture = new Texture2D(1, 1, TextureFormat.ARGB32, false) { name = "List" };
        Text(List, "ListText", "LEVELS", 330, 190, 1.1f);
        var Options = Child(GUI, "OptionsMenu", false);
        Plain(Options, "OptionsImage", -300, -200, 600, 400, 3);
        Texture(Options, "EXIT", 220, 120, 60, 60, 4, "X");
        Texture(Options, "Sound", -100, 0, 200, 60, 4, "SOUND");
        Texture(Options, "OptionsBack", -280, -180, 120, 60, 4, "Back");
        var Store = Child(GUI, "Store", false);
        Plain(Store, "StoreImage", -300, -200, 600, 400, 3);
        Texture(Store, "EXIT", 220, 120, 60, 60, 4, "X");
        var Boards = Child(GUI, "Boards", false);
        Plain(Boards, "BoardsImage", -400, -280, 800, 560, 3);
        Text(Boards, "BoardsTitle", string.Empty, 0, 250, 4);
        Text(Boards, "BoardsError", "NO SCORES", 0, 0, 4).SetActive(false);
        foreach (var Column in new[] { "Left", "Right" })
            foreach (var Part in new[] { "Num", "Name", "Score" })
                Text(Boards, "Boards" + Column + Part, string.Empty, 0, 0, 4);
        Texture(Boards, "LeaderboardsPrevious", -380, -260, 120, 60, 4, "<");
        Texture(Boards, "LeaderboardsNext", 260, -260, 120, 60, 4, ">");
        Texture(Boards, "EXIT", 320, 200, 60, 60, 4, "X");
        var GameOver = Child(GUI, "GameOver", false);
        Text(GameOver, "GameOverSpeech", string.Empty, 0, 100, 4);
        Texture(GameOver, "GameOverRematch", -220, -100, 200, 60, 4, "REMATCH");
        Texture(GameOver, "GameOverMenu", 20, -100, 200, 60, 4, "MENU");
        var Keyboard = Child(GUI, "CustomKeyboard", false);
        var Keys = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        for (var i = 0; i < Keys.Length; i++)
            Texture(Keyboard, "Keyboard" + Keys[i], -390 + (i % 10) * 70, -100 - (i / 10) * 70, 60, 60, 6, Keys[i].ToString());
        Texture(Keyboard, "KeyboardDelete", 250, -240, 120, 60, 6, "DEL");
        Texture(Keyboard, "KeyboardDone", 250, -310, 120, 60, 6, "DONE");
        var Loading = Child(GUI, "Loading", false);
        Texture(Loading, "DARK", -480, -320, 960, 640, 8);
        Plain(Loading, "LoadingWheel", -32, -32, 64, 64, 9);
        Text(Loading, "LoadingText", string.Empty, 0, -60, 9);
        Text(Loading, "LoadingMatchText", string.Empty, 0, -100, 9);
        Texture(Loading, "EXIT", 380, 240, 60, 60, 9, "X");
        var Popup = Child(GUI, "Popup", false);
        Plain(Popup, "PopupImage", -300, -150, 600, 300, 10);
        Text(Popup, "PopupHeadText", string.Empty, 0, 100, 11);
        Text(Popup, "PopupText", string.Empty, 0, 30, 11);
        var Zero = Texture(Child(Popup, "PopupZero", false), "Popup1", -100, -130, 200, 60, 11);
        Text(Zero, "PopupZeroText", "OK", 0, -100, 11.1f);
        Texture(Child(Popup, "PopupOne", false), "Popup1", -100, -130, 200, 60, 11, string.Empty);
        var Two = Child(Popup, "PopupTwo", false);
        Texture(Two, "PopupTwo1", -240, -130, 200, 60, 11, string.Empty);
        Texture(Two, "PopupTwo2", 40, -130, 200, 60, 11, string.Empty);
        var Share = Child(Popup, "PopupShare", false);
        Texture(Share, "PopupShareFacebook", -240, -130, 200, 60, 11, "FACEBOOK");
        Texture(Share, "PopupShareTwitter", 40, -130, 200, 60, 11, "TWITTER");
        return GUI;
    }

    static GameObject UI(GameObject Parent, string Name, bool Active, params Type[] Parts)
    {
        var Made = Child(Parent, Name, Active);
        Made.AddComponent(typeof(RectTransform));
        foreach (var Part in Parts) Made.AddComponent(Part);
        return Made;
    }

    static void BuildNewUI()
    {
        Type Button = typeof(UnityEngine.UI.Button), Image = typeof(UnityEngine.UI.Image), Text = typeof(UnityEngine.UI.Text);
        var Canvas = UI(null, "NewUI", true);
        Menus.NewUI = Canvas;
        var Main = UI(Canvas, "Main", true);
        foreach (var Name in new[] { "Play", "Leaderboards", "Options", "Login", "MORE0", "MORE1" })
            UI(UI(Main, Name, true, Image, Button), Name + "Text", true, Text);
        var BoardsMenu = UI(Canvas, "Boards", false);
        foreach (var Name in Boards) UI(BoardsMenu, Name, Name != "BoardsError", Text);
        foreach (var Name in new[] { "LeaderboardsPrevious", "LeaderboardsNext" }) UI(BoardsMenu, Name, true, Image, Button);
        var GameOver = UI(Canvas, "GameOver", false);
        UI(GameOver, "GameOverSpeech", true, Text);
        UI(GameOver, "GameOverRematch", true, Image, Button);
        var Loading = UI(Canvas, "Loading", false, Image, Button, typeof(Animation));
        UI(Loading, "LoadingText", true, Text);
        UI(Loading, "LoadingMatchText", true, Text);
        var Popup = UI(Canvas, "Popup", false, Image, Button, typeof(Animation));
        var Buttons = UI(Popup, "PopupButtons", true);
        var One = UI(Buttons, "PopupTwo1", true, Image, Button);
        UI(One, "PopupButton1Text", true, Text);
        UI(One, "PopupButtonIcon", true, Image);
        UI(UI(Buttons, "PopupTwo2", true, Image, Button), "PopupButton2Text", true, Text);
        var Image2 = UI(Popup, "PopupImage", true, Image);
        UI(Image2, "PopupText", true, Text);
        UI(Image2, "PopupHeadText", true, Text);
    }

    // The headset's stand-in: a camera rig whose left and right eyes look along +z from the menu object.
    static void BuildVR(Menus Menus)
    {
        Menus.OVRCameraController = Child(null, "OVRCameraController");
        Menus.OVRCameraLeft = Child(Menus.OVRCameraController, "CameraLeft").transform;
        Menus.OVRCameraRight = Child(Menus.OVRCameraController, "CameraRight").transform;
        Menus.GUI3D = Child(null, "GUI3D");
        Menus.GUICamera = Child(null, "GUICamera");
        Menus.VRDot = Child(null, "VRDot");
        Menus.VRCrosshairParent = Child(null, "VRCrosshairParent");
        Menus.VRCrosshairH1 = Child(Menus.VRCrosshairParent, "H1");
        Menus.VRCrosshairH2 = Child(Menus.VRCrosshairParent, "H2");
        Menus.VRCrosshairV1 = Child(Menus.VRCrosshairParent, "V1");
        Menus.VRCrosshairV2 = Child(Menus.VRCrosshairParent, "V2");
        foreach (var Line in new[] { Menus.VRCrosshairH1, Menus.VRCrosshairH2, Menus.VRCrosshairV1, Menus.VRCrosshairV2 }) Line.AddComponent(typeof(MeshRenderer));
        Menus.VRPointFont1 = Child(null, "VRPointFont1");
        Menus.VRPointFont2 = Child(null, "VRPointFont2");
        Menus.VRPointFontShadow1 = Child(null, "VRPointFontShadow1");
        Menus.VRPointFontShadow2 = Child(null, "VRPointFontShadow2");
        Menus.VRGunsReloadShoot = Child(null, "VRGunsReloadShoot", false).transform;
        Menus.VRGunsReloadLookDown = Child(null, "VRGunsReloadLookDown", false).transform;
        Menus.GunsCrosshairH1 = (GUITexture)Child(null, "GunsCrosshairH1").AddComponent(typeof(GUITexture));
    }
}
