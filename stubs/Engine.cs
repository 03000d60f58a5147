// Stand-in for the Unity engine's player loop and services, not the engine itself: a fixed 1/30 s
// frame with Start, Update, coroutines, trigger boxes and scene loading; logging, time, keys,
// screen, resources, JSON and local file reads. Engine, SceneManager.Register, Input.Press and
// Input.Release are the hooks a host drives it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Active objects of the loaded scene, prefabs left out.
        /// </summary>
        public static List<GameObject> Active()
        {
            return GameObject.all.Where(gameObject => gameObject.InScene && gameObject.activeInHierarchy).ToList();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
                Frame();
        }

        public static void Frame()
        {
            Time.frameCount++;
            var behaviours = Active().SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                if (Send(behaviour, "Start") is IEnumerator routine)
                    StartCoroutine(behaviour, routine);
            }
            EventSystem.Deliver();
            foreach (var behaviour in behaviours.Where(behaviour => !behaviour.gameObject.destroyed))
                Send(behaviour, "Update");
            foreach (var coroutine in coroutines.ToList())
                coroutine.Resume();
            coroutines.RemoveAll(coroutine => coroutine.done);
            Collide();
            SceneManager.LoadPending();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Calls a message method, private ones too, and logs what it throws as Unity does.
        /// </summary>
        internal static object Send(Component target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                return method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        /// <summary>
        /// Sends OnTriggerEnter2D to both objects when two collider boxes start to overlap.
        /// </summary>
        static void Collide()
        {
            var colliders = Active().SelectMany(gameObject => gameObject.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (!Overlap(pair.Item1, pair.Item2))
                        continue;
                    now.Add(pair);
                    if (touching.Contains(pair))
                        continue;
                    Enter(pair.Item1, pair.Item2);
                    Enter(pair.Item2, pair.Item1);
                }
            }
            touching = now;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Rect boxA = ((RectTransform)a.transform).rect, boxB = ((RectTransform)b.transform).rect;
            Vector3 distance = a.transform.position - b.transform.position;
            return Math.Abs(distance.x) * 2 < boxA.width + boxB.width && Math.Abs(distance.y) * 2 < boxA.height + boxB.height;
        }

        static void Enter(Collider2D target, Collider2D other)
        {
            foreach (var behaviour in target.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (!target.gameObject.destroyed)
                    Send(behaviour, "OnTriggerEnter2D", other);
        }
    }

    /// <summary>
    /// Resumes after null or WaitForEndOfFrame on the next frame, after WaitForSeconds when its time
    /// has come, after WWW when it is done; stops with its owner.
    /// </summary>
    public class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        int frame;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            Step();
        }

        internal void Resume()
        {
            done |= owner.gameObject.destroyed;
            if (done || frame >= Time.frameCount || Time.time < resumeAt || routine.Current is WWW www && !www.isDone)
                return;
            Step();
        }

        void Step()
        {
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                done = true;
            }
            frame = Time.frameCount;
            resumeAt = !done && routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float deltaTime => 1f / 30;
        public static float time => frameCount / 30f;
    }

    public enum LogType
    {
        Error = 0,
        Log = 3,
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message ?? "Null");
            Application.Report(message, LogType.Log);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message ?? "Null");
            Application.Report(message, LogType.Error);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        internal static void Report(object message, LogType type)
        {
            logMessageReceived?.Invoke((message ?? "Null").ToString(), "", type);
        }
    }

    public enum KeyCode
    {
        A,
        D,
        S,
        W,
    }

    /// <summary>
    /// GetKeyDown is true on the first frame of a press, GetKey while it is held.
    /// </summary>
    public static class Input
    {
        static readonly Dictionary<KeyCode, int> pressed = new Dictionary<KeyCode, int>();

        public static bool GetKey(KeyCode key)
        {
            return pressed.ContainsKey(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.TryGetValue(key, out var frame) && frame == Time.frameCount;
        }

        public static void Press(KeyCode key)
        {
            pressed[key] = Time.frameCount + 1;
        }

        public static void Release(KeyCode key)
        {
            pressed.Remove(key);
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    /// <summary>
    /// Sprites are the PNG files under Resources/ in the build output.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
                return null;
            return new T { name = path };
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    /// <summary>
    /// Reads a local file; error is set when it cannot be read.
    /// </summary>
    public class WWW : IDisposable
    {
        public string text;
        public string error;
        public bool isDone;

        public WWW(string url)
        {
            try
            {
                text = File.ReadAllText(url);
            }
            catch (IOException e)
            {
                error = e.Message;
            }
            isDone = true;
        }

        /// <summary>The file is read whole at once, so there is nothing left to release.</summary>
        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes are builders that the host registers by name; a load runs at the end of the frame,
    /// after every object of the old scene is destroyed.
    /// </summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        public static event Action<string> sceneLoaded;

        public static void Register(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            if (scenes.ContainsKey(name))
                pending = name;
            else
                Debug.LogError("Scene '" + name + "' is not registered");
        }

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            var name = pending;
            pending = null;
            foreach (var gameObject in GameObject.all.Where(gameObject => gameObject.transform.parent == null).ToList())
                gameObject.Remove();
            scenes[name]();
            sceneLoaded?.Invoke(name);
        }
    }
}
