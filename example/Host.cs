using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

// Plays Unity's part: registers the scenes, loads the hall and passes a player's typed commands on:
// click PATH, hover|press PATH on|off, mouse PATH down|up|enter|exit, send PATH METHOD [ARG],
// wait SECONDS, show PATH [DEPTH], load SCENE, log (what played since the last log), quit.
// PATH starts at a root object's name ("hall/roomList/btnRoom0"); '#' starts a comment. click, hover,
// press and mouse reach only an active object with an enabled collider; send reaches any active one.
//
// Frames: the engine is single-threaded, so no frame loop runs beside the command reader. Frames run
// only inside Execute: `wait SECONDS` runs that long, and every other command except `show` runs
// SettleSeconds (0.1 s) of frames after it so its effects (and the server's replies) show. Program
// runs frames in real time (EngineLoop.RunRealTime); tests set TestMode and step without sleeping.
//
// Area commands: an area adds its own commands to Extra (name -> handler taking the split line,
// returning the text to print). A file of the area hooks in by implementing the partial method
//     public partial class Host { partial void AddAreaCommands() { Extra["name"] = args => ...; } }
// (one such file: example/MahjongCommands.cs). It runs in the constructor.
public partial class Host
{
    public bool TestMode;
    public float SettleSeconds = 0.1f;
    public bool Quit;
    public Dictionary<string, Func<string[], string>> Extra = new Dictionary<string, Func<string[], string>>();
    int logShown;

    partial void AddAreaCommands();

    public Host(bool testMode = false)
    {
        TestMode = testMode;
        EngineLoop.Scenes["hall"] = () => Scenes.BuildHall();
        EngineLoop.Scenes["bdx"] = () => Scenes.BuildTable();
        EngineLoop.Scenes["mj"] = () => Scenes.BuildMahjong();
        EngineLoop.Scenes["inventory"] = () => Scenes.BuildInventory();
        AddAreaCommands();
    }

    // Points the game at the server and loads the hall (whose start component connects).
    public void Start(string host, int port)
    {
        GameConfig.ServerHost = host;
        GameConfig.ServerPort = port;
        Application.LoadLevel("hall");
        logShown = EngineLoop.Log.Count;
    }

    public void Frames(float seconds)
    {
        if (TestMode)
        {
            EngineLoop.Run(seconds);
        }
        else
        {
            EngineLoop.RunRealTime(seconds);
        }
    }

