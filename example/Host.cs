using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

// The host's part: builds the scene, adds Menus, runs frames (about 30 a second) and turns typed commands into
// input or calls, as the player and the game's own scripts would.
public class Host
{
    public const float FrameTime = 1 / 30f;
    public Menus Menus;
    public bool RealTime;
    DateTime NextFrame = DateTime.Now;

    public Host(bool NewUI = false, bool VR = false, bool Pad = false)
    {
        Menus = Scene.Build(NewUI, VR);
        if (Pad) Input.JoystickNames = new[] { "Pad" };
        Frame();
    }

    public static void Main(string[] Args)
    {
        var Host = new Host(Args.Contains("--newui"), Args.Contains("--vr"), Args.Contains("--pad")) { RealTime = true };
        var Lines = new BlockingCollection<string>();
        new Thread(() => { string Line; while ((Line = Console.ReadLine()) != null) Lines.Add(Line); Lines.Add("quit"); }) { IsBackground = true }.Start();
        while (Engine.Running)
        {
            string Line;
            if (Lines.TryTake(out Line)) Host.Run(Line);
            else Host.Frame();
        }
    }

    public void Frame()
    {
        if (RealTime)
        {
            var Wait = NextFrame - DateTime.Now;
            if (Wait > TimeSpan.Zero) Thread.Sleep(Wait);
            NextFrame = DateTime.Now.AddSeconds(FrameTime);
        }
        Engine.Frame(FrameTime);
    }

    public void Frames(int Count) { for (var i = 0; i < Count && Engine.Running; i++) Frame(); }
    public void Wait(float Seconds) { Frames((int)Math.Ceiling(Seconds / FrameTime)); }

