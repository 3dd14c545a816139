using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Audio;

/// <summary>
/// The start: does the engine's part. It loads the scenes, runs the frames at 30 a second of game
/// time and turns each command (see README.md) into what that button or touch reaches in the game.
/// </summary>
public sealed class Host
{
    public const float Frame = 1f / 30;
    Dictionary<string, string> m_texts = new Dictionary<string, string>();

    public Host()
    {
        Scenes.Register();
        Engine.LoadScene("Loader");
        m_texts = Texts();
    }

    public static void Main()
    {
        Host host = new Host();
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
            foreach (string output in host.Run(line)) Console.WriteLine(output);
        if (!Engine.HasQuit) host.Run("quit");
    }

    /// <summary>Runs one command; gives the texts on screen that changed, or what `show` shows.</summary>
    public List<string> Run(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        List<string> output = new List<string>();
        if (w.Length == 0 || w[0].StartsWith("#")) return output;
        output.Add("> " + line.Trim());
        GameManager manager = UnityEngine.Object.FindObjectOfType<GameManager>();
        string arg = w.Length > 1 ? w[1] : "";
        string wanted = Wanted(w[0], arg, w.Length > 2 ? w[2] : "");
        if (wanted != null)
        {
            output.Add("wrong argument: " + w[0] + " takes " + wanted);
            return output;
        }
        // While the loader shows, the game scene's buttons and pads do not exist yet.
        string[] onMenu = { "tap", "miss", "players", "tournament", "play", "next", "continue", "pause",
            "resume", "menu", "options", "close", "music", "sfx", "volume", "mute" };
        if (manager == null && Array.IndexOf(onMenu, w[0]) >= 0)
        {
            output.Add("not yet: the menu shows once the loader is gone (3 s), so wait");
            return output;
        }
        switch (w[0])
        {
            case "wait": Wait(Number(arg)); break;
            case "tap": Touch((int)Number(arg), true); break;
            case "miss": Touch((int)Number(arg), false); break;
            case "key": Engine.PressButton(arg); Engine.Step(Frame); break;
            case "players":
                Click();
                if (arg == "+") manager.IncreasePlayer();
                else if (arg == "-") manager.DecreasePlayer();
                else manager.SetPlayerCount((int)Number(arg));
                manager.UpdateMesh(Find("Menu/Number").GetComponent<Image>());
                break;
            case "tournament":
                Click();
                if (arg == "on")
                {
                    manager.EnableTournament();
                    Find("RankWindow").GetComponent<RankIconManager>().ResetScore();
                }
                else manager.DisableTournament();
                break;
            case "play": Click(); manager.SetGameID((int)Number(arg)); manager.InitializeGame(); break;
            case "next": Screen().NextGame(); break;
            case "continue": Find("RankWindow").SetActive(false); manager.NextTournamentGame(); break;
            case "pause": manager.Pause(); PausePanel().SetActive(true); break;
            case "resume": manager.Resume(); PausePanel().SetActive(false); break;
            case "menu":
                manager.Resume();
                PausePanel().SetActive(false);
                Screen().MainMenu();
                break;
            case "options": Click(); Find("OptionsPanel").SetActive(true); break;
            case "close": Click(); Find("OptionsPanel").SetActive(false); break;
            case "music": Find("OptionsPanel/Music").GetComponent<Slider>().value = Number(arg); break;
            case "sfx": Find("OptionsPanel/SFX").GetComponent<Slider>().value = Number(arg); break;
            case "volume": Find("OptionsPanel/AudioPanel/" + arg + "/Volume").GetComponent<Slider>().value = Number(w[2]); break;
            case "mute": Find("OptionsPanel/AudioPanel/" + arg + "/Sound").GetComponent<Toggle>().isOn = w[2] != "on"; break;
            case "main": Engine.FindAll<AppQuit>()[0].GoToMain(); break;
            case "quit": Engine.FindAll<AppQuit>()[0].Quit(); break;
            case "show": output.AddRange(Show()); return output;
            default: output.Add("unknown command: " + w[0]); return output;
        }
        if (Engine.HasQuit) return output;
        // A button's press takes a frame, as a touch does.
        if (Array.IndexOf(new[] { "wait", "tap", "miss", "key" }, w[0]) < 0) Engine.Step(Frame);
        Dictionary<string, string> texts = Texts();
        foreach (KeyValuePair<string, string> t in texts)
        {
            string old;
            if (!m_texts.TryGetValue(t.Key, out old) || old != t.Value) output.Add(t.Key + ": " + t.Value);
        }
        foreach (string gone in m_texts.Keys)
            if (!texts.ContainsKey(gone)) output.Add(gone + ": (hidden)");
        m_texts = texts;
        return output;
    }

    public void Wait(float seconds)
    {
        for (int i = Mathf.RoundToInt(seconds / Frame); i > 0 && !Engine.HasQuit; i--) Engine.Step(Frame);
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static bool IsNumber(string s) { float f; return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f); }

    static bool Whole(string s, int low, int high) { int n; return int.TryParse(s, out n) && n >= low && n <= high; }

