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

    /// <summary>Starts and logs in; the menu then connects and joins the lobby.</summary>
    public static void LogIn(params string[] rooms)
    {
        Start();
        foreach (string room in rooms) Photon.Realtime.PhotonServer.AddRoom(room, 8, room != "Hidden", "DevWorld");
        Run("wait 3", "set user alice", "set pass wonderland", "click Acceptbutton", "wait 8");
    }

    /// <summary>Logs in and hosts a room; DevWorld is then loaded.</summary>
    public static void HostGame() { LogIn(); Run("set nameOfServer Base", "click Host", "wait 3"); }

    /// <summary>Hosts, spawns the player with Space and lets it land.</summary>
    public static GameObject Spawn()
    {
        HostGame();
        Run("press Space", "wait 60");
        return UnityEngine.Object.FindObjectOfType<playerMovement>().gameObject;
    }

    static AudioSource[] Playing() => UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).ToArray();

    /// <summary>Runs the frames and returns the clip of each sound that starts meanwhile.</summary>
    public static string[] Sounds(int frames)
    {
        AudioSource[] before = Playing();
        System.Collections.Generic.HashSet<AudioSource> heard = new System.Collections.Generic.HashSet<AudioSource>();
        for (int i = 0; i < frames; i++)
        {
            Run("wait");
            heard.UnionWith(Playing().Except(before));
        }
        return heard.Select(a => a.clip.name).ToArray();
    }

    public static GameObject Find(string name) => Engine.SceneObjects.First(g => g.name == name);
}
