/*
 * Start wipes saved progress, optionally saves a level and reloads the example scene; Play runs
 * commands through Scene.Run, and Log redirects the console to a buffer and returns what was
 * written. The scene, the engine's objects and the progress file are shared statics, so parallel
 * test runs are turned off.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scene as a player would: fresh progress, then typed commands.
/// </summary>
static class Game
{
    public static void Start(int savedLevel = -1)
    {
        File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        if (savedLevel >= 0) PlayerPrefs.SetInt("SavedLevel", savedLevel);
        Scene.Load();
    }

    /// <summary>
    /// Runs the commands and returns what the game logged meanwhile.
    /// </summary>
    public static string Play(params string[] commands)
    {
        return Log(() =>
        {
            foreach (string command in commands) Scene.Run(command);
        });
    }

    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static GameObject Shown()
    {
        UIRootCtrl root = UIRootCtrl.Instance;
        // Single fails the test if no window or more than one is active.
        return new[] { root.MainMenuWnd, root.LevelSelectWnd, root.GamePlayWnd, root.LevelFailWnd, root.LevelWinWnd, root.GameWinWnd, root.PauseWnd }
            .Single(w => w.activeSelf);
    }

    public static int Count(string text, string part)
    {
        // Occurrences are pieces minus one: splitting "a-b-" on "-" gives three pieces, so the
        // count is 2.
        return text.Split(part).Length - 1;
    }
}
