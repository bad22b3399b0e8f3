// Test helper: the start's scenes in a fresh engine, the start's commands, and what the scripts logged as errors.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    static StringWriter errors;

    // A fresh engine and prefs file, a fixed seed, the scene loaded as the splash loads it.
    public static void Load(string scene = "MenuPrototype", int seed = 1)
    {
        Environment.SetEnvironmentVariable("PIRATES_PREFS", Path.Combine(Path.GetTempPath(), "pirates-test-" + Guid.NewGuid() + ".prefs"));
        Engine.Reset();
        UnityEngine.Random.seed = seed;
        Console.SetError(errors = new StringWriter());
        Scenes.Register();
        Engine.LoadScene(scene);
        Engine.RunSeconds(1);
    }

    // Each line as a typed command, a frame after each.
    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
            Engine.Frame();
        }
    }

    public static T Find<T>(string name) where T : Component => Host.Find(name).GetComponent<T>();

    public static string Errors => errors.ToString();
}
