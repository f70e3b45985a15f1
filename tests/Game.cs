/*
 * Shared setup for all test classes: the static constructor recreates the config folder with one
 * file per plug-in before loading, NewPlayer and NewHost register players with fresh lookups, and
 * Frames advances time in 0.1 s steps. Parallel test runs are turned off because every test shares
 * this static state.
 */
using System;
using System.IO;
using SNetwork;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the plug-ins once per process through the example's loader, over a written config.</summary>
internal static class Game
{
    public static readonly string ConfigPath = Path.Combine(AppContext.BaseDirectory, "test-config");
    /// <summary>
    /// Lookups start at 101 and rise by one per player.
    /// </summary>
    private static ulong s_lastLookup = 100;

    static Game()
    {
        if (Directory.Exists(ConfigPath)) Directory.Delete(ConfigPath, true);
        Directory.CreateDirectory(ConfigPath);
        File.WriteAllText(Path.Combine(ConfigPath, "Solrelix.SelfRevive.cfg"), "[General Settings]\nkeyCode = J\n");
        File.WriteAllText(Path.Combine(ConfigPath, "Solrelix.DamageAnalyzer.cfg"), "[Language Settings]\nLanguage = zh-cn\n");
        Loader.LoadPlugins(ConfigPath);
    }

    /// <summary>
    /// Calling it runs the static constructor before a test touches the plug-ins.
    /// </summary>
    public static void Load() { }

    public static SNet_Player NewPlayer()
    {
        var player = new SNet_Player { Lookup = ++s_lastLookup };
        SNet.Players.Add(player);
        return player;
    }

    public static SNet_Player NewHost() => SNet.LocalPlayer = SNet.Master = NewPlayer();

    public static void Frames(float seconds)
    {
        for (var time = 0f; time < seconds; time += 0.1f) PlayerLoop.Step(0.1f);
    }
}
