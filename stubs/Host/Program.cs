// Stand-in for the Unity engine's player on a phone: loads a scene, runs the frames at a fixed frame
// time, and takes typed commands, one a line, in place of the touch screen, the mouse and the
// Android activity. Each command answers what it changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every frame here lasts exactly 0.02 seconds, where a Unity player's frame time varies from
    /// frame to frame with the device's load.
    /// </summary>
    public const float FrameTime = 0.02f;
    static readonly HashSet<GameObject> held = new HashSet<GameObject>();

    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Boot(args.Length > 0 ? args[0] : "Start", Environment.TickCount);
        Execute("screen");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        if (Engine.quit) Console.WriteLine("Application.Quit");
    }

    /// <summary>Starts the player on a scene, as a new start of the app.</summary>
    public static void Boot(string scene, int seed)
    {
        Engine.Reset(seed);
        held.Clear();
        Scenes.Register();
        Engine.LoadScene(scene);
        Engine.Frame(FrameTime);
    }

    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ');
        string rest = line.Trim().Substring(words[0].Length).Trim();
        Dictionary<GameObject, string> before = Snapshot();
        switch (words[0])
        {
            case "click":
                Button button = Widget<Button>(rest);
                if (!button.enabled || !button.interactable) throw new InvalidOperationException(rest + " is disabled");
                // A click invokes onClick directly, with no pointer events, raycast or EventSystem
                // in between, unlike a touch in Unity, which reaches the Button through the
                // EventSystem.
                Engine.Frame(FrameTime, button.onClick.Invoke);
                break;
            case "toggle":
                Toggle toggle = Widget<Toggle>(rest);
                Engine.Frame(FrameTime, () => toggle.isOn = !toggle.isOn);
                break;
            case "drag":
                GameObject stick = Widget<Transform>(string.Join(" ", words.Skip(1).Take(words.Length - 3))).gameObject;
                Vector3 centre = stick.transform.position;
                PointerEventData towards = new PointerEventData { position = new Vector2(centre.x + Number(words[words.Length - 2]), centre.y + Number(words[words.Length - 1])) };
                Engine.Frame(FrameTime, () =>
                {
                    // The first drag on a stick sends OnPointerDown and each later one OnDrag,
                    // with no OnBeginDrag, OnEndDrag or drag threshold, unlike Unity's
                    // EventSystem, which sends those around a drag.
                    if (held.Add(stick)) stick.GetComponent<IPointerDownHandler>().OnPointerDown(towards);
                    else stick.GetComponent<IDragHandler>().OnDrag(towards);
                });
                break;
            case "release":
                GameObject released = Widget<Transform>(rest).gameObject;
                held.Remove(released);
                Engine.Frame(FrameTime, () => released.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData()));
                break;
            case "mouse":
                Engine.Frame(FrameTime, () =>
                {
                    Engine.SetAxis("Mouse X", Number(words[1]));
                    Engine.SetAxis("Mouse Y", Number(words[2]));
                });
                break;
            case "wait":
                for (int i = (int)Math.Round(Number(words[1]) / FrameTime); i > 0 && !Engine.quit; i--)
                    Engine.Frame(FrameTime);
                break;
            case "platform":
                Engine.Frame(FrameTime, () => Engine.UnitySendMessage("UnityGameObject4Platform", "OnMessageFromPlatform2Unity", rest));
                break;
            case "show":
                GameObject go = Engine.Find(rest);
                if (go == null) throw new ArgumentException("no object " + rest);
                Console.WriteLine(Show(go));
                return;
            case "screen":
                foreach (GameObject o in Engine.Objects().Where(o => o.activeInHierarchy))
                    if (Visible(o) != "") Console.WriteLine(Engine.Path(o) + Visible(o));
                return;
            default:
                Console.WriteLine("commands: click PATH, toggle PATH, drag PATH X Y, release PATH, mouse X Y, wait SECONDS, show PATH, screen, platform JSON, quit");
                return;
        }
        Diff(before, Snapshot());
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // A widget takes input only while its object is active.
    static T Widget<T>(string path)
    {
        GameObject go = Engine.Find(path);
        if (go == null || go.GetComponent<T>() == null) throw new ArgumentException("no " + typeof(T).Name + " at " + path);
        if (!go.activeInHierarchy) throw new InvalidOperationException(path + " is not shown");
        return go.GetComponent<T>();
    }

    // What a person sees of an object: its text, and its button or toggle.
    static string Visible(GameObject go)
    {
        string s = "";
        Text text = go.GetComponent<Text>();
        if (text != null) s += ": " + text.text.Replace("\n", " / ");
        Button button = go.GetComponent<Button>();
        if (button != null) s += button.enabled && button.interactable ? " [button]" : " [button, disabled]";
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null) s += toggle.isOn ? " [on]" : " [off]";
        return s;
    }

    static string Show(GameObject go)
    {
        string s = Engine.Path(go) + (go.activeInHierarchy ? " shown" : go.activeSelf ? " inside a hidden object" : " hidden")
            + Visible(go) + ", position " + go.transform.position + ", rotation " + go.transform.eulerAngles;
        Slider slider = go.GetComponent<Slider>();
        if (slider != null) s += ", value " + slider.value;
        Image image = go.GetComponent<Image>();
        if (image != null) s += ", fill " + image.fillAmount.ToString("F2") + (image.enabled ? "" : " (off)");
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null) s += ", texture offset " + renderer.material.mainTextureOffset;
        Projector projector = go.GetComponent<Projector>();
        if (projector != null && projector.material.GetTexture("_ShadowTex") != null) s += ", frame " + projector.material.GetTexture("_ShadowTex").name;
        AudioSource[] audios = go.GetComponents<AudioSource>();
        if (audios.Length > 0) s += ", playing " + string.Join(" ", audios.Select((a, i) => a.isPlaying ? i.ToString() : "-"));
        return s;
    }

    static Dictionary<GameObject, string> Snapshot()
    {
        return Engine.Objects().ToDictionary(go => go, go => (go.activeSelf ? "shown" : "hidden") + Visible(go));
    }

    // Prints what the command changed: objects made, destroyed, shown or hidden, and new texts.
    static void Diff(Dictionary<GameObject, string> before, Dictionary<GameObject, string> after)
    {
        if (before.Keys.Count(go => !after.ContainsKey(go)) > before.Count / 2)
        {
            Console.WriteLine("scene loaded");
            Engine.Frame(FrameTime);
            Execute("screen");
            return;
        }
        foreach (KeyValuePair<GameObject, string> pair in after)
        {
            Transform parent = pair.Key.transform.parent;
            string old;
            if (!before.TryGetValue(pair.Key, out old))
            {
                if (parent == null || before.ContainsKey(parent.gameObject))
                    Console.WriteLine("created " + Engine.Path(pair.Key) + (pair.Key.activeSelf ? "" : " (hidden)"));
            }
            else if (old != pair.Value)
                Console.WriteLine(Engine.Path(pair.Key) + ": " + pair.Value);
        }
        foreach (GameObject go in before.Keys)
            if (!after.ContainsKey(go) && (ReferenceEquals(go.transform.parent, null) || after.ContainsKey(go.transform.parent.gameObject)))
                Console.WriteLine("destroyed " + Engine.Path(go));
    }
}
