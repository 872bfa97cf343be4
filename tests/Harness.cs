using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary> Starts the game as the host does, each test on its own save file, and reads what it shows. </summary>
public abstract class Harness : IDisposable {
    readonly string save = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    protected readonly StringWriter log = new StringWriter();

    protected Harness() { Console.SetOut(log); }

    public void Dispose() {
        Engine.Reset();
        File.Delete(save);
    }

    /// <summary> A new start on this test's save file; tweak runs once the menu exists, before its first Start. </summary>
    protected void Open(GameManager.ProgramRunMode mode = GameManager.ProgramRunMode.Game_SDKFunc, Action tweak = null, int seed = 1) {
        Engine.Reset();
        TJSDKBase.Instance.incentReady = TJSDKBase.Instance.incentWatched = true;
        UnityEngine.Random.InitState(seed);
        PlayerPrefs.FilePath = save;
        Scenes.Register(mode);
        SceneManager.LoadScene("GameMenu");
        Engine.Frame(Program.FrameTime);
        tweak?.Invoke();
        Engine.Frame(Program.FrameTime);
    }

    protected static void Do(string command) { Program.Command(command); }
    protected static GameManager Game { get { return GameManager.Instance; } }
    protected static GameObject Find(string name, int n = 1) { return Program.Find(name, n); }
    protected static bool Shown(string name) { return Find(name) != null; }
    protected static string Text(string name, int n = 1) { return Find(name, n).GetComponent<Text>().text; }
    protected static T First<T>() { return Engine.Objects.SelectMany(o => o.GetComponents<T>()).First(); }
}
