// The start: does Unity's part for the game's scripts. It builds the scenes, runs the frame loop and hands on the
// typed commands of README.md, one a line from standard input, as the player's touches, clicks, keys and die.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using PiratesNamespace;

public static class Program
{
    public static void Main()
    {
        if (int.TryParse(Environment.GetEnvironmentVariable("PIRATES_SEED"), out int seed)) UnityEngine.Random.seed = seed;
        Scenes.Register();
        Engine.LoadScene("Splash");
        Engine.RunSeconds(3);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Host.Run(line);
            Engine.Frame();
        }
    }
}

public static class Host
{
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // Like Unity, the scripts enabled in the last frame start before the command reaches them, and a script's exception
    // in what a command sets off is logged and the program goes on.
    public static void Run(string line)
    {
        Engine.StartPending();
        try { Command(line); }
        catch (Exception e) { Debug.LogError(e); }
    }

    static void Command(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        string rest = string.Join(" ", w.Skip(1));
        var dice = DicePlusConnector.Instance;
        switch (w[0])
        {
            case "wait": Engine.RunSeconds(F(w[1])); break;
            case "click": Click(rest); break;
            case "tap": Tap(rest); break;
            case "drag": Drag(w[1], w[2]); break;
            case "gui": Engine.PressGui(rest); break;
            case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
            case "send":
                var go = Find(w[1]);
                if (go == null) return;
                if (w.Length > 3) go.SendMessage(w[2], Arg(w[3])); else go.SendMessage(w[2]);
                break;
            case "roll": DicePlusConnectionManager.Instance.roll(); break;
            case "dice":
                switch (w[1])
                {
                    case "connect": dice.HostConnect(); break;
                    case "lost": dice.HostLoseConnection(); break;
                    case "roll": dice.HostRoll(int.Parse(w[2])); break;
                    case "shake": dice.HostShake(); break;
                    case "face": dice.HostFace(int.Parse(w[2])); break;
                    case "touch": dice.HostTouch(w.Length > 3 && w[3] == "off" ? 0 : 1 << (int.Parse(w[2]) - 1)); break;
                    case "info": WidgetEventDispather.Instance.HostInfoWindow(w[2] == "on"); break;
                }
                break;
            case "show": Console.WriteLine(Show()); break;
            default: Console.Error.WriteLine("unknown command: " + line); break;
        }
    }

    static object Arg(string s)
    {
        if (bool.TryParse(s, out bool b)) return b;
        if (int.TryParse(s, out int i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        return s;
    }

    // An active scene object by name, or by a path "A/B" below an object named A.
    public static GameObject Find(string name)
    {
        string[] path = name.Split('/');
        foreach (var g in Engine.SceneObjects.Where(g => g.name == path[0] && g.activeInHierarchy))
        {
            Transform t = g.transform;
            for (int i = 1; i < path.Length && t != null; i++) t = t.Find(path[i]);
            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
        }
        Console.Error.WriteLine("no active object " + name);
        return null;
    }

    // What NGUI's camera sends to a touched widget; a disabled collider (UIButton.isEnabled false) takes no touch.
    public static void Click(string name)
    {
        var go = Find(name);
        if (go == null) return;
        if (go.collider != null && !go.collider.enabled) { Console.Error.WriteLine(name + " is disabled"); return; }
        go.SendMessage("OnPress", true);
        go.SendMessage("OnPress", false);
        go.SendMessage("OnClick");
    }

    // The screen point where an enabled camera sees the object first under its ray, else where Camera.main sees it.
    public static Vector2 ScreenPoint(GameObject go)
    {
        foreach (var cam in Engine.SceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled))
        {
            Vector3 p = cam.WorldToScreenPoint(go.transform.position);
            if (p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) continue;
            if (Physics.Raycast(cam.ScreenPointToRay(p), out RaycastHit hit) && Below(hit.collider.transform, go.transform)) return p;
        }
        return Camera.main.WorldToScreenPoint(go.transform.position);
    }

    static bool Below(Transform t, Transform root)
    {
        for (; t != null; t = t.parent) if (t == root) return true;
        return false;
    }

    public static void Tap(string name)
    {
        var go = Find(name);
        if (go != null) FingerGestures.Tap(ScreenPoint(go));
    }

    public static void Drag(string name, string onto)
    {
        GameObject a = Find(name), b = Find(onto);
        if (a == null || b == null) return;
        Vector2 from = ScreenPoint(a), to = ScreenPoint(b);
        FingerGestures.Drag(from, to);
    }

    // The renderer's stand-in: active labels, OnGUI labels, the table's cards and each fleet.
    public static string Show()
    {
        var s = new System.Text.StringBuilder();
        foreach (var l in Engine.SceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<UILabel>()))
            if (l.enabled && !string.IsNullOrEmpty(l.text)) s.AppendLine(l.name + ": " + l.text);
        foreach (string g in Engine.GuiLabels) s.AppendLine("gui: " + g);
        var gm = UnityEngine.Object.FindObjectOfType(typeof(GameManager)) as GameManager;
        if (gm != null && gm.MainTable != null)
        {
            s.AppendLine("table: " + string.Join(", ", gm.MainTable.cards.Where(c => c).Select(c => c.name)));
            foreach (Player p in gm.Players)
                s.AppendLine("player " + p.id + " money " + p.Money + " points " + p.Points + " fleet: "
                    + string.Join(", ", p.Fleet.GetComponentsInChildren<Card>().Select(c => c.name)));
        }
        return s.ToString().TrimEnd();
    }
}
