// Stand-in for the game engine's player loop: it holds the loaded objects, runs frames (Start,
// Update, Invoke, coroutines, deferred Destroy), loads scenes through the host's builders and sends
// the application messages. The host (example/) drives it; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        public const float FrameStep = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Action> endOfFrame = new List<Action>();
        static readonly List<Timed> invokes = new List<Timed>();
        static readonly List<Routine> routines = new List<Routine>();
        static List<MonoBehaviour> collecting;
        static bool buildingPrefab;
        static string pendingScene;

        /// <summary>The speaker and the screen's other outputs (sounds, opened URLs).</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>Where Debug.Log writes.</summary>
        public static TextWriter Log = Console.Error;

        public static float Time { get; private set; }
        static int FrameCount;
        public static bool QuitRequested { get; internal set; }
        public static string ActiveScene { get; private set; }

        class Timed
        {
            public MonoBehaviour Owner;
            public string Method;
            public float At;
        }

        class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public float At;
            public int Frame;
            public bool AtEndOfFrame;
        }

        /// <summary>Starts a fresh engine: no objects, time zero, saved values read from the given file.</summary>
        public static void Reset(string prefsPath)
        {
            foreach (var go in objects) go.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear();
            components.Clear();
            scenes.Clear();
            destroyQueue.Clear();
            endOfFrame.Clear();
            invokes.Clear();
            routines.Clear();
            collecting = null;
            buildingPrefab = false;
            pendingScene = null;
            ActiveScene = null;
            Time = 0;
            FrameCount = 0;
            QuitRequested = false;
            PlayerPrefs.Open(prefsPath);
            StandInState.Reset();
        }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Loads the first scene at once.</summary>
        public static void Start(string scene)
        {
            Load(scene);
        }

        internal static void RequestScene(string name)
        {
            // An unregistered name throws here, unlike Unity, which logs an error and goes on.
            if (!scenes.ContainsKey(name)) throw new ArgumentException("no scene named " + name);
            pendingScene = name;
        }

        /// <summary>Builds a prefab: the objects made meanwhile stay outside any scene, never found nor updated.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool outer = buildingPrefab;
            buildingPrefab = true;
            try
            {
                return build();
            }
            finally
            {
                buildingPrefab = outer;
            }
        }

        /// <summary>The loaded root objects, in creation order.</summary>
        public static GameObject[] Roots()
        {
            return objects.FindAll(g => !g.destroyed && g.transform.parent == null).ToArray();
        }

        public static void Frame()
        {
            FrameCount++;
            // Time moves by exactly 1/60 second per frame, whatever the clock says, unlike Unity's
            // Time.time, which follows the real frame time.
            Time += FrameStep;
            var snapshot = components.ToArray();
            foreach (var c in snapshot)
            {
                if (c is MonoBehaviour mb && Runs(mb) && mb.awoken && !mb.started)
                {
                    mb.started = true;
                    Messages.Call(mb, "Start");
                }
            }
            foreach (var c in snapshot)
            {
                if (c is MonoBehaviour mb && Runs(mb) && mb.started) Messages.Call(mb, "Update");
            }
            RunInvokes();
            RunRoutines(false);
            RunRoutines(true);
            var later = endOfFrame.ToArray();
            endOfFrame.Clear();
            foreach (var action in later) Messages.Run(() => { action(); return true; });
            FlushDestroyed();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        /// <summary>Sends the app to the background (true) or back (false).</summary>
        public static void Pause(bool paused)
        {
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    Messages.Call(mb, "OnApplicationPause", paused);
                }
            }
        }

        /// <summary>Runs an action at the end of the current frame.</summary>
        internal static void Later(Action action)
        {
            endOfFrame.Add(action);
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void Load(string scene)
        {
            foreach (var go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyTree(go);
            }
            ActiveScene = scene;
            var built = new List<MonoBehaviour>();
            collecting = built;
            try
            {
                scenes[scene]();
            }
            finally
            {
                collecting = null;
            }
            foreach (var mb in built)
            {
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                Awake(mb);
                Messages.Call(mb, "OnApplicationPause", false);
            }
        }

        internal static void Register(GameObject go)
        {
            go.isPrefab = buildingPrefab;
            if (!buildingPrefab) objects.Add(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (go.isPrefab) return c;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                if (collecting != null) collecting.Add(mb);
                else if (go.activeInHierarchy) Awake(mb);
            }
            return c;
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Messages.Call(mb, "Awake");
        }

        internal static void Activated(GameObject go)
        {
            if (go.isPrefab || collecting != null || !go.activeInHierarchy) return;
            foreach (var g in Tree(go))
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed) Awake(mb);
                }
            }
        }

        internal static void Keep(GameObject root)
        {
            root.kept = true;
        }

        internal static void Destroy(Object obj)
        {
            if (obj) destroyQueue.Add(obj);
        }

        static void FlushDestroyed()
        {
            var queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (var obj in queue)
            {
                if (obj is GameObject go) DestroyTree(go);
                else if (obj is Component c && !(c is Transform))
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    components.Remove(c);
                }
            }
        }

        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (var g in Tree(go))
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (var c in g.components)
                {
                    c.destroyed = true;
                    components.Remove(c);
                }
            }
        }

        static List<GameObject> Tree(GameObject go)
        {
            var all = new List<GameObject> { go };
            for (int i = 0; i < all.Count; i++)
            {
                foreach (var child in all[i].transform.children) all.Add(child.gameObject);
            }
            return all;
        }

        internal static Object FindObjectOfType(Type type)
        {
            return components.Find(c => !c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
        }

        internal static GameObject Find(string name)
        {
            // This matches the whole name only, unlike Unity's GameObject.Find, which treats a
            // name containing '/' as a path.
            return objects.Find(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject;
            // Only GameObjects can be cloned here, unlike Unity, which also instantiates a
            // component (cloning its GameObject) and other assets.
            if (source == null) throw new NotSupportedException("only GameObjects are instantiated");
            var map = new Dictionary<Object, Object>();
            var outer = collecting;
            var created = new List<MonoBehaviour>();
            collecting = created;
            GameObject clone;
            try
            {
                clone = CloneNode(source, null, map);
            }
            finally
            {
                collecting = outer;
            }
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            foreach (var mb in created)
            {
                if (outer != null) outer.Add(mb);
                else if (mb.gameObject.activeInHierarchy) Awake(mb);
            }
            return (T)(Object)clone;
        }

        static GameObject CloneNode(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name);
            to.active = from.active;
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localScale = from.transform.localScale;
            to.transform.rotation = from.transform.rotation;
            if (parent != null) to.transform.SetParent(parent);
            for (int i = 1; i < from.components.Count; i++)
            {
                map[from.components[i]] = AddComponent(to, from.components[i].GetType());
            }
            foreach (var child in from.transform.children.ToArray()) CloneNode(child.gameObject, to.transform, map);
            return to;
        }

        /// <summary>Copies the component's own fields, pointing references into the cloned tree at the clones.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied, private and unserialized ones too, unlike
                    // Unity, which copies only serialized fields.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var clone)) return clone;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new Timed { Owner = owner, Method = method, At = Time + delay });
        }

        static void RunInvokes()
        {
            while (true)
            {
                var due = invokes.Find(i => i.At <= Time + 1e-4f);
                if (due == null) return;
                invokes.Remove(due);
                if (!due.Owner.destroyed) Messages.Call(due.Owner, due.Method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { Owner = owner, Body = body });
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            routines.Remove(r);
            // A routine stops only when its owner is destroyed; Unity also stops a script's
            // coroutines when its GameObject is deactivated.
            if (r.Owner.destroyed || !Messages.Run(r.Body.MoveNext)) return;
            r.AtEndOfFrame = r.Body.Current is WaitForEndOfFrame;
            r.At = r.Body.Current is WaitForSeconds w ? Time + w.seconds : 0;
            // Any other yielded value, including the Coroutine from a nested StartCoroutine,
            // resumes on the next frame; Unity instead waits for a yielded coroutine to finish.
            r.Frame = FrameCount + 1;
            routines.Add(r);
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (var r in routines.ToArray())
            {
                if (r.AtEndOfFrame != endOfFrame) continue;
                if (endOfFrame || (r.At > 0 ? r.At <= Time + 1e-4f : r.Frame <= FrameCount)) Step(r);
            }
        }
    }

    /// <summary>Finds and calls script methods by name, from the most derived class upwards.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (cache.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            cache[key] = found;
            return found;
        }

        internal static void Call(MonoBehaviour target, string name, params object[] args)
        {
            var method = Find(target.GetType(), name, args.Length);
            if (method == null) return;
            Run(() =>
            {
                if (method.Invoke(target, args) is IEnumerator routine) target.StartCoroutine(routine);
                return true;
            });
        }

        /// <summary>As the engine does, a script's exception is logged and the frame goes on.</summary>
        internal static bool Run(Func<bool> step)
        {
            try
            {
                return step();
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException t ? t.InnerException : e);
                return false;
            }
        }
    }
}
