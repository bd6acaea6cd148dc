using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DorvaVio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and the game keep state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through stubs/Host, as a player would, with fresh saved progress for each test.
/// </summary>
public abstract class GameTest : IDisposable
{
    public const string OPPO = "{\"channel\":1,\"servertype\":\"public_server\",\"qq\":\"12345\"}";
    public const string VIVO = "{\"channel\":2,\"servertype\":\"public_server\",\"qq\":\"12345\"}";
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    static Dictionary<FieldInfo, object> fresh;
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    /// <summary>A new start of the app: the game's statics as a new process has them.</summary>
    protected static void Boot(string scene, string info = null)
    {
        if (fresh == null)
            fresh = typeof(UIcontral).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        foreach (KeyValuePair<FieldInfo, object> pair in fresh)
            pair.Key.SetValue(null, pair.Value is Array a ? a.Clone() : pair.Value is IList list ? Activator.CreateInstance(list.GetType(), list) : pair.Value);
        Environment.SetEnvironmentVariable("PLATFORM_INFO", info);
        Program.Boot(scene, 7);
    }

    /// <summary>From the start screen to the fish choice.</summary>
    protected static void Play(string info = null)
    {
        Boot("Start", info);
        Run("click Canvas/BtnStart");
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Execute(command);
    }

    protected static string Text(string path)
    {
        return Engine.Find(path).GetComponent<Text>().text;
    }

    protected static bool Shown(string path)
    {
        return Engine.Find(path).activeInHierarchy;
    }

    protected static int Coins
    {
        get { return int.Parse(Text("UI/GameTop/Image/Textcoin")); }
    }

    /// <summary>Rewarded ads on the dev server, each +1000 with its tip closed.</summary>
    protected static void Earn(int ads)
    {
        for (int i = 0; i < ads; i++)
            Run("click UI/GameTop/BtnAD", "click UI/GameTip/kuang/BtnRest");
    }

    /// <summary>Fish 1, level mode, the chosen level started after its tip.</summary>
    protected static void StartLevel()
    {
        Run("click UI/GameChange1/BtnSure", "click UI/GameChange2/BtnModeone", "click UI/GameChange3/BtnStart", "click UI/GameTip/kuang/BtnRest");
    }

    /// <summary>Fish 1, race mode, until the race is on.</summary>
    protected static void StartRace()
    {
        Run("click UI/GameChange1/BtnSure", "click UI/GameChange2/BtnModetwo", "wait 1.6");
    }
}
