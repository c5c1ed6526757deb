// Starts the game in the stand-in engine through the host, as `dotnet run --project Host` does, with saves of
// its own, and plays the host's commands. The engine is one static scene, so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class GameSession
{
    /// <summary>A new game from the start: no saves (unless kept), the scene built, the first frames run.</summary>
    public static void Start(bool keepSaves = false)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Environment.ProcessId + ".txt");
        if (!keepSaves && File.Exists(prefs)) File.Delete(prefs);
        Environment.SetEnvironmentVariable("GAME_PREFS", prefs);
        GameHost.Start();
        Play("frames 30");
    }

    /// <summary>Plays the host's commands, one a line; returns what they show.</summary>
    public static string Play(params string[] commands)
    {
        string shown = "";
        foreach (string command in commands) shown += GameHost.Run(command) + "\n";
        return shown;
    }
}
