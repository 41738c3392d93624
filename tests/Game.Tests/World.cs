// Test helpers: a fresh engine and save folder for each test, the host's scenes, and its commands.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for every test, so the constructor and Dispose wrap each test on its
/// own.
/// </summary>
public abstract class World : IDisposable
{
    /// <summary>
    /// Takes all console output during a test, where the engine's messages are searched.
    /// </summary>
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    /// <summary>
    /// A GUID makes a save folder that no other instance shares.
    /// </summary>
    readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected World()
    {
        // The engine is reset and the static menu and game fields are set back, because statics
        // survive from one test to the next in the same process; parallel runs are disabled for
        // the same reason.
        EngineHost.Reset();
        Application.persistentDataPath = saves;
        Console.SetOut(log);
        mainMenuManager._gameMode = 0;
        mainMenuManager._isNight = false;
        mainMenuManager._selectedLevel = "Village";
        PanelActivator.canMove = true;
        BlokManager.sira = 0;
        UseButtonBridge._obj = null;
        CameraShake.started = false;
        Scenes.Register();
    }

    public void Dispose()
    {
        // The console is restored before the reset, so messages from teardown go to the real
        // output.
        Console.SetOut(console);
        EngineHost.Reset();
        Directory.Delete(saves, true);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands)
        {
            // Output is thrown away; Texts passes its own writer when the output is needed.
            Commands.Run(c, TextWriter.Null);
        }
    }

    protected static string Texts()
    {
        StringWriter w = new StringWriter();
        Commands.Run("texts", w);
        return w.ToString();
    }

    protected static void Menu()
    {
        EngineHost.LoadScene("menu");
        Commands.Frames(1);
    }

    // Goes from the menu into a new world of that level as a player would; true once the Game scene is up.
    protected static bool NewWorld(string level = "Village")
    {
        Menu();
        GameObject menu = GameObject.Find("mainMenuManager");
        // The loop is bounded by the level count, so an unknown name stops after one full round;
        // Desert, for example, takes two Rights.
        for (int i = 0; i < Scenes.Levels.Length && mainMenuManager._selectedLevel != level; i++)
        {
            menu.SendMessage("Right");
        }
        menu.SendMessage("CreateWorld");
        // Waits up to 30 frames for an object tagged Player; false means the game scene never came
        // up.
        for (int i = 0; i < 30 && GameObject.FindWithTag("Player") == null; i++)
        {
            Commands.Frames(1);
        }
        return GameObject.FindWithTag("Player") != null;
    }

    // A new world of the level, entered from the menu, with its first frames run.
    protected static void Play(string level = "Village")
    {
        // Fails the test if the game scene was not reached.
        Assert.True(NewWorld(level));
        Commands.Frames(5);
    }

    protected static GameObject Obj(string name)
    {
        return GameObject.Find(name);
    }

    protected static T Get<T>(string name) where T : Component
    {
        // Throws if no object has that name.
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static Block At(int x, int y, int z)
    {
        return Map.instance.GetBlock(new Vector3i(x, y, z)).block;
    }

    protected static void Set(int x, int y, int z, string block)
    {
        // Uses the first non-null block in the set with that name and rebuilds the map around it.
        MapBuilder.SetBlockAndRebuild(Map.instance, new Vector3i(x, y, z), new DataBlock(BlockSet.instance.GetBlocks().Find(b => b != null && b.name == block), BlockDirection.FORWARD));
    }

    protected static string Tap(Vector3 world)
    {
        // Invariant culture keeps the decimal point a period in the command string.
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        return string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", p.x, p.y);
    }
}
