using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does and types the player's lines; keeps what it prints.</summary>
public static class Play
{
    public static readonly AccountServer accounts = new AccountServer(Path.Combine(AppContext.BaseDirectory, "accounts.txt"));
    static StringWriter output;

    public static void Start()
    {
        output = new StringWriter();
        Console.SetOut(output);
        Host.Start(accounts.Url);
    }

    /// <summary>Runs the lines and returns what they printed.</summary>
    public static string Run(params string[] lines)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string line in lines) Commands.Run(line);
        return output.ToString().Substring(from);
    }

    public static GameObject Find(string name) => Engine.SceneObjects.First(g => g.name == name);
}
