// A plain stand-in for the Unity engine (see README): the frame, scenes, time and input. The host
// registers a builder for each scene and calls Frame; nothing here draws, plays or simulates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Drives each frame in a fixed order: Awake and then Start for scripts that have not run them,
    /// FixedUpdate, the happenings the host queued with Tell, Update, Invoke timers and coroutines,
    /// and objects destroyed during the frame. Contact pruning follows, then the scene loads and
    /// unloads SceneManager queued, which build objects through the host's registered builders.
    /// Time moves only with frameCount, 0.02 seconds a frame.
    /// </summary>
    public static class Engine
    {
        /// <summary>The console: print output, exceptions, sounds and scene loads.</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>What each scene holds, built by the host.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<Action> told = new List<Action>();
        internal static int frameCount;

        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float wake; }
        internal class Invoke { public MonoBehaviour owner; public string method; public float next, rate; }

        public static IEnumerable<GameObject> Objects => objects.Where(g => !g.destroyed);

        public static void Log(string line) => Out.WriteLine(line);

        /// <summary>Drops every scene, object, contact, timer and key: the engine as at start-up.</summary>
        public static void Reset()
        {
            objects.Clear(); doomed.Clear(); routines.Clear(); invokes.Clear(); told.Clear();
            Physics2D.contacts.Clear();
            SceneManager.Reset();
            Input.Reset();
            Cursor.current = null;
            frameCount = 0;
        }

        public static void Frame()
        {
            var scripts = Objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var s in scripts)
                if (!s.awoken && s.gameObject.activeInHierarchy)
                {
                    s.awoken = true;
                    Call(s, "Awake");
                }
            foreach (var s in scripts)
                if (!s.started && s.isActiveAndEnabled)
                {
                    s.started = true;
                    Call(s, "Start");
                }
            void Each(string method)
            {
                foreach (var s in scripts)
                    if (s.started && s.isActiveAndEnabled) Call(s, method);
            }
            Each("FixedUpdate");
            TellNow();
            Each("Update");
            RunTimers();
            foreach (var g in doomed.ToList()) Kill(g);
            doomed.Clear();
            Physics2D.Prune();
            SceneManager.Carry();
            frameCount++;
            Input.NextFrame();
        }

        /// <summary>What the host tells (contacts, mouse messages) reaches the scripts in the next frame, after FixedUpdate, as Unity's physics step and input events do.</summary>
        public static void Tell(Action happening) => told.Add(happening);

        static void TellNow()
        {
            var now = told.ToList();
            told.Clear();
            foreach (var t in now) t();
        }

        static void RunTimers()
        {
            for (int i = 0; i < invokes.Count; i++)
            {
                var v = invokes[i];
                if (!v.owner) { invokes.RemoveAt(i--); continue; }
                if (Time.time < v.next) continue;
                if (v.rate == 0) invokes.RemoveAt(i--);
                else v.next += v.rate;
                Call(v.owner, v.method);
            }
            foreach (var r in routines.ToList())
            {
                if (!routines.Contains(r)) continue;
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (frameCount >= r.frame && Time.time >= r.wake) Step(r);
            }
        }

        internal static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) { routines.Remove(r); return; }
            }
            catch (Exception e)
            {
                routines.Remove(r);
                Report(r.owner, "coroutine", e);
                return;
            }
            r.frame = frameCount + 1;
            // Only WaitForSeconds delays here; a yielded nested coroutine or IEnumerator resumes
            // the owner next frame instead of waiting for it to finish, as Unity does.
            r.wake = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        /// <summary>Calls a script's method by name, private or public, as Unity does; an exception is written to the console.</summary>
        public static void Call(Component target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(target, method, e.InnerException); }
        }

        static void Report(Component target, string method, Exception e) =>
            Log($"exception in {target.GetType().Name}.{method} on {target.name}: {e.GetType().Name}: {e.Message}");

        /// <summary>Sends a message to every script of the object, disabled ones too.</summary>
        public static void Send(GameObject target, string message, object arg = null)
        {
            if (!target || !target.activeInHierarchy) return;
            foreach (var s in target.GetComponents<MonoBehaviour>()) Call(s, message, arg);
        }

        /// <summary>Marks the object and its children destroyed, calling their scripts' OnDestroy; the caller then ends their contacts.</summary>
        internal static void Kill(GameObject g)
        {
            foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
            g.transform.parent?.children.Remove(g.transform);
            g.destroyed = true;
            foreach (var c in g.components)
            {
                if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
                c.destroyed = true;
            }
            objects.Remove(g);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds here, unlike Unity, where deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        internal static float time => Engine.frameCount * 0.02f;
    }

}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public class Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static readonly List<Scene> loaded = new List<Scene>();
        internal static Scene active, building;
        static readonly List<Action> asked = new List<Action>();

        internal static void Reset()
        {
            loaded.Clear(); asked.Clear();
            active = building = null;
            sceneLoaded = null;
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => asked.Add(() => Load(sceneName, mode));
        public static void UnloadSceneAsync(string sceneName) => asked.Add(() => Unload(sceneName));
        public static Scene GetActiveScene() => active;

        /// <summary>The end of the frame: loads and unloads in the order they were asked.</summary>
        internal static void Carry()
        {
            var now = asked.ToList();
            asked.Clear();
            foreach (var a in now) a();
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (!Engine.Scenes.TryGetValue(name, out var build))
            {
                Engine.Log($"error: no scene named {name} is registered");
                return;
            }
            if (mode == LoadSceneMode.Single)
                foreach (var s in loaded.ToList()) Drop(s);
            var scene = new Scene { name = name };
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single) active = scene;
            building = scene;
            try { build(); }
            finally { building = null; }
            Engine.Log("scene loaded: " + name);
            foreach (var h in sceneLoaded?.GetInvocationList() ?? new Delegate[0])
                try { ((Action<Scene, LoadSceneMode>)h)(scene, mode); }
                catch (Exception e) { Engine.Log($"exception in sceneLoaded: {e.GetType().Name}: {e.Message}"); }
        }

        static void Unload(string name)
        {
            var s = loaded.FirstOrDefault(l => l.name == name);
            if (s == null) Engine.Log($"error: scene {name} is not loaded");
            else Drop(s);
        }

        static void Drop(Scene s)
        {
            foreach (var g in Engine.objects.Where(g => g.scene == s).ToList()) Engine.Kill(g);
            Physics2D.Prune();
            loaded.Remove(s);
            Engine.Log("scene unloaded: " + s.name);
        }
    }
}
