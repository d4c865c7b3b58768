using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the start as a player would and returns what it printed.</summary>
static class Game
{
    public const string ToLevelMenu = "click Play\nwait 2.1\n";
    public const string ToGame = ToLevelMenu + "click 1\nwait 2.1\n";

    /// <summary>Starts the game with these saved settings and types the commands.</summary>
    public static string Play(string commands, params (string key, int value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        Application.targetFrameRate = 60;
        foreach (var (key, value) in saved)
        {
            PlayerPrefs.SetInt(key, value);
        }
        return Printed(() => Program.Run(new StringReader(commands)));
    }

    /// <summary>Types more commands into the running game.</summary>
    public static string Then(string commands) => Printed(() =>
    {
        foreach (var line in commands.Split('\n'))
        {
            Program.Command(line);
        }
    });

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static string Printed(Action play)
    {
        var screen = new StringWriter();
        var console = Console.Out;
        Console.SetOut(screen);
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("error:", screen.ToString());
        return screen.ToString();
    }
}
