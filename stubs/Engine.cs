// Plain stand-in for the Unity engine's API, not the engine: the frame loop that runs the game's
// scripts the way the engine would where their code counts on it, and the static services they call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: it registers scenes and assets, and runs frames with the keys
    /// that are held in them.
    /// </summary>
    public static class Engine
    {
        public const float frameStep = 1f / 60f;
        public static bool quit;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static string sceneName = "";
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double time)> doomed = new List<(Object, double)>();
        internal static double time;
        internal static double loadTime;
        internal static (AsyncOperation operation, string name) loading;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static bool inFrame;
        static int frame;

        /// <summary>As at the program's start: no scene, no time passed, prefs read from prefsFile.</summary>
        public static void Reset(string prefsFile)
        {
            Load("");
            scenes.Clear();
            Resources.assets.Clear();
            time = 0;
            frame = 0;
            quit = false;
            loading = default;
            Time.timeScale = 1f;
            // Twice, so that no key counts as held in this frame or the last.
            Input.Next(new KeyCode[0]);
            Input.Next(new KeyCode[0]);
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            AudioListener.volume = 1f;
            PlayerPrefs.Open(prefsFile);
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Takes the object out of the scene: it never starts, updates or collides.</summary>
        public static GameObject Prefab(GameObject asset)
        {
            scene.Remove(asset);
            foreach (var child in asset.transform.children)
            {
                Prefab(child.gameObject);
            }
            return asset;
        }

        public static void RegisterResource(string path, GameObject asset) => Resources.assets[path] = Prefab(asset);

        /// <summary>
        /// One frame: Start for scripts new to the scene, overlaps, Update, due coroutines, then this
        /// frame's Destroys and scene loads.
        /// </summary>
        public static void Frame(IEnumerable<KeyCode> held)
        {
            Input.Next(held);
            frame++;
            // Every frame lasts exactly 1/60 second times timeScale here, unlike Unity, where
            // deltaTime follows the real length of the frame. At timeScale 0, time stands still.
            Time.deltaTime = frameStep * Time.timeScale;
            time += Time.deltaTime;
            inFrame = true;

            foreach (var script in Scripts().Where(s => !s.started).ToList())
            {
                if (Running(script))
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }

            var colliders = Object.FindObjectsOfType<Collider>();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    // Any two overlapping colliders get OnTriggerEnter here, once when they begin
                    // to touch. Unity sends it only when one of the pair is a trigger and one has
                    // a Rigidbody.
                    if (Overlap(a, b) && touching.Add((a, b)) && !contacts.Contains((a, b)))
                    {
                        foreach (var script in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(script, "OnTriggerEnter", b);
                        foreach (var script in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(script, "OnTriggerEnter", a);
                    }
                }
            }
            contacts = touching;

            foreach (var script in Scripts().Where(s => s.started).ToList())
            {
                if (Running(script))
                {
                    Send(script, "Update");
                }
            }

            foreach (var coroutine in coroutines.ToList())
            {
                // Here only a destroyed owner ends its coroutines. Unity also stops them when the
                // owner's GameObject is deactivated.
                if (coroutine.owner.destroyed)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.frame < frame && time + 1e-6 >= coroutine.due)
                {
                    Step(coroutine);
                }
            }

            foreach (var doom in doomed.Where(d => d.time <= time + 1e-6).ToList())
            {
                doomed.Remove(doom);
                Kill(doom.obj);
            }

            inFrame = false;
            if (loading.operation != null)
            {
                if (loading.operation.progress < 0.9f)
                {
                    // A load takes a fixed number of frames here, not real loading time as in
                    // Unity. Starting from 0, progress reads 0.3, 0.6 and 0.9, and the fourth
                    // frame finishes the load and builds the scene.
                    loading.operation.progress = Math.Min(0.9f, loading.operation.progress + 0.3f);
                }
                else
                {
                    loading.operation.isDone = true;
                    pendingScene = loading.name;
                    loading = default;
                }
            }
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        /// <summary>Destroys every object of the active scene and builds the named one.</summary>
        internal static void Load(string name)
        {
            if (inFrame)
            {
                pendingScene = name;
                return;
            }
            pendingScene = null;
            foreach (var go in scene.ToList())
            {
                Kill(go);
            }
            coroutines.Clear();
            doomed.Clear();
            contacts.Clear();
            sceneName = name;
            loadTime = time;
            if (name != "")
            {
                scenes[name]();
            }
        }

        internal static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.frame = frame;
            coroutine.due = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        internal static IEnumerable<GameObject> Live() => scene.Where(go => !go.destroyed && go.activeInHierarchy);

        static IEnumerable<MonoBehaviour> Scripts() => scene.SelectMany(go => go.components.OfType<MonoBehaviour>());

        static bool Running(MonoBehaviour script) => !script.destroyed && script.gameObject.activeInHierarchy;

        static bool Overlap(Collider a, Collider b)
        {
            // These boxes stay aligned with the world axes whatever the object's rotation, unlike
            // a Unity BoxCollider, which turns with its transform.
            Vector3 d = a.transform.position - b.transform.position, s = a.size + b.size;
            return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
        }

        /// <summary>Calls the script's message method, private or public, where it has one.</summary>
        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                messages[key] = method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>A GameObject goes with its components and children.</summary>
        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            else if (obj is GameObject go)
            {
                scene.Remove(go);
                go.transform.parent = null;
                foreach (var part in go.components)
                {
                    part.destroyed = true;
                }
                foreach (var child in go.transform.children.ToList())
                {
                    Kill(child.gameObject);
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time => (float)Engine.time;
        public static float timeSinceLevelLoad => (float)(Engine.time - Engine.loadTime);
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these keys exist here, far fewer than in Unity's KeyCode, so any other key name
        /// fails to parse.
        /// </summary>
        None, A, D, S, W, Space, Escape, UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        internal static void Next(IEnumerable<KeyCode> keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);

        /// <summary>
        /// Keys give -1, 0 or 1 at once, without the smoothing of Unity's axes. An unknown axis
        /// name gives 0 here, where Unity throws.
        /// </summary>
        public static float GetAxis(string axisName) =>
            axisName == "Horizontal" ? Axis(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow)
            : axisName == "Vertical" ? Axis(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow) : 0f;

        static float Axis(KeyCode plus, KeyCode plusArrow, KeyCode minus, KeyCode minusArrow) =>
            (held.Contains(plus) || held.Contains(plusArrow) ? 1f : 0f) - (held.Contains(minus) || held.Contains(minusArrow) ? 1f : 0f);
    }

    public enum CursorLockMode
    {
        None, Locked, Confined
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    /// <summary>Kept in a plain file of key=value lines, so that the values outlast a restart.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, float> values = new Dictionary<string, float>();

        internal static void Open(string path)
        {
            file = path;
            values = File.Exists(path)
                ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
                : new Dictionary<string, float>();
        }

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static float GetFloat(string key) => values.TryGetValue(key, out var value) ? value : 0f;

        public static void SetFloat(string key, float value) => values[key] = value;

        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
    }
}