    // Runs one command; what it prints comes from the stand-ins' reports.
    public void Run(string Line)
    {
        var Words = Split(Line);
        if (Words.Count == 0) return;
        var Rest = Words.Skip(1).ToArray();
        switch (Words[0])
        {
            case "tap": Tap(Rest[0]); break;
            case "click": Tap(Rest[0], true); break;
            case "drag": Drag(Rest[0], float.Parse(Rest[1]), float.Parse(Rest[2])); break;
            case "key": Input.KeysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), Rest[0], true)); Frame(); break;
            case "pad": Pad(Rest); break;
            case "pause": Engine.Pause(true); Frame(); break;
            case "resume": Engine.Pause(false); Frame(); break;
            case "wait": Wait(float.Parse(Rest[0])); break;
            case "call": Call(Rest[0], Rest.Skip(1).ToArray()); break;
            case "set": Set(Rest[0], Rest[1]); break;
            case "look": Look(Rest[0]); break;
            case "show": Console.Write(Show()); break;
            case "quit": Engine.Running = false; break;
            default: Console.WriteLine("Commands: tap NAME, click NAME, drag NAME DX DY, key escape, pad X Y | a | b | rt V | off, pause, resume, wait SECONDS, call METHOD ARGS..., set FIELD VALUE, look NAME | away, show, quit"); break;
        }
    }

    static List<string> Split(string Line)
    {
        var Words = new List<string>();
        var Word = new StringBuilder();
        bool Quoted = false, Any = false;
        foreach (var c in Line.Trim() + " ")
            if (c == '"') { Quoted = !Quoted; Any = true; }
            else if (c == ' ' && !Quoted) { if (Any) Words.Add(Word.ToString()); Word.Clear(); Any = false; }
            else { Word.Append(c); Any = true; }
        return Words;
    }

    // The active object of that name under the menus' root: the front-most when several are shown.
    public GameObject Find(string Name)
    {
        var Root = Menus.NewUI != null ? Menus.NewUI : Menus.GUI;
        return Root.GetComponentsInChildren(typeof(Transform), false).Select(t => t.gameObject)
            .Where(g => g.name == Name).OrderByDescending(g => g.transform.position.z).FirstOrDefault();
    }

    public Vector2 Centre(GameObject Button)
    {
        var Inset = ((GUITexture)Button.GetComponent(typeof(GUITexture))).pixelInset;
        return new Vector2(Screen.width / 2 + Inset.x + Inset.width / 2, Screen.height / 2 + Inset.y + Inset.height / 2);
    }

    void Touch(Vector2 At, Vector2 Delta, TouchPhase Phase)
    {
        Input.touches = new[] { new Touch { fingerId = 0, position = At, deltaPosition = Delta, phase = Phase, deltaTime = FrameTime } };
        Frame();
    }

    // A tap, or with Mouse a click of the mouse's left button and no touch.
    public void Tap(string Name, bool Mouse = false)
    {
        var Button = Find(Name);
        if (Button == null) { Console.WriteLine("No " + Name + " is shown"); return; }
        if (Menus.NewUI != null)
        {
            // Over a UI control: the event system takes the touch and the button clicks.
            EventSystems().Add(0);
            Touch(Vector2.zero, Vector2.zero, TouchPhase.Began);
            var Click = (UnityEngine.UI.Button)Button.GetComponent(typeof(UnityEngine.UI.Button));
            if (Click != null && Click.interactable) Click.onClick.Invoke();
            Touch(Vector2.zero, Vector2.zero, TouchPhase.Ended);
            EventSystems().Remove(0);
        }
        else
        {
            if (!Menus.IsVR && Button.GetComponent(typeof(GUITexture)) == null) { Console.WriteLine(Name + " is no GUI texture to touch"); return; }
            var At = Menus.IsVR ? Vector2.zero : Centre(Button);
            if (Mouse)
            {
                Input.mousePosition = At;
                Input.Mouse.Add(0); Input.MouseDown.Add(0); Frame();
                Input.Mouse.Remove(0); Input.MouseUp.Add(0); Frame();
            }
            else
            {
                Touch(At, Vector2.zero, TouchPhase.Began);
                Touch(At, Vector2.zero, TouchPhase.Ended);
            }
        }
        Input.touches = new UnityEngine.Touch[0];
        Frames(2);
    }

    static HashSet<int> EventSystems() { return UnityEngine.EventSystems.EventSystem.current.PointersOverUI; }

    // A finger that starts on NAME, moves by DX, DY pixels over ten frames, and lifts.
    public void Drag(string Name, float DX, float DY)
    {
        var Button = Find(Name);
        if (Button == null || Button.GetComponent(typeof(GUITexture)) == null) { Console.WriteLine("No GUI texture " + Name + " is shown"); return; }
        var At = Centre(Button);
        var Step = new Vector2(DX / 10, DY / 10);
        Touch(At, Vector2.zero, TouchPhase.Began);
        for (var i = 0; i < 10; i++) { At = At + Step; Touch(At, Step, TouchPhase.Moved); }
        Touch(At, Vector2.zero, TouchPhase.Ended);
        Input.touches = new UnityEngine.Touch[0];
        Frame();
    }

    // pad X Y: the stick pushed and let go; pad a | b: a button pressed and let go; pad rt V: the right trigger held
    // at V; pad off: unplugged. A pad plugged in after the start is not seen (start with --pad).
    public void Pad(string[] Args)
    {
        if (Args[0] == "off") { Input.JoystickNames = new string[0]; Input.Axes.Clear(); Frame(); return; }
        Input.JoystickNames = new[] { "Pad" };
        if (Args[0] == "rt")
        {
            Input.Axes["9th Axis"] = float.Parse(Args[1]);
            Frame();
        }
        else if (Args[0] == "a" || Args[0] == "b")
        {
            var Button = Args[0] == "a" ? "Button 0" : "Button 1";
            Input.PressButton(Button); Frame();
            Input.ReleaseButton(Button); Frames(2);
        }
        else
        {
            Input.Axes["X Axis"] = float.Parse(Args[0]);
            Input.Axes["Y Axis"] = float.Parse(Args[1]);
            Frames(2);
            Input.Axes["X Axis"] = 0; Input.Axes["Y Axis"] = 0;
            Frames(2);
        }
    }

    // VR: the headset turns to face the 3D twin of NAME, or away from the menus for "away".
    public void Look(string Name)
    {
        var Twin = Array.Find(Menus.GUITextures3D, t => t.name == Name + "3D");
        var Facing = Twin == null ? Quaternion.Euler(new Vector3(0, 180, 0)) : Quaternion.LookRotation(Twin.transform.position - Menus.OVRCameraLeft.position, new Vector3(0, 1, 0));
        Menus.OVRCameraLeft.rotation = Menus.OVRCameraRight.rotation = Facing;
        Frames(2);
    }

    // A public Menus call, as the game's scripts make; a returned IEnumerator runs as a coroutine.
    // "@callback" stands for a popup callback, which reports its answer.
    public void Call(string Method, params string[] Args)
    {
        object[] Best = null;
        System.Reflection.MethodInfo Chosen = null;
        var BestScore = -1;
        foreach (var Candidate in typeof(Menus).GetMethods().Where(m => m.Name == Method && m.GetParameters().Length == Args.Length))
        {
            var Values = new object[Args.Length];
            var Score = 0;
            var Parameters = Candidate.GetParameters();
            for (var i = 0; i < Args.Length && Score >= 0; i++)
            {
                var Made = Convert(Args[i], Parameters[i].ParameterType);
                if (Made == null) Score = -1;
                else { Values[i] = Made; Score += Parameters[i].ParameterType == typeof(string) ? 1 : 2; }
            }
            if (Score > BestScore) { BestScore = Score; Best = Values; Chosen = Candidate; }
        }
        if (Chosen == null) { Console.WriteLine("No Menus." + Method + " takes " + Args.Length + " arguments like these"); return; }
        object Result = null;
        try { Result = Chosen.Invoke(Chosen.IsStatic ? null : Menus, Best); }
        catch (System.Reflection.TargetInvocationException E) { Debug.LogError(E.InnerException.ToString()); }
        if (Result is IEnumerator Routine) Menus.StartCoroutine(Routine);
        else if (Result != null) Console.WriteLine(Method + ": " + Result);
        Frame();
    }

    // A public Menus field, as the game's scripts set them (the match's actions, the player's name, ...).
    public void Set(string Name, string Value)
    {
        var Field = typeof(Menus).GetField(Name);
        Field.SetValue(Field.IsStatic ? null : Menus, Convert(Value, Field.FieldType));
        Frame();
    }

    object Convert(string Arg, Type To)
    {
        float Number;
        if (Arg == "@callback")
        {
            if (To == typeof(Callback)) return new Callback(c => Engine.Report("Popup answered " + c));
            if (To == typeof(Action)) return new Action(() => Engine.Report("Popup closed"));
            return null;
        }
        if (To == typeof(string)) return Arg;
        if (To == typeof(int)) return int.TryParse(Arg, out var Whole) ? Whole : null;
        if (To == typeof(float)) return float.TryParse(Arg, out Number) ? Number : null;
        if (To == typeof(bool)) return bool.TryParse(Arg, out var Flag) ? Flag : null;
        if (To == typeof(GUITexture)) return Find(Arg) == null ? null : Find(Arg).GetComponent(typeof(GUITexture));
        if (To == typeof(AudioSource)) return Arg == "effects" ? Menus.EffectsSource : null;
        if (To == typeof(Color))
        {
            var Parts = Arg.Split(',');
            return Parts.Length >= 3 ? new Color(float.Parse(Parts[0]), float.Parse(Parts[1]), float.Parse(Parts[2]), Parts.Length > 3 ? float.Parse(Parts[3]) : 1) : null;
        }
        return null;
    }

    // The shown menu objects with their texts and colours.
    public string Show()
    {
        var Out = new StringBuilder();
        Show(Menus.NewUI != null ? Menus.NewUI.transform : Menus.GUI.transform, 0, Out);
        if (Menus.IsVR)
        {
            Show(Menus.GUI3D.transform, 0, Out);
            Out.AppendLine("VRDot " + (Menus.VRDot.activeSelf ? "shown" : "hidden") + ", lit: " + (Menus.LitButton == null ? "none" : Menus.LitButton.name));
        }
        return Out.ToString();
    }

    static void Show(Transform Item, int Depth, StringBuilder Out)
    {
        if (!Item.gameObject.activeSelf) return;
        var Line = new string(' ', Depth * 2) + Item.name;
        foreach (var Part in Item.gameObject.GetComponentsInChildren(typeof(Component), true).Where(c => c.gameObject == Item.gameObject))
        {
            if (Part is GUITexture T) Line += (T.enabled ? "" : " (off)") + " " + T.color + (Menus.Menu.Scrolls.Contains(Item.gameObject) ? " at " + Item.localPosition : "");
            if (Part is GUIText G) Line += " \"" + G.text.Replace("\n", "|") + "\" " + G.material.color;
            if (Part is UnityEngine.UI.Text U) Line += " \"" + U.text.Replace("\n", "|") + "\" " + U.color;
            if (Part is UnityEngine.UI.Image I) Line += (I.enabled ? "" : " (off)") + " " + I.color;
            if (Part is UnityEngine.UI.Button B && !B.interactable) Line += " (not interactable)";
            if (Part is Renderer R) Line += (R.enabled ? " " + R.sharedMaterial.color : " (off)") + " at " + Item.localPosition + " size " + Item.localScale;
            if (Part is TextMesh M) Line += " \"" + M.text.Replace("\n", "|") + "\"";
        }
        Out.AppendLine(Line);
        foreach (Transform Child in Item) Show(Child, Depth + 1, Out);
    }
}
