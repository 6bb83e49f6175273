// Engine stand-in: the frame loop that the host part (tests, example) drives, with time, coroutines, Invoke,
// scenes, PlayerPrefs, Resources, Application and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string methodName;
            public float time;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static double elapsed;
        // While a scene is built, Awake and OnEnable wait until every object of it is there.
        internal static bool loading;
        internal static int frameCount;

        // The host builds the scene `name` in code; SceneManager.LoadScene runs the builder.
        public static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        // One frame: Start for behaviours not yet started, Update, due Invokes, then coroutines.
        public static void Frame(float deltaTime = 0.02f)
        {
            frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            elapsed += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => Runs(b) && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => Runs(b) && b.started))
                Call(behaviour, "Update");
            foreach (Invocation invocation in invokes.Where(i => Time.time >= i.time).ToList())
            {
                invokes.Remove(invocation);
                if (invocation.owner)
                    Call(invocation.owner, invocation.methodName);
            }
            RunCoroutines(false);
            RunCoroutines(true);
        }

        // Runs frames for that many seconds of unscaled time.
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0; t < seconds - deltaTime / 2; t += deltaTime)
                Frame(deltaTime);
        }

        // All objects gone, time 0, timeScale 1.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
                go.DestroyTree();
            coroutines.Clear();
            invokes.Clear();
            scenes.Clear();
            elapsed = 0;
            loading = false;
            Time.timeScale = 1;
            SceneManagement.SceneManager.activeScene = "";
            Advertisement.initialized = false;
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
        }

        static bool Runs(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine routine in coroutines.ToList())
            {
                if (routine.done)
                    continue;
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                {
                    StopCoroutines(c => c == routine);
                    continue;
                }
                bool due = routine.wait is WaitForEndOfFrame ? endOfFrame
                    : !endOfFrame && (routine.wait is WaitForSeconds ? Time.time >= routine.resumeAt : routine.frame < frameCount);
                if (due)
                    Step(routine);
            }
        }

        // Runs the body up to its next yield.
        static void Step(Coroutine routine)
        {
            if (!routine.body.MoveNext())
            {
                StopCoroutines(c => c == routine);
                return;
            }
            routine.wait = routine.body.Current;
            routine.frame = frameCount;
            if (routine.wait is WaitForSeconds)
                routine.resumeAt = Time.time + ((WaitForSeconds)routine.wait).seconds;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string methodName)
        {
            Coroutine routine = new Coroutine { owner = owner, body = body, methodName = methodName };
            coroutines.Add(routine);
            Step(routine);
            return routine;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine routine in coroutines.Where(c => match(c)))
                routine.done = true;
            coroutines.RemoveAll(match);
        }

        internal static void Activate(Behaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled)
                Call(behaviour, "OnEnable");
        }

        // Awake/OnEnable or OnDisable for the object and its active children; coroutines stop on deactivation.
        internal static void SendActiveChange(GameObject go, bool active)
        {
            foreach (Behaviour behaviour in go.GetComponents<Behaviour>())
            {
                if (!behaviour)
                    continue;
                if (active)
                    Activate(behaviour);
                else
                {
                    if (behaviour.awoken && behaviour.enabled)
                        Call(behaviour, "OnDisable");
                    StopCoroutines(c => ReferenceEquals(c.owner, behaviour));
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                    SendActiveChange(child.gameObject, active);
            }
        }

        // Calls a method of the game's own scripts by name, public or not.
        internal static object Call(Behaviour behaviour, string methodName, object value = null)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), methodName);
            if (method == null)
                return null;
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            return method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static MethodInfo FindMethod(Type type, string methodName)
        {
            string key = type.FullName + "." + methodName;
            MethodInfo method;
            if (methods.TryGetValue(key, out method))
                return method;
            for (; method == null && type.Assembly != typeof(Engine).Assembly; type = type.BaseType)
            {
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName);
            }
            return methods[key] = method;
        }

        // What the scene file would hold: every serialized event, list and array field starts empty, not null.
        internal static void Deserialize(Component component)
        {
            for (Type type = component.GetType(); type.Assembly != typeof(Engine).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type fieldType = field.FieldType;
                    if (field.GetValue(component) != null || !(field.IsPublic || field.IsDefined(typeof(SerializeField))))
                        continue;
                    if (fieldType.IsArray)
                        field.SetValue(component, Array.CreateInstance(fieldType.GetElementType(), 0));
                    else if (typeof(UnityEvent).IsAssignableFrom(fieldType) || fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
                        field.SetValue(component, Activator.CreateInstance(fieldType));
                }
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal string methodName;
        internal object wait;
        internal int frame;
        internal float resumeAt;
        internal bool done;
    }

    public class YieldInstruction { }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.elapsed; } }
        public static float timeScale { get; set; } = 1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this in-memory dictionary and hold ints only. Unity's PlayerPrefs
        /// also keeps floats and strings and writes them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // Finds Resources/<path>.* beside the program; null when absent.
        public static T Load<T>(string path) where T : Object, new()
        {
            Object asset;
            if (!loaded.TryGetValue(path, out asset))
            {
                string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                if (Directory.Exists(folder) && Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length > 0)
                    asset = new T { name = Path.GetFileName(path) };
                loaded[path] = asset;
            }
            return asset as T;
        }

        /// <summary>
        /// This does nothing, whereas Unity's version frees unused assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Application
    {
        /// <summary>
        /// This calls OnApplicationQuit on every behaviour but keeps running, whereas a Unity
        /// player closes.
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Engine.Behaviours())
                Engine.Call(behaviour, "OnApplicationQuit");
        }

        // Opens nothing: the address goes to the log.
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        // Nothing to draw.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string activeScene = "";

        // Destroys every object not kept by DontDestroyOnLoad, then runs the host's builder for the scene.
        public static void LoadScene(string sceneName)
        {
            // The old scene is destroyed and the new one built at once, inside this call. Unity's
            // LoadScene finishes loading in the next frame.
            foreach (GameObject go in Engine.objects.ToList())
            {
                if (go.transform.parent == null && !go.keptOnLoad)
                    go.DestroyTree();
            }
            activeScene = sceneName;
            Action builder;
            // An unregistered name leaves an empty scene that still carries this name, where Unity
            // reports an error for a scene that is not in the build.
            if (!Engine.scenes.TryGetValue(sceneName, out builder))
                return;
            Engine.loading = true;
            builder();
            Engine.loading = false;
            foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy).ToList())
            {
                foreach (Behaviour behaviour in go.GetComponents<Behaviour>().Where(b => b && !b.awoken))
                    Engine.Activate(behaviour);
            }
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }
    }
}
