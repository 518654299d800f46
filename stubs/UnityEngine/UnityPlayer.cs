// Stand-in for the Unity player: the host-side controls Unity has no API for (boot, scene builders,
// assets, one frame, keys, where printed output goes) and the frame loop that drives the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityPlayer
    {
        public const float FrameTime = 0.02f;

        /// <summary>Where logs, sounds, ads and scene changes are printed.</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>Set once Application.Quit has taken effect.</summary>
        public static bool HasQuit { get; private set; }
        /// <summary>Cuts this machine off the network, as unplugging it would; a boot leaves it as it is.</summary>
        public static bool Offline;
        /// <summary>The project's layer names, indexed by layer.</summary>
        public static string[] Layers = { "Default" };

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double now;
        internal static int frameCount;
        internal static string activeScene = "", pendingScene;
        internal static bool quitting;
        static bool building;
        internal static int hold;

        /// <summary>Starts the player afresh, as a new process: the old objects gone without a word,
        /// time 0, PlayerPrefs read from their file, the scripts' static fields cleared.</summary>
        public static void Boot()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); resources.Clear();
            keysDown.Clear(); keysUp.Clear(); scenes.Clear();
            now = 0; frameCount = 0; Time.timeScale = 1f; Time.deltaTime = 0f;
            activeScene = ""; pendingScene = null; quitting = false; HasQuit = false;
            Physics2D.Reset();
            PlayerPrefs.Load();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine")))
            {
                Type[] types = a.GetTypes();
                if (!types.Any(t => t.IsSubclassOf(typeof(MonoBehaviour)))) continue;
                foreach (Type t in types.Where(t => !t.ContainsGenericParameters))
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
            }
        }

        public static void Scene(string name, Action build) { scenes[name] = build; }
        public static void Resource(string name, Object asset) { resources[name] = asset; }

        /// <summary>Makes a built object an asset: kept out of the scene, given no lifecycle, only cloned.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (GameObject go in Hierarchy(root)) { go.asset = true; objects.Remove(go); }
            return root;
        }

        /// <summary>A blank placeholder asset, such as a Sprite or an AudioClip.</summary>
        public static T Asset<T>(string name) where T : Object
        {
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = name;
            return asset;
        }

        public static AnimationClip Clip(string name, float length, bool loop, params AnimationEvent[] events)
        {
            var clip = Asset<AnimationClip>(name);
            clip.clipLength = length; clip.loop = loop; clip.events = events;
            return clip;
        }

        public static RuntimeAnimatorController Controller(params AnimationClip[] clips)
        {
            var controller = Asset<RuntimeAnimatorController>("controller");
            controller.clips = clips;
            return controller;
        }

        public static void KeyDown(KeyCode key) { keysDown.Add(key); }
        public static void KeyUp(KeyCode key) { keysUp.Add(key); }
        public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.values; } }

        /// <summary>Loads a scene at once, as the player does at its start.</summary>
        public static void Load(string name) { pendingScene = name; SwitchScene(); }

        public static void Frame()
        {
            float dt = FrameTime * Time.timeScale;
            Time.deltaTime = dt;
            now += dt;
            frameCount++;
            StartPending();
            if (dt > 0)
            {
                foreach (Behaviour b in LiveBehaviours()) if (b.live) Call(b, "FixedUpdate");
                Physics2D.Step(dt);
            }
            // Start and Update go to scripts alone, as in Unity.
            foreach (MonoBehaviour b in LiveBehaviours().OfType<MonoBehaviour>())
            {
                if (!b.live) continue;
                if (!b.started) { b.started = true; Call(b, "Start"); }
                Call(b, "Update");
            }
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.frame < frameCount && now + 1e-6 >= c.resumeAt) c.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (var inv in invokes.ToList())
                if (now + 1e-6 >= inv.at && invokes.Remove(inv)) Call(inv.owner, inv.method);
            foreach (Animator a in LiveBehaviours().OfType<Animator>().ToList()) a.Advance(dt);
            foreach (var d in destroyQueue.ToList())
                if (now + 1e-6 >= d.at && destroyQueue.Remove(d))
                {
                    if (d.obj is GameObject go) Kill(go);
                    else if (d.obj is Component c && !c.destroyed) { c.destroyed = true; c.gameObject.components.Remove(c); }
                }
            keysDown.Clear(); keysUp.Clear();
            if (pendingScene != null) SwitchScene();
            if (quitting) { PlayerPrefs.Save(); HasQuit = true; }
        }

        static void SwitchScene()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Print("error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.persistent).ToList()) Kill(go);
            activeScene = name;
            Print("scene: " + name);
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) Refresh(go);
            StartPending();
        }

        // Start runs once, before the first Update, and before any input reaches a new scene.
        static void StartPending()
        {
            bool started;
            do
            {
                started = false;
                foreach (Behaviour b in LiveBehaviours().Where(b => !b.started && b.live))
                {
                    b.started = started = true;
                    Call(b, "Start");
                }
            } while (started);
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
                foreach (GameObject go in Hierarchy(child.gameObject)) yield return go;
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy).ToList(); }

        internal static List<Behaviour> LiveBehaviours()
        {
            return Live().SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.live).ToList();
        }

        /// <summary>Brings the lifecycle of an object and its children in line with their state:
        /// Awake and OnEnable when they come alive, OnDisable (and their coroutines stopped) when
        /// they go.</summary>
        internal static void Refresh(GameObject root)
        {
            if (hold > 0) return;
            foreach (GameObject go in Hierarchy(root))
            {
                bool alive = go.activeInHierarchy && !go.asset && !building;
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                {
                    if (b.destroyed) continue;
                    if (alive && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
                    if (alive && b.enabled && !b.live && b.awoken) { b.live = true; Call(b, "OnEnable"); }
                    else if ((!alive || !b.enabled) && b.live) { b.live = false; Call(b, "OnDisable"); }
                    if (!go.activeInHierarchy) Stop(b);
                }
            }
        }

        static void Stop(Behaviour b)
        {
            foreach (Coroutine c in coroutines) if (c.owner == (object)b) c.done = true;
            invokes.RemoveAll(i => i.owner == (object)b);
        }

        static void Kill(GameObject root)
        {
            if (root.destroyed) return;
            root.active = false;
            Refresh(root);
            foreach (GameObject go in Hierarchy(root).ToList())
            {
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
            }
            root.transform.parent?.children.Remove(root.transform);
        }

        /// <summary>Finds a message method the way Unity does: by name, private ones included,
        /// the most derived class first.</summary>
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message method if the component has one; an exception is printed and
        /// the frame goes on. A method that returns IEnumerator starts as a coroutine.</summary>
        internal static bool Call(Component target, string name, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null) return false;
            try
            {
                object[] values = m.GetParameters().Length == 0 ? null : args;
                if (m.Invoke(target, values) is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (Exception e) { Report(e); }
            return true;
        }

        internal static void SendMessage(GameObject go, string name, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.live).ToList()) Call(b, name, arg);
        }

        internal static void Report(Exception e)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Print("error: " + e.GetType().Name + ": " + e.Message + (at == null ? "" : " " + at));
        }

        internal static void Print(string line) { Out.WriteLine(line); }
    }
}
