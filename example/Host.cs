// The host's part: plays commands, one a line, as a player would, and after each prints what a
// player would notice: texts, objects shown or hidden, gauges and animator values that changed.
// Sounds, scene loads, print output and exceptions come from the engine stand-in's console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Replays a player's commands against the game and logs what a player would notice. NewGame puts
/// the game's static fields and the engine back to their start-up state. Run parses each line and
/// takes a Snapshot before and after Do, which acts and then runs engine frames through Frames. It
/// logs only strings that changed, objects that appeared and objects destroyed. Find resolves a
/// name to the last live object of that name in the engine's list.
/// </summary>
public static class Host
{
    /// <summary>
    /// Taken once, on the first NewGame, so every later call puts each field back to those first
    /// values; const and readonly fields are left out.
    /// </summary>
    static List<(FieldInfo field, object value)> statics;

    /// <summary>A fresh game: the engine and the game's static fields as at start-up.</summary>
    public static void NewGame()
    {
        statics ??= typeof(deplacement).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly)
            .Select(f => (f, f.GetValue(null))).ToList();
        foreach (var (field, value) in statics) field.SetValue(null, value);
        Engine.Reset();
        // A fixed seed makes UnityEngine.Random give the same sequence in every game, so a script
        // plays the same each time.
        UnityEngine.Random.InitState(1);
        Scenes.Register();
    }

    public static void Run(string line)
    {
        // Text after '#' is dropped and runs of spaces collapse, so "hold a,d 10 # run" gives
        // hold, a,d and 10; a blank line does nothing and logs nothing.
        var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        Engine.Log("> " + string.Join(' ', words));
        var before = Snapshot();
        try { Do(words); }
        catch (Exception e) { Engine.Log("error: " + e.Message); }
        var after = Snapshot();
        // A value logs when it changed, or when it is new on an object that already existed (an
        // added component or animator value); on a new object only non-empty texts log, since the
        // object itself is counted below.
        foreach (var ((obj, what), value) in after)
            if (before.TryGetValue((obj, what), out var old) ? old != value : before.ContainsKey((Owner(obj), "")) || what == " text" && value != "\"\"")
                Engine.Log($"{obj.name}{what}: {value}");
        // New objects are counted only in scenes that had objects before the command, so the
        // objects of a freshly loaded scene are not counted.
        var scenes = before.Keys.Select(k => Owner(k.Item1).scene).ToHashSet();
        foreach (var made in Engine.Objects.Where(g => !before.ContainsKey((g, "")) && scenes.Contains(g.scene)).GroupBy(g => g.name))
            Engine.Log($"{made.Key}: {made.Count()} new");
        var still = after.Keys.Select(k => Owner(k.Item1).scene).ToHashSet();
        // Objects that existed before and are now destroyed are gone; those of a scene with no
        // object left, as after an unload, are not reported.
        foreach (var gone in before.Keys.Select(k => k.Item1).OfType<GameObject>().Where(g => !g && still.Contains(g.scene)).GroupBy(g => g.name))
            Engine.Log($"{gone.Key}: {gone.Count()} gone");
    }

    static void Do(string[] w)
    {
        string rest(int from) => string.Join(' ', w.Skip(from));
        switch (w[0])
        {
            case "load":
                SceneManager.LoadScene(w[1]);
                // LoadScene only queues the load: the first frame builds the scene at its end, and
                // the second runs the new scripts' Awake, Start and first Update; return skips the
                // closing frame.
                Frames(2);
                return;
            case "key":
                Input.Press(rest(1));
                Frames(1);
                Input.Release(rest(1));
                break;
            case "hold":
                // Everything between the command and the frame count is one comma list, so "hold
                // left shift,d 5" holds "left shift" and "d" for 5 frames.
                var keys = string.Join(' ', w[1..^1]).Split(',');
                foreach (var k in keys) Input.Press(k);
                Frames(int.Parse(w[^1]));
                foreach (var k in keys) Input.Release(k);
                break;
            case "frames":
                Frames(int.Parse(w[1]));
                return;
            case "touch":
                Physics2D.Touch(Find(w[1]), Find(w[2]));
                break;
            case "untouch":
                Physics2D.Untouch(Find(w[1]), Find(w[2]));
                break;
            case "click":
                var script = Find(w[1]).GetComponents<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetMethod(w[2]) != null)
                    ?? throw new ArgumentException($"no script on {w[1]} has {w[2]}");
                Engine.Call(script, w[2], w.Length > 3 ? int.Parse(w[3]) : null);
                break;
            case "type":
                Find(w[1]).GetComponent<Text>().text = rest(2);
                return;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
                if (w.Length > 3) Input.mouseHeld = w[3] == "down";
                break;
            case "send":
                var target = Find(w[1]);
                // Queued with Tell, the message reaches the scripts in the frame run after the
                // switch, after FixedUpdate.
                Engine.Tell(() => Engine.Send(target, w[2]));
                break;
            case "where":
                Engine.Log($"{w[1]} at {Find(w[1]).transform.position}");
                return;
            default:
                throw new ArgumentException("unknown command " + w[0]);
        }
        Frames(1);
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
    }

    /// <summary>The object of that name made last in the loaded scenes.</summary>
    public static GameObject Find(string name) =>
        Engine.Objects.LastOrDefault(g => g.name == name) ?? throw new ArgumentException("no object named " + name);

    static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

    static Dictionary<(Object, string), string> Snapshot()
    {
        var seen = new Dictionary<(Object, string), string>();
        foreach (var g in Engine.Objects)
        {
            seen[(g, "")] = g.activeSelf ? "shown" : "hidden";
            foreach (var t in g.GetComponents<Text>()) seen[(t, " text")] = '"' + t.text + '"';
            // Fill is compared as text with up to four decimals: 0.5 gives "0.5" and 1/3 gives
            // "0.3333", so smaller changes never log.
            foreach (var i in g.GetComponents<Image>()) seen[(i, " fill")] = i.fillAmount.ToString("0.####", CultureInfo.InvariantCulture);
            foreach (var a in g.GetComponents<Animator>())
                foreach (var v in a.values) seen[(a, " " + v.Key)] = Convert.ToString(v.Value, CultureInfo.InvariantCulture);
        }
        return seen;
    }
}
