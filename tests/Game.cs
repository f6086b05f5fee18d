/*
 * Drives the game for tests: Load starts a fresh engine with the registered scenes and given
 * prefs, then plays a load command, while Play captures console output of commands and fails on
 * any line starting with "error".
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as play/ does: a fresh engine, the scenes play/ builds, typed commands.
static class Game
{
    public static string[] Load(string scene, params (string key, object value)[] prefs)
    {
        Engine.Reset();
        Scenes.Register();
        // Prefs are set after the reset so the load command reads them.
        foreach (var (key, value) in prefs) Engine.Prefs[key] = value;
        return Play("load " + scene);
    }

    // Returns what the game printed; no command may fail.
    public static string[] Play(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (var command in commands) Program.Run(command);
        }
        finally
        {
            // Restored in finally so a throwing command still gives Console back its usual writer.
            Console.SetOut(console);
        }
        var lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        Assert.DoesNotContain(lines, line => line.StartsWith("error"));
        return lines;
    }

    /// <summary>
    /// Passes when every expected line appears somewhere in the output, in any order.
    /// </summary>
    public static void Shows(string[] lines, params string[] expected) => Assert.Subset(lines.ToHashSet(), expected.ToHashSet());

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
