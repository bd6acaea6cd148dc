// Stand-in for the Unity engine: the player's frame loop, scenes, prefabs and messages, stepped by
// stubs/Host and the tests; and Time, Input, Debug, Application, PlayerPrefs, Resources and
// SceneManager, which read and feed it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double time;
        internal static float deltaTime;
        static int frameCount;
        internal static string pendingScene;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;

        /// <summary>Drops every object, scene, prefab and setting, as a new start of the player.</summary>
        public static void Reset(int seed)
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            destroyQueue.Clear();
            prefabs.Clear();
            scenes.Clear();
            axes.Clear();
            time = 0;
            frameCount = 0;
            pendingScene = null;
            quit = false;
            PlayerPrefs.values = null;
            Random.generator = new System.Random(seed);
        }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Makes the object a template for Resources.Load: nothing under it runs.</summary>
        public static void AddPrefab(string path, GameObject root)
        {
            root.isPrefab = true;
            prefabs[path] = root;
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent_ == null && !go.isPrefab && !go.dontDestroyOnLoad
                    && (go.hideFlags & HideFlags.DontSave) == 0)
                    DestroyNow(go);
            scenes[name]();
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>The scene's objects, inactive and hidden ones too.</summary>
        public static GameObject[] Objects()
        {
            return objects.Where(go => !go.Root().isPrefab).ToArray();
        }

        public static GameObject Find(string path)
        {
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            GameObject root = Objects().FirstOrDefault(go => go.transform.parent_ == null && go.name == first);
            if (root == null || slash < 0) return root;
            Transform t = root.transform.Find(path.Substring(slash + 1));
            return t == null ? null : t.gameObject;
        }

        public static string Path(GameObject go)
        {
            Transform p = go.transform.parent_;
            return p == null ? go.name : Path(p.gameObject_) + "/" + go.name;
        }

        /// <summary>The Android activity's UnitySendMessage: finds the object by name, hidden ones too.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject go = Objects().FirstOrDefault(o => o.name == objectName);
            if (go != null) go.SendMessage(methodName, message);
        }

        /// <summary>One frame: input, Start, physics, Update, invokes and coroutines, LateUpdate, destroys, a scene load.</summary>
        public static void Frame(float dt, Action input = null)
        {
            deltaTime = dt;
            time += dt;
            frameCount++;
            if (input != null) input();
            foreach (MonoBehaviour mb in Running())
                if (!mb.started && IsRunning(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            Physics.Step();
            foreach (MonoBehaviour mb in Running())
                if (mb.started && IsRunning(mb)) Call(mb, "Update");
            foreach (MonoBehaviour mb in objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray())
            {
                foreach (MonoBehaviour.Invocation inv in mb.invokes.ToArray())
                {
                    if (inv.due > time + 1e-6 || !mb.invokes.Contains(inv) || mb.destroyed) continue;
                    if (inv.repeat >= 0) inv.due += inv.repeat;
                    else mb.invokes.Remove(inv);
                    Call(mb, inv.method);
                }
                foreach (MonoBehaviour.Routine r in mb.routines.ToArray())
                    if (mb.routines.Contains(r) && frameCount >= r.frame && time + 1e-6 >= r.due && mb.gameObject_.activeInHierarchy)
                        Resume(mb, r);
            }
            foreach (MonoBehaviour mb in Running())
                if (mb.started && IsRunning(mb)) Call(mb, "LateUpdate");
            foreach (GameObject go in destroyQueue.ToArray())
                if (!go.destroyed) DestroyNow(go);
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            axes.Clear();
        }

        static MonoBehaviour[] Running()
        {
            return objects.ToArray().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
        }

        static bool IsRunning(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled_ && mb.gameObject_.activeInHierarchy;
        }

        internal static void Resume(MonoBehaviour mb, MonoBehaviour.Routine r)
        {
            if (!r.body.MoveNext())
            {
                mb.routines.Remove(r);
                return;
            }
            r.frame = frameCount + 1;
            // Any yielded value other than WaitForSeconds, a nested coroutine or WaitForEndOfFrame
            // included, just resumes on the next frame, unlike Unity, which waits for a yielded
            // coroutine to finish first.
            r.due = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        /// <summary>Calls a message by name, private ones too; a missing one is skipped.</summary>
        internal static object Call(MonoBehaviour mb, string method, params object[] args)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, method, args.Length), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[(type, method, args.Length)] = m;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                // As in the engine, a script's exception is logged and the frame goes on.
                Console.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awake)
            {
                mb.awake = true;
                Call(mb, "Awake");
            }
            if (mb.enabled_ && mb.gameObject_.activeInHierarchy) Call(mb, "OnEnable");
        }

        /// <summary>Awake and OnEnable, or OnDisable, through the part of the tree that changed.</summary>
        internal static void Activate(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                if (on) Wake(mb);
                else
                {
                    // Coroutines stop when their object goes inactive.
                    mb.routines.Clear();
                    if (mb.awake && mb.enabled_) Call(mb, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject_.activeSelf_) Activate(child.gameObject_, on);
        }

        /// <summary>
        /// Only OnDisable is sent, through Activate; OnDestroy is never called, unlike Unity, which
        /// calls it on each awakened script of a destroyed object.
        /// </summary>
        static void DestroyNow(GameObject go)
        {
            if (go.activeInHierarchy) Activate(go, false);
            if (go.transform.parent_ != null) go.transform.parent_.children.Remove(go.transform);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb)
                {
                    mb.invokes.Clear();
                    mb.routines.Clear();
                }
            }
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject_);
        }

        /// <summary>A deep copy of the tree; references inside the tree point at the copies.</summary>
        internal static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition_ = original.transform.position;
            copy.transform.localRotation_ = original.transform.rotation;
            copy.transform.localScale_ = original.transform.lossyScale;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                // Every instance field is copied, private and non-serialized ones too, and
                // references to anything but an Object or Object array are shared with the
                // original, unlike Unity, whose clone carries only serialized fields, with
                // serialized lists and classes copied by value.
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled_ = b.enabled_;
            }
            if (copy.activeInHierarchy) Activate(copy, true);
            return copy;
        }

        static GameObject CopyTree(GameObject o, Dictionary<Object, Object> map)
        {
            GameObject c = new GameObject(o.name) { activeSelf_ = o.activeSelf_, tag = o.tag, hideFlags = o.hideFlags };
            map[o] = c;
            map[o.transform] = c.transform;
            c.transform.localPosition_ = o.transform.localPosition_;
            c.transform.localRotation_ = o.transform.localRotation_;
            c.transform.localScale_ = o.transform.localScale_;
            foreach (Component oc in o.components.Skip(1))
            {
                Component cc = (Component)Activator.CreateInstance(oc.GetType());
                cc.gameObject_ = c;
                c.components.Add(cc);
                map[oc] = cc;
            }
            foreach (Transform child in o.transform.children)
            {
                GameObject cg = CopyTree(child.gameObject_, map);
                cg.transform.parent_ = c.transform;
                c.transform.children.Add(cg.transform);
            }
            return c;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (value is Object[] array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array[i], map), i);
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Input
    {
        public static float GetAxis(string axisName)
        {
            float value;
            // Any name not set this frame gives 0, even one that Unity would throw an
            // ArgumentException on for not being set up in the Input Manager; Frame clears every
            // value at its end, so a value lasts one frame.
            return Engine.axes.TryGetValue(axisName, out value) ? value : 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    /// <summary>Kept in a JSON file: PLAYERPREFS_FILE, else .playerprefs.json in the user's home.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;

        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                return string.IsNullOrEmpty(path)
                    ? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs.json")
                    : path;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Each SetString and DeleteKey writes the whole file at once, where Unity keeps
            // changes in memory until PlayerPrefs.Save or a normal quit.
            Save();
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            GameObject go;
            // Only objects registered through Engine.AddPrefab are found, and only as a
            // GameObject: asking for any other type, a texture for example, gives null, unlike
            // Unity, which loads any asset under a Resources folder.
            return Engine.prefabs.TryGetValue(path, out go) ? go as T : null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static void LoadSceneAsync(string sceneName)
        {
            // Returns nothing, where Unity returns an AsyncOperation whose progress and
            // allowSceneActivation a caller could use.
            Engine.pendingScene = sceneName;
        }
    }
}
