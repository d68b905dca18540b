using System;
using System.IO;
using System.Linq;
using google.service.game;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game from host/'s scene with its saved progress and remote config in a folder of
/// its own, drives it with the host's commands and checks that no script threw.
/// </summary>
public abstract class Play : IDisposable
{
    readonly string dir = Directory.CreateTempSubdirectory("game").FullName;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        PlayerPrefs.FilePath = Path.Combine(dir, "prefs.txt");
        FirebaseService.ConfigPath = Path.Combine(dir, "remote.txt");
        Console.SetOut(output);
        // The HUD formats numbers in the current culture; the texts below are written with dots.
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Environment.SetEnvironmentVariable("LANG", null);
        Directory.Delete(dir, true);
        Assert.Empty(Engine.Errors);
    }

    protected void Remote(string text) => File.WriteAllText(FirebaseService.ConfigPath, text);

    /// <summary>Saved values first, then the scene and its first frame.</summary>
    protected void Start(params string[] saved)
    {
        for (int i = 0; i < saved.Length; i += 2) PlayerPrefs.SetString(saved[i], saved[i + 1]);
        Scene.Build();
        Engine.Frame();
    }

    /// <summary>A player past level 0: the break has long passed, so the menu opens.</summary>
    protected void Returning(params string[] saved)
    {
        Start(new[] { "PlayerLevel", "1" }.Concat(saved).ToArray());
        Do("frames 1");
    }

    protected void Match(params string[] saved)
    {
        Returning(saved);
        Do("click Match");
    }

    /// <summary>A match whose first turn has started, with skill 0 confirmed.</summary>
    protected void Turn(params string[] saved)
    {
        Match(saved);
        Do("frames 100", "click 100 200", "click Confirm", "frames 100");
        Assert.True(Global.turnStart);
    }

    protected void Do(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    protected string Printed => output.ToString();
    /// <summary>What one host command prints.</summary>
    protected string Capture(string line)
    {
        int from = output.GetStringBuilder().Length;
        Do(line);
        return output.ToString().Substring(from);
    }
    protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
    protected static Vector3 Pos(string name) => Find(name).transform.position;
    protected static Vector3 Velocity(string name) => Find(name).GetComponent<Rigidbody>().velocity;
    protected static GlobalMgr Global => Find("GameObjectGlobalMgr").GetComponent<GlobalMgr>();
    protected static GUIMgr Gui => Find("GameObjectGUIMgr").GetComponent<GUIMgr>();
    protected static RayCastTest Player => Find("Player1").GetComponent<RayCastTest>();
    protected static bool Shown(string text) => GUI.drawn.Exists(d => d.text == GUI.Plain(text));
    protected static string Screen => string.Join("\n", GUI.drawn.Select(d => d.text));
    /// <summary>Within the one frame's fall that follows a move.</summary>
    protected static void Close(Vector3 expected, Vector3 actual) => Assert.InRange(Vector3.Distance(expected, actual), 0, 0.05f);
    protected static void Near(float expected, float actual, float within = 0.01f) => Assert.InRange(actual, expected - within, expected + within);
}
