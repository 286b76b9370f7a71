using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Turns the typed commands into frames and input, and prints the open screens whenever they change.
/// </summary>
public static class Commands
{
    public const float FrameTime = 0.02f;

    static string sScreens = "";

    public static TextWriter Out { get { return Host.Out; } }

    /// <summary>Runs one command line; false once the game should end.</summary>
    public static bool Run(string line)
    {
        List<string> args = Split(line);
        if (args.Count == 0 || args[0].StartsWith("#"))
            return true;
        try
        {
            return Execute(args);
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Out.WriteLine(e is ArgumentException ? e.Message : "usage: see the README's command list");
            return true;
        }
        catch (Exception e)
        {
            // A script's handler threw: the engine logs it and plays on.
            Host.Report(e);
            return !Host.QuitRequested;
        }
    }

    static bool Execute(List<string> args)
    {
        switch (args[0])
        {
            case "wait":
                Wait(Number(args[1]));
                break;
            case "tap":
                Tap(Find(args[1]));
                break;
            case "hold":
                Hold(Find(args[1]), Number(args[2]));
                break;
            case "key":
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), args[1]));
                Frame();
                break;
            case "flick":
                Flick(new Vector3(Number(args[1]), Number(args[2])), new Vector3(Number(args[3]), Number(args[4])), args.Count > 5 ? Find(args[5]) : null);
                break;
            case "hit":
                Hit(Find(args[1]), Find(args[2]), false);
                break;
            case "leave":
                Hit(Find(args[1]), Find(args[2]), true);
                break;
            case "show":
                Out.WriteLine(Show(Find(args[1])));
                break;
            case "quit":
                return false;
            default:
                Out.WriteLine("unknown command: " + args[0]);
                break;
        }
        return !Host.QuitRequested;
    }

    public static void Wait(float seconds)
    {
        for (float end = Time.time + seconds - 1e-4f; Time.time < end && !Host.QuitRequested;)
            Frame();
    }

    public static void Frame()
    {
        Host.Step(FrameTime);
        string screens = string.Join(", ", Host.Objects().Where(g => g.transform.parent == null && g.activeSelf && g.GetComponent<BaseGUI>() != null).Select(g => g.name));
        if (screens != sScreens)
        {
            sScreens = screens;
            Out.WriteLine("[screens] " + (screens.Length == 0 ? "none" : screens));
        }
    }

    public static GameObject Find(string name)
    {
        GameObject go = Host.Find(name);
        if (go == null)
            throw new ArgumentException("no object " + name);
        return go;
    }

    static Vector3 ScreenPoint(GameObject go)
    {
        Camera cam = Camera.main;
        return cam == null ? Vector3.zero : cam.WorldToScreenPoint(go.transform.position);
    }

    /// <summary>
    /// A button or toggle calls its screen's ButtonOnClick (a toggle flips first); any other object is
    /// clicked: the mouse goes down at its screen point for a frame and it gets OnMouseDown.
    /// </summary>
    public static void Tap(GameObject go)
    {
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null || go.GetComponent<Button>() != null)
        {
            if (toggle != null)
                toggle.isOn = !toggle.isOn;
            go.GetComponentInParent<BaseGUI>().ButtonOnClick(go);
            Frame();
            return;
        }
        Host.SetMouse(ScreenPoint(go));
        Host.MouseButton(true);
        go.SendMessage("OnMouseDown");
        Frame();
        Host.MouseButton(false);
        Frame();
    }

    /// <summary>
    /// Pointer down, a wait, pointer up: the hub's hold buttons go to CarnivalAreaGUI.OnPointerDown/Up,
    /// anything else to its pointer handlers.
    /// </summary>
    public static void Hold(GameObject go, float seconds)
    {
        CarnivalAreaGUI hub = go.GetComponentInParent<CarnivalAreaGUI>();
        bool holdButton = hub != null && go.transform.Find("UnlockInfo") != null;
        var data = new PointerEventData(null) { position = ScreenPoint(go) };
        Host.SetMouse(ScreenPoint(go));
        Host.MouseButton(true);
        if (holdButton)
            hub.OnPointerDown(go);
        foreach (IPointerEnterHandler h in go.GetComponents<IPointerEnterHandler>())
            h.OnPointerEnter(data);
        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>())
            h.OnPointerDown(data);
        Frame();
        Wait(seconds);
        Host.MouseButton(false);
        if (holdButton)
            hub.OnPointerUp(go);
        foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>())
            h.OnPointerUp(data);
        foreach (IPointerExitHandler h in go.GetComponents<IPointerExitHandler>())
            h.OnPointerExit(data);
        Frame();
    }

    /// <summary>
    /// Mouse down at the first point, a few moves, up at the second. A UI object given gets
    /// OnPointerDown at the start and OnPointerUp at the end, with the last move as the delta.
    /// </summary>
    public static void Flick(Vector3 from, Vector3 to, GameObject target = null)
    {
        const int moves = 4;
        Host.SetMouse(from);
        Host.MouseButton(true);
        if (target != null)
        {
            foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>())
                h.OnPointerDown(new PointerEventData(null) { position = from });
        }
        Frame();
        for (int i = 1; i < moves; i++)
        {
            Host.SetMouse(Vector3.Lerp(from, to, (float)i / moves));
            Frame();
        }
        Host.SetMouse(to);
        Host.MouseButton(false);
        if (target != null)
        {
            foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>())
                h.OnPointerUp(new PointerEventData(null) { position = to, delta = (to - from) / moves });
        }
        Frame();
    }

    /// <summary>
    /// The enter and stay messages (or the exit ones) between two objects, both ways: trigger messages
    /// when either collider is a trigger, collision messages otherwise, 2D ones for 2D colliders.
    /// </summary>
    public static void Hit(GameObject a, GameObject b, bool leave)
    {
        Collider2D a2 = a.GetComponent<Collider2D>(), b2 = b.GetComponent<Collider2D>();
        if (a2 != null || b2 != null)
        {
            foreach (string step in leave ? new[] { "Exit" } : new[] { "Enter", "Stay" })
            {
                a.SendMessage("OnTrigger" + step + "2D", b2);
                b.SendMessage("OnTrigger" + step + "2D", a2);
                Frame();
            }
            return;
        }
        Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
        bool trigger = ca.isTrigger || cb.isTrigger;
        foreach (string step in leave ? new[] { "Exit" } : new[] { "Enter", "Stay" })
        {
            if (trigger)
            {
                a.SendMessage("OnTrigger" + step, cb);
                b.SendMessage("OnTrigger" + step, ca);
            }
            else
            {
                Vector3 point = (a.transform.position + b.transform.position) / 2;
                Vector3 va = a.GetComponent<Rigidbody>() != null ? a.GetComponent<Rigidbody>().velocity : Vector3.zero;
                Vector3 vb = b.GetComponent<Rigidbody>() != null ? b.GetComponent<Rigidbody>().velocity : Vector3.zero;
                a.SendMessage("OnCollision" + step, new Collision(cb, point, va - vb));
                b.SendMessage("OnCollision" + step, new Collision(ca, point, vb - va));
            }
            Frame();
        }
    }

    /// <summary>An object's active flag, place and size, and the values of its parts.</summary>
    public static string Show(GameObject go)
    {
        Transform t = go.transform;
        var parts = new List<string>
        {
            Host.PathOf(go) + ": active " + go.activeInHierarchy,
            "position " + t.position,
            "local " + t.localPosition,
            "angles " + t.localEulerAngles,
            "scale " + t.localScale,
        };
        foreach (Component c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case Image i: parts.Add("image " + (i.sprite != null ? i.sprite.name : "none") + " alpha " + F(i.color.a) + " size " + i.rectTransform.sizeDelta); break;
                case Text x: parts.Add("text \"" + x.text + "\""); break;
                case Toggle g: parts.Add("on " + g.isOn); break;
                case Scrollbar s: parts.Add("value " + F(s.value)); break;
                case CanvasGroup g: parts.Add("alpha " + F(g.alpha)); break;
                case Canvas v: parts.Add("canvas " + v.renderMode); break;
                case LayoutElement l: parts.Add("layout " + F(l.preferredWidth) + "x" + F(l.preferredHeight)); break;
                case Renderer r when r.sharedMaterial != null:
                    parts.Add("material " + r.sharedMaterial.name + " " + r.sharedMaterial.color + " offset " + r.sharedMaterial.GetTextureOffset("_MainTex")); break;
                case Rigidbody r: parts.Add("velocity " + r.velocity); break;
                case ParticleSystem p: parts.Add("particles " + (p.IsAlive(false) ? "alive" : "idle")); break;
                case Animation a: parts.Add("animation " + (a.isPlaying ? "playing" : "idle")); break;
                case GUITexture g: parts.Add("texture alpha " + F(g.color.a)); break;
                case MeshFilter m: parts.Add("mesh " + (m.mesh != null ? m.mesh.name : "none")); break;
            }
        }
        return string.Join("; ", parts);
    }

    static string F(float value) { return value.ToString("0.###", CultureInfo.InvariantCulture); }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>Words separated by spaces; double quotes keep a name with spaces together.</summary>
    static List<string> Split(string line)
    {
        var words = new List<string>();
        string word = null;
        bool quoted = false;
        foreach (char ch in line.Trim())
        {
            if (ch == '"')
            {
                quoted = !quoted;
                word = word ?? "";
            }
            else if (ch == ' ' && !quoted)
            {
                if (word != null)
                    words.Add(word);
                word = null;
            }
            else
            {
                word = (word ?? "") + ch;
            }
        }
        if (word != null)
            words.Add(word);
        return words;
    }
}
