/*
 * Tests the plug-in end to end: each test writes a config file where the stub loader reads it,
 * captures console output, loads the plug-in, then spawns creatures and checks their commandable
 * flag, hover text and log lines. Load must run before Spawn, since the stub reads the config when
 * the plug-in is constructed. xUnit builds a fresh instance for each test and calls Dispose after
 * it, which removes the Harmony patches under the plug-in's Guid and deletes the config, so
 * neither leaks into the next test.
 */
using System;
using System.IO;
using HarmonyLib;
using TameCommands;
using UnityEngine;
using Xunit;

public class TameCommandsTests : IDisposable
{
    private static readonly string ConfigPath =
        Path.Combine("BepInEx", "config", TameCommandsPlugin.Guid + ".cfg");
    private readonly StringWriter _console = new StringWriter();

    public void Dispose()
    {
        new Harmony(TameCommandsPlugin.Guid).UnpatchAll(TameCommandsPlugin.Guid);
        File.Delete(ConfigPath);
    }

    private void Load(string config)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
        // Written before the plug-in is created because the stub's BaseUnityPlugin constructor
        // parses this file; an empty string leaves every setting at its default.
        File.WriteAllText(ConfigPath, config);
        Console.SetOut(_console);
        new GameObject("BepInEx_Manager").AddComponent<TameCommandsPlugin>();
    }

    private static Tameable Spawn(string name, bool tamed)
    {
        Tameable creature = new GameObject(name).AddComponent<Tameable>();
        creature.m_tamed = tamed;
        return creature;
    }

    [Fact]
    public void LoadLogsAndSpawnMakesCommandable()
    {
        Load("");
        Assert.True(Spawn("Wolf(Clone)", false).m_commandable);
        Assert.Contains("TameCommands 1.0.0 loaded.", _console.ToString());
        Assert.Contains("'Wolf' is now commandable.", _console.ToString());
    }

    [Fact]
    public void HoverAddsHintOnlyToTamedCreatureWithText()
    {
        Load("# Defaults.");
        Assert.Equal("Wolf(Clone) (tame)\n[E] Follow / Stay", Spawn("Wolf(Clone)", true).GetHoverText());
        Assert.Equal("Wolf(Clone) (wild)", Spawn("Wolf(Clone)", false).GetHoverText());
        // An empty name makes the stub's GetHoverText return empty text, and no hint is expected
        // to be added to it.
        Assert.Equal("", Spawn("", true).GetHoverText());
    }

    [Fact]
    public void DisabledChangesNothing()
    {
        Load("[1 - General]\nEnabled = false\n");
        Tameable wolf = Spawn("Wolf(Clone)", true);
        Assert.False(wolf.m_commandable);
        // Set by hand so the hover check shows that the hint is still withheld even from a
        // commandable creature.
        wolf.m_commandable = true;
        Assert.Equal("Wolf(Clone) (tame)", wolf.GetHoverText());
    }

    [Fact]
    public void ShowHintOffKeepsHoverText()
    {
        Load("[2 - Hover]\nShowHint = false\n");
        Tameable wolf = Spawn("Wolf(Clone)", true);
        Assert.True(wolf.m_commandable);
        Assert.Equal("Wolf(Clone) (tame)", wolf.GetHoverText());
    }

    [Fact]
    public void ExcludedPrefabsKeepVanillaBehaviourAndCustomHint()
    {
        // The empty item and the padded, lower-case hen are both in the list, and the Hen prefab
        // is still expected to be excluded.
        Load("[1 - General]\nExcludePrefabs = Boar,, hen \n[2 - Hover]\nHintText = Come here\n");
        Tameable hen = Spawn("Hen(Clone)", true);
        Assert.False(hen.m_commandable);
        hen.m_commandable = true;
        Assert.Equal("Hen(Clone) (tame)", hen.GetHoverText());
        Assert.Equal("Wolf(Clone) (tame)\nCome here", Spawn("Wolf(Clone)", true).GetHoverText());
    }
}