    /// <summary>What a known command takes, when the arguments given are wrong or missing; else null.</summary>
    static string Wanted(string command, string arg, string value)
    {
        bool channel = Array.IndexOf(new[] { "BGM", "SFX", "VOICE" }, arg) >= 0;
        switch (command)
        {
            case "wait": case "music": case "sfx": return IsNumber(arg) ? null : "a number";
            case "tap": case "miss":
                return Whole(arg, 1, GameManager.m_playerCount) ? null : "a player from 1 to " + GameManager.m_playerCount;
            case "players": return arg == "+" || arg == "-" || Whole(arg, 2, 4) ? null : "+, - or a count from 2 to 4";
            case "play": return Whole(arg, 0, 3) ? null : "a game from 0 to 3";
            case "volume": return channel && IsNumber(value) ? null : "BGM, SFX or VOICE and a number";
            case "mute": return channel && (value == "on" || value == "off") ? null : "BGM, SFX or VOICE and on or off";
        }
        return null;
    }

    /// <summary>A menu button's press: its click sound on the effects volume and on the SFX channel.</summary>
    static void Click()
    {
        GameObject buttons = Find("Menu/Buttons");
        if (buttons == null) return;
        buttons.transform.GetChild(0).GetComponent<SFXController>().Button();
        Find("Menu/ClickPlayer").GetComponent<AudioPlayer>().PlayClip();
    }

    /// <summary>The screen for the current player count.</summary>
    public static GameScreen Screen()
    {
        return Find("GameManager").transform.GetChild(GameManager.m_playerCount - 2).GetComponent<GameScreen>();
    }

    static GameObject PausePanel() { return Screen().transform.Find("PausePanel").gameObject; }

    /// <summary>Player p's object on the game being played, or null.</summary>
    public static GameObject PlayerObject(int p)
    {
        Transform screen = Screen().transform;
        for (int i = 0; i < screen.childCount; i++)
            if (screen.GetChild(i).GetComponent<GameArbiter>() && screen.GetChild(i).gameObject.activeSelf)
                return screen.GetChild(i).Find("P" + p).gameObject;
        return null;
    }

    /// <summary>Player p touches their pad (or a target) for one frame and lifts the finger the next.</summary>
    void Touch(int p, bool onPad)
    {
        Vector2 point = TouchPoint(p, onPad);
        Engine.Touch(p, point, TouchPhase.Began);
        Engine.Step(Frame);
        Engine.Touch(p, point, TouchPhase.Ended);
        Engine.Step(Frame);
    }

    static Vector2 TouchPoint(int p, bool onPad)
    {
        GameObject player = PlayerObject(p);
        Rect r = Scenes.Region(p - 1, GameManager.m_playerCount);
        if (player == null) return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
        if (onPad)
        {
            foreach (string pad in new[] { "PunchPad", "Pad" })
                if (player.transform.Find(pad)) return player.transform.Find(pad).position;
            foreach (AccuracyTarget target in player.transform.GetComponentsInChildren<AccuracyTarget>())
                return target.transform.position;
        }
        for (float y = r.y + 10; y < r.y + r.height; y += 20)
            for (float x = r.x + 10; x < r.x + r.width; x += 20)
                if (y > player.transform.position.y && Empty(new Vector2(x, y), player))
                    return new Vector2(x, y);
        return new Vector2(r.x + 10, r.y + r.height - 10);
    }

    /// <summary>No collider holds the point, nor any target's touch area.</summary>
    static bool Empty(Vector2 point, GameObject player)
    {
        foreach (AccuracyTarget target in player.transform.GetComponentsInChildren<AccuracyTarget>())
        {
            RectTransform area = (RectTransform)target.transform;
            if (area.rect.Contains(area.InverseTransformPoint(point))) return false;
        }
        return !Physics2D.Raycast(point, Vector2.zero).collider;
    }

    /// <summary>Finds an object by its path of names, inactive ones too.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (GameObject root in Engine.Roots())
            if (root.name == names[0])
            {
                Transform t = root.transform;
                for (int i = 1; i < names.Length && t != null; i++) t = t.Find(names[i]);
                if (t != null) return t.gameObject;
            }
        return null;
    }

    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

    /// <summary>Every active Text, by path.</summary>
    public static Dictionary<string, string> Texts()
    {
        Dictionary<string, string> texts = new Dictionary<string, string>();
        foreach (Text t in Engine.FindAll<Text>())
            if (t.isActiveAndEnabled) texts[Path(t.transform)] = t.text;
        return texts;
    }

    /// <summary>Every active Text, Image, RawImage, Slider and Toggle.</summary>
    public static List<string> Show()
    {
        List<string> lines = new List<string>();
        foreach (Behaviour b in Engine.FindAll<Behaviour>())
        {
            if (!b.isActiveAndEnabled) continue;
            string what = b is Text ? ((Text)b).text
                : b is Image ? "image " + (((Image)b).sprite ? ((Image)b).sprite.name : "none")
                : b is RawImage ? "texture " + (((RawImage)b).texture ? ((RawImage)b).texture.name : "none")
                : b is Slider ? "slider " + ((Slider)b).value.ToString("0.00", CultureInfo.InvariantCulture)
                : b is Toggle ? "toggle " + (((Toggle)b).isOn ? "on" : "off") : null;
            if (what != null) lines.Add(Path(b.transform) + ": " + what);
        }
        return lines;
    }
}