    public string Execute(string line)
    {
        int c = line.IndexOf('#');
        if (c >= 0 && (c == 0 || char.IsWhiteSpace(line[c - 1])))
        {
            line = line.Substring(0, c); // a comment
        }
        string[] a = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0)
        {
            return "";
        }
        string result;
        try
        {
            result = Command(a, line);
        }
        catch (Exception e)
        {
            result = "error: " + e.GetType().Name + ": " + e.Message;
        }
        if (a[0] != "show" && a[0] != "wait" && a[0] != "log" && !Quit)
        {
            Frames(SettleSeconds);
        }
        return result;
    }

    string Command(string[] a, string line)
    {
        string cmd = a[0];
        if (Extra.ContainsKey(cmd))
        {
            return Extra[cmd](a);
        }
        if (cmd == "quit")
        {
            Quit = true;
            return "";
        }
        if (cmd == "wait" && a.Length == 2)
        {
            Frames(float.Parse(a[1], CultureInfo.InvariantCulture));
            return "";
        }
        if (cmd == "load" && a.Length == 2)
        {
            Application.LoadLevel(a[1]);
            return "";
        }
        if (cmd == "log")
        {
            // what played (animations, sounds, URLs) since the last `log`
            List<string> log = EngineLoop.Log;
            StringBuilder sb = new StringBuilder();
            for (int i = Math.Min(logShown, log.Count); i < log.Count; i++)
            {
                sb.Append(log[i]).Append('\n');
            }
            logShown = log.Count;
            return sb.ToString().TrimEnd('\n');
        }
        if (a.Length < 2 || Array.IndexOf(new string[] { "click", "hover", "press", "mouse", "send", "show" }, cmd) < 0)
        {
            return "unknown command";
        }
        GameObject go = EngineLoop.Find(a[1]);
        if (go == null)
        {
            return "no object " + a[1];
        }
        // input reaches only an active object through its enabled collider, as NGUI's camera and Unity's mouse events
        Collider collider = go.GetComponent<Collider>();
        string deaf = !go.activeInHierarchy ? "is inactive" : collider == null ? "has no collider" : !collider.enabled ? "has its collider off" : null;
        if (deaf != null && cmd != "send" && cmd != "show")
        {
            return a[1] + " " + deaf + ": nothing happens";
        }
        switch (cmd)
        {
            case "click":
                go.SendMessage("OnClick");
                return "";
            case "show":
                return Show(go, 0, a.Length > 2 ? int.Parse(a[2]) : int.MaxValue).TrimEnd('\n');
            case "hover":
            case "press":
                if (a.Length != 3 || (a[2] != "on" && a[2] != "off"))
                {
                    return "unknown command";
                }
                go.SendMessage(cmd == "hover" ? "OnHover" : "OnPress", a[2] == "on");
                return "";
            case "mouse":
                string m = a.Length == 3 ? a[2] : "";
                string method = m == "down" ? "OnMouseDown" : m == "up" ? "OnMouseUp"
                    : m == "enter" ? "OnMouseEnter" : m == "exit" ? "OnMouseExit" : null;
                if (method == null)
                {
                    return "unknown command";
                }
                go.SendMessage(method);
                return "";
            default: // send PATH METHOD [ARG]: ARG converted to the type the method takes (byte, int, float, text ...)
                if (a.Length < 3)
                {
                    return "unknown command";
                }
                if (a.Length == 3)
                {
                    go.SendMessage(a[2]);
                    return "";
                }
                string arg = line.Trim().Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries)[3].Trim();
                go.SendMessage(a[2], Convert.ChangeType(arg, ParameterType(go, a[2]), CultureInfo.InvariantCulture));
                return "";
        }
    }

    // the type of the one parameter of a method by that name on the object's scripts (text when none)
    static Type ParameterType(GameObject go, string method)
    {
        foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>())
        {
            for (Type t = b.gameObject == go ? b.GetType() : typeof(MonoBehaviour); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsPrimitive)
                    {
                        return m.GetParameters()[0].ParameterType;
                    }
                }
            }
        }
        return typeof(string);
    }

    // One line an object: indented name, "(off)" when inactive, then what its widgets and players hold
    // (label text as drawn: a name's '\0' padding shows nothing).
    // Equal sibling subtrees in a row print once, marked "xN"; below maxDepth only a child count shows.
    static string Show(GameObject go, int depth, int maxDepth)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(' ', depth * 2).Append(go.name);
        if (!go.activeSelf)
        {
            sb.Append(" (off)");
        }
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null && (!widget.enabled || widget.alpha < 1f))
        {
            sb.Append(widget.enabled ? "" : " (hidden)").Append(widget.alpha < 1f ? " alpha=" + widget.alpha.ToString("0.##", CultureInfo.InvariantCulture) : "");
        }
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
        {
            sb.Append(" label=\"").Append((label.text ?? "").Replace("\n", "\\n").Replace("\0", "")).Append('"');
        }
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
        {
            sb.Append(" sprite=").Append(sprite.spriteName);
        }
        UITexture tex = go.GetComponent<UITexture>();
        if (tex != null && tex.mainTexture != null)
        {
            sb.Append(" texture=").Append(tex.mainTexture.name);
        }
        Animation anim = go.GetComponent<Animation>();
        if (anim != null && anim.PlayingClip != null)
        {
            sb.Append(" anim=").Append(anim.PlayingClip);
        }
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio != null && audio.LastClip != null)
        {
            sb.Append(" sound=").Append(audio.LastClip);
        }
        UICheckbox check = go.GetComponent<UICheckbox>();
        if (check != null)
        {
            sb.Append(" checked=").Append(check.isChecked ? "yes" : "no");
        }
        UIImageButton ib = go.GetComponent<UIImageButton>();
        if (ib != null)
        {
            sb.Append(" enable=").Append(ib.IsEnable ? "yes" : "no");
        }
        Transform t = go.transform;
        if (depth >= maxDepth && t.GetChildCount() > 0)
        {
            sb.Append(" [" + t.GetChildCount() + " children]");
        }
        sb.Append('\n');
        string prev = null;
        int n = 0;
        for (int i = 0; i <= t.GetChildCount(); i++)
        {
            string s = i < t.GetChildCount() && depth < maxDepth ? Show(t.GetChild(i).gameObject, depth + 1, maxDepth) : null;
            if (s != null && s == prev)
            {
                n++;
                continue;
            }
            if (prev != null)
            {
                int nl = prev.IndexOf('\n');
                sb.Append(prev, 0, nl).Append(n > 1 ? " x" + n : "").Append(prev, nl, prev.Length - nl);
            }
            prev = s;
            n = 1;
        }
        return sb.ToString();
    }
}
