// Stand-in for the Unity player loop (frames, scenes, resources, the log) and Time, Debug, Application, Screen, SystemInfo, SceneManager, Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds per frame (Time.deltaTime).</summary>
        public static float FrameStep = 1f / 30f;
        /// <summary>Frames run since the start or the last Reset.</summary>
        public static int FrameCount { get; private set; }
        /// <summary>-1 none; N: in the next OnGUI pass the N-th GUI.Button call returns true, then it resets to -1.</summary>
        public static int GuiClick = -1;
        /// <summary>Every line written through Write (Debug.Log, print, other stand-ins).</summary>
        public static event Action<string> Log;

        internal static double time;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static int building, assetBuilding, guiCalls;
        static List<MonoBehaviour> pending = new List<MonoBehaviour>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Queue<Action> posted = new Queue<Action>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> resources = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
        static string nextScene;

        /// <summary>The live scene roots (DontDestroyOnLoad ones included, assets not), in creation order.</summary>
        public static IEnumerable<GameObject> Roots { get { return objects.Where(g => g.transform.parent == null && !g.asset); } }

        /// <summary>Writes one line to the Log listeners.</summary>
        public static void Write(string line) { Log?.Invoke(line); }

        /// <summary>Thread-safe: queues an action that runs on the frame loop at the start of the next Step.</summary>
        public static void Post(Action a) { lock (posted) posted.Enqueue(a); }

        /// <summary>Registers a scene: build() makes its objects; Awake/OnEnable run after it returns, in creation order.</summary>
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Registers what Resources.Load(path) returns: built once, as an asset (not in the scene, never awake).</summary>
        public static void RegisterResource(string path, Func<GameObject> build) { resources[path] = build; }

        /// <summary>Loads a scene at once: every object not marked DontDestroyOnLoad is destroyed, then the scene is built.</summary>
        public static void LoadSceneNow(string name)
        {
            nextScene = null;
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Write("Error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject r in Roots.ToList()) if (!r.ddol) Object.DestroyNow(r);
            Build(build);
        }

        /// <summary>Runs one frame: posted actions, Start/Update, Invokes, coroutines, LateUpdate, OnGUI, end-of-frame Destroy, a pending scene load.</summary>
        public static void Step()
        {
            FrameCount++;
            time += FrameStep;
            List<Action> now;
            lock (posted) { now = posted.ToList(); posted.Clear(); }
            foreach (Action a in now) Safe(a);
            foreach (MonoBehaviour b in behaviours.ToList())
                if (b.Runs && !b.started) { b.started = true; b.Send("Start"); }
            foreach (MonoBehaviour b in behaviours.ToList()) if (b.Runs && b.started) b.Send("Update");
            foreach (var i in invokes.Where(i => i.at <= time + 1e-6).ToList())
            {
                invokes.Remove(i);
                if (i.owner != null) i.owner.Call(i.method, 0, null, "Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) c.Stop();
                else if (c.Ready) c.Resume();
            }
            foreach (MonoBehaviour b in behaviours.ToList()) if (b.Runs && b.started) b.Send("LateUpdate");
            guiCalls = 0;
            foreach (MonoBehaviour b in behaviours.ToList()) if (b.Runs && b.started) b.Send("OnGUI");
            GuiClick = -1;
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                Object.DestroyNow(o);
            }
            if (nextScene != null) LoadSceneNow(nextScene);
            Input.EndFrame();
        }

        /// <summary>Destroys every object (DontDestroyOnLoad ones too) and clears posted actions, pending loads, input, time and the resource cache.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Object.DestroyNow(g);
            lock (posted) posted.Clear();
            doomed.Clear();
            pending.Clear();
            coroutines.Clear();
            invokes.Clear();
            loaded.Clear();
            nextScene = null;
            GuiClick = -1;
            FrameCount = 0;
            time = 0;
            building = assetBuilding = 0;
            Input.Clear();
            Microphone.End(null);
            Application.SetInternetReachable(true);
        }

        internal static void LoadSceneLater(string name) { nextScene = name; }

        internal static void DestroyLater(Object o) { if (!doomed.Contains(o)) doomed.Add(o); }

        // Makes objects with awakening held back; after the outermost build every held behaviour still
        // active gets Awake then OnEnable, in creation order.
        internal static void Build(Action make)
        {
            building++;
            try { make(); }
            finally { building--; }
            if (building > 0) return;
            List<MonoBehaviour> list = pending;
            pending = new List<MonoBehaviour>();
            foreach (MonoBehaviour b in list) if (!b.destroyed && b.gameObject.activeInHierarchy) b.Activate();
        }

        // A behaviour just added: awake now, or once the build is over.
        internal static void Added(MonoBehaviour b)
        {
            if (b.gameObject.asset) return;
            if (building > 0) pending.Add(b);
            else if (b.gameObject.activeInHierarchy) b.Activate();
        }

        // After a change of activeSelf or parent: Awake/OnEnable or OnDisable down the tree, coroutines stop.
        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (building > 0 || go.asset || go.activeInHierarchy == was) return;
            if (was) Deactivate(go); else Activate(go);
        }

        static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) (c as MonoBehaviour)?.Activate();
            foreach (Transform t in go.transform) Activate(t.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null) continue;
                b.Deactivate();
                foreach (Coroutine co in coroutines.Where(co => co.owner == b).ToList()) co.Stop();
            }
            foreach (Transform t in go.transform) Deactivate(t.gameObject);
        }

        internal static Object Load(string path)
        {
            GameObject go;
            if (loaded.TryGetValue(path, out go) && go != null) return go;
            Func<GameObject> build;
            if (!resources.TryGetValue(path, out build)) return null;
            assetBuilding++;
            try { go = build(); }
            finally { assetBuilding--; }
            loaded[path] = go;
            return go;
        }

        internal static void Safe(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameStep; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Log("Error: " + message); }

        public static void LogException(Exception e)
        {
            if (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Engine.Write(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string dataPath;
        static bool reachable = true;

        /// <summary>UNITY_PERSISTENT_DATA_PATH if set, else the temp folder's unity-player; made on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "unity-player");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                string p = Path.Combine(persistentDataPath, "Cache");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>The version of the program that runs the scripts.</summary>
        public static string version
        {
            get
            {
                Version v = (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(Application).Assembly).GetName().Version;
                return v.Major + "." + v.Minor + "." + v.Build;
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return reachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        /// <summary>For tests and the driver: where persistentDataPath (and PlayerPrefs' file) live from now on.</summary>
        public static void SetPersistentDataPath(string path) { dataPath = path; }

        /// <summary>For tests and the driver: whether the phone has a network.</summary>
        public static void SetInternetReachable(bool value) { reachable = value; }
    }

    public static class SystemInfo
    {
        /// <summary>The phone's model: UNITY_DEVICE_MODEL, else the machine's name.</summary>
        public static string deviceModel { get { return Environment.GetEnvironmentVariable("UNITY_DEVICE_MODEL") ?? Environment.MachineName; } }

        /// <summary>Stable for this machine: a hash of its name.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    public static class Screen
    {
        public static int width { get { return 750; } }
        public static int height { get { return 1334; } }
        public static float dpi { get { return 326f; } }
    }

    public static class Resources
    {
        /// <summary>What Engine.RegisterResource registered under path (built once), or null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            Object o = Engine.Load(path);
            if (o is T) return (T)o;
            GameObject go = o as GameObject;
            return go != null && typeof(Component).IsAssignableFrom(typeof(T)) ? go.GetComponent<T>() : null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadSceneLater(sceneName); }
    }
}
