// Stand-in for the Unity engine: the frame loop, time, devices, scenes and logging. Engine is the
// host's side: it registers the scenes, makes prefabs and runs each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Scheduled { public MonoBehaviour target; public string method; public float due, repeat; }
        internal static readonly List<Scheduled> invokes = new List<Scheduled>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>A GameObject kept out of the scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab.isPrefab = true;
            return prefab;
        }

        /// <summary>Adds a scene to the build's list, in build order.</summary>
        public static void AddScene(string name, Action build) { SceneManager.scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Empties the world: every object, scene, invoke and setting.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToList()) go.DestroyTree();
            invokes.Clear();
            SceneManager.scenes.Clear();
            SceneManager.pending = null;
            Physics.touching.Clear();
            NetworkServer.active = false;
            NetworkServer.lastId = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Input.acceleration = Vector3.zero;
            Application.quitting = false;
        }

        /// <summary>Runs one frame of the given step in seconds.</summary>
        public static void Frame(float step)
        {
            SceneManager.Finish();
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.awoken && s.gameObject.activeInHierarchy))
            {
                script.awoken = true;
                Call(script, "Awake");
                if (script.enabled) Call(script, "OnEnable");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.awoken && !s.started && s.live))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.started && s.live)) Call(script, "Update");
            if (Time.timeScale > 0)
            {
                foreach (Animator animator in Live<Animator>()) animator.Step(Time.deltaTime);
                Physics.Step(Time.deltaTime);
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.started && s.live)) Call(script, "LateUpdate");
            foreach (Scheduled due in invokes.Where(i => i.due <= Time.time).ToList())
            {
                if (!invokes.Contains(due)) continue;
                if (due.repeat < 0 || !due.target) invokes.Remove(due);
                else due.due += due.repeat;
                if (due.target.live) Call(due.target, due.method);
            }
            foreach (NetworkBehaviour script in Object.FindObjectsOfType<NetworkBehaviour>()) script.CheckSyncVars();
            Input.tapped = false;
        }

        /// <summary>The scripts on active objects in the scene, as they stand when the pass begins.</summary>
        static MonoBehaviour[] Scripts() { return Object.FindObjectsOfType<MonoBehaviour>(); }

        internal static List<T> Live<T>() where T : Behaviour { return Object.FindObjectsOfType<T>().Where(b => b.live).ToList(); }

        internal static void Schedule(MonoBehaviour target, string method, float delay, float repeat)
        {
            invokes.Add(new Scheduled { target = target, method = method, due = Time.time + delay, repeat = repeat });
        }

        /// <summary>Calls a script's method by name, as Unity's messages do; false if it has none.</summary>
        internal static bool Call(object target, string name, params object[] args)
        {
            string key = target.GetType().FullName + "." + name + "/" + args.Length;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            if (method == null) return false;
            // As in Unity, a script's exception is logged and the frame goes on.
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
            return true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Input
    {
        internal static bool tapped;

        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; private set; }

        /// <summary>A phone has no keyboard: no axis moves and no button is held.</summary>
        public static float GetAxis(string axisName) { return 0f; }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && tapped; }

        /// <summary>A touch at a screen point, for this frame.</summary>
        public static void Tap(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            tapped = true;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Application
    {
        /// <summary>Set by Quit: the host should end the program.</summary>
        public static bool quitting { get; internal set; }
        public static void Quit() { quitting = true; }
        /// <summary>The stand-in plays a phone.</summary>
        public static bool isMobilePlatform { get { return true; } }
        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static int? pending;
        internal static Action loaded;
        static Scene active;

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }
        public static void LoadScene(string sceneName) { pending = scenes.FindIndex(s => s.Key == sceneName); }

        /// <summary>Finishes a load asked for since the last frame: all but kept objects go, and the scene is built.</summary>
        internal static void Finish()
        {
            if (pending == null) return;
            int index = pending.Value;
            pending = null;
            foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null && g.inScene && !g.keep).ToList())
                go.DestroyTree();
            active = new Scene { buildIndex = index, name = scenes[index].Key };
            scenes[index].Value();
            Action then = loaded;
            loaded = null;
            if (then != null) then();
        }
    }
}
