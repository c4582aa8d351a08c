using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's static fields are shared, as in Unity: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh game and plays commands as the host does.</summary>
public abstract class Game
{
    protected Game() => Host.NewGame();

    /// <summary>Plays the commands (one a line) and returns what the host printed.</summary>
    protected static string Play(params string[] commands)
    {
        var printed = new StringWriter();
        Engine.Out = printed;
        foreach (var line in commands.SelectMany(c => c.Split('\n'))) Host.Run(line);
        Engine.Out = Console.Out;
        return printed.ToString();
    }

    protected static string Times(int n, string command) => string.Join("\n", Enumerable.Repeat(command, n));
    protected static GameObject Obj(string name) => Host.Find(name);
    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    protected static string Shown(string text) => Get<Text>(text).text;
    protected static bool Active(string name) => Host.Find(name).activeSelf;
    protected static Vector3 At(string name) => Host.Find(name).transform.position;
    protected static bool Open => (bool)Get<Animator>("boiteDialogue").values["IsOpen"];
}
