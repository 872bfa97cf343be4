// The start: does the engine's part for the game's scripts on the engine stand-in. It loads "GameMenu",
// then reads one command a line and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's side of the game loop: behaviours run only while Frames advances the engine, so each
/// command that should change what show prints ends by running at least one frame.
/// </summary>
public static class Program {
    /// <summary>
    /// One simulated frame lasts a sixtieth of a second of real time; the engine scales it by
    /// Time.timeScale for Time.deltaTime.
    /// </summary>
    public const float FrameTime = 1 / 60f;
    public const string SaveFile = "playerprefs.json";

    public static void Main(string[] args) {
        PlayerPrefs.FilePath = SaveFile;
        // The first argument must be the exact name of a run mode, or Enum.Parse throws before the
        // loop starts; with no argument the SDK run mode is used.
        Scenes.Register(args.Length > 0 ? Enum.Parse<GameManager.ProgramRunMode>(args[0]) : GameManager.ProgramRunMode.Game_SDKFunc);
        SceneManager.LoadScene("GameMenu");
        // Two frames give the scene time to load and its behaviours time to run Start before the
        // first command is read.
        Frames(2);
        string line;
        // Ends when a script calls Application.Quit, when input runs out, or on a line that reads
        // quit apart from surrounding spaces.
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
            // A failing command, such as one with a missing argument or a number that does not
            // parse, is printed and the loop goes on.
            try { Command(line); }
            catch (Exception e) { Console.WriteLine("Error: " + e); }
        }
    }

    /// <summary> Runs one typed command. </summary>
    public static void Command(string line) {
        // Empty entries are dropped, so extra spaces are ignored and a blank line gives no words,
        // which the null case skips silently.
        var c = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (c.FirstOrDefault()) {
            case null: return;
            case "show":
                foreach (var o in Engine.Roots) Show(o, 0);
                return;
            case "click":
                Click(c[1], c.Length > 2 ? int.Parse(c[2]) : 1);
                return;
            case "key":
                var key = Enum.Parse<KeyCode>(c[1]);
                // The key name must match a KeyCode exactly. It is held for one frame and released
                // for the next; the engine copies held keys into Input.previous at the end of each
                // frame, so a script sees the press and then the release.
                Input.held.Add(key);
                Frames(1);
                Input.held.Remove(key);
                Frames(1);
                return;
            case "drag":
                Drag(float.Parse(c[1]), float.Parse(c[2]), float.Parse(c[3]), float.Parse(c[4]));
                return;
            case "wait":
                // Rounded up, so any positive wait runs at least one frame and half a second runs
                // about thirty.
                Frames((int)Math.Ceiling(float.Parse(c[1]) / FrameTime));
                return;
            case "load":
                SceneManager.LoadScene(c[1]);
                Frames(2);
                return;
        }
        // Reached only by a first word that matches no case above.
        Console.WriteLine("commands: show, click NAME [N], key KEY, drag X1 Y1 X2 Y2, wait SECONDS, load SCENE, quit");
    }

    static void Frames(int count) {
        // Stops early once a script has asked to quit during an earlier frame.
        for (var i = 0; i < count && !Engine.quit; i++) Engine.Frame(FrameTime);
    }

    /// <summary> The n-th active object with that name, or null. </summary>
    public static GameObject Find(string name, int n = 1) {
        // n counts from 1 over objects in creation order; an n of 0 or less gives the first match,
        // since Skip treats a negative count as zero.
        return Engine.Objects.Where(q => q.activeInHierarchy && q.name == name).Skip(n - 1).FirstOrDefault();
    }

    /// <summary> Clicks the Button, or turns on the Toggle, of the n-th active object with that name. </summary>
    static void Click(string name, int n = 1) {
        var o = Find(name, n);
        if (o == null) {
            Console.WriteLine("no active object named " + name);
            return;
        }
        // A toggle is only ever turned on, never off; an object with neither a toggle nor a button
        // still has two frames run.
        if (o.GetComponent<Toggle>() is Toggle t) t.isOn = true;
        else o.GetComponent<Button>()?.Click();
        Frames(2);
    }

    /// <summary> Holds the mouse at one screen point, moves it to the other over ten frames, then lets go. </summary>
    static void Drag(float x1, float y1, float x2, float y2) {
        Input.held.Add(KeyCode.Mouse0);
        // Eleven positions, i from 0 to 10: a drag from (0, 0) to (10, 0) puts the mouse at x 0,
        // 1, and so on up to 10, one per frame, and the button is released on a twelfth frame.
        for (var i = 0; i <= 10; i++) {
            Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10);
            Frames(1);
        }
        Input.held.Remove(KeyCode.Mouse0);
        Frames(1);
    }

    static void Show(GameObject o, int depth) {
        // An object that is switched off is left out with its whole subtree, so only what is
        // active in the hierarchy is printed.
        if (!o.activeSelf) return;
        var parts = new List<string>();
        foreach (var c in o.GetComponents<Component>())
            switch (c) {
                case Text t: parts.Add("\"" + t.text + "\""); break;
                case Image i: parts.Add("image " + (i.sprite ? i.sprite.name : "blank") + (i.enabled ? "" : " (hidden)")); break;
                case Toggle t: parts.Add(t.isOn ? "[on]" : "[off]"); break;
                // A button is listed only when disabled; an enabled one adds nothing.
                case Button b: if (!b.enabled) parts.Add("button disabled"); break;
                case AudioSource a:
                    parts.Add("audio " + a.clip?.name + (a.isPlaying ? " playing" : "") + (a.mute ? " muted" : "") + (a.enabled ? "" : " disabled"));
                    break;
                case LineRenderer l: parts.Add("line " + l.material.mainTexture?.name + " " + string.Join(" ", l.positions)); break;
                case Rigidbody2D r: parts.Add("at " + r.transform.position); break;
                case Mask m: parts.Add("mask " + (m.enabled ? "on" : "off") + " at " + m.transform.position); break;
            }
        // Two spaces of indent per level of depth.
        Console.WriteLine(new string(' ', depth * 2) + o.name + (parts.Count > 0 ? "  " + string.Join(", ", parts) : ""));
        for (var i = 0; i < o.transform.childCount; i++) Show(o.transform.GetChild(i).gameObject, depth + 1);
    }
}
