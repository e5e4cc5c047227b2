// Stand-in for the Unity engine: the player loop, scenes, time, input, Application and Debug.
// Host is for the host program only (it is not Unity's API): it registers scene builders, makes prefabs,
// sets the time step, the input and the data folder, and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(GameObject target, double due)> destroys = new List<(GameObject, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string activeScene = "", sceneToLoad;
        static bool building, endOfFrame;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit { get; internal set; }
        public static float timeStep { get => Time.deltaTime; set => Time.deltaTime = value; }
        public static string dataPath { get => Application.persistentDataPath; set => Application.persistentDataPath = value; }

        /// <summary>The live objects of the loaded scene and the kept ones, in the order they were made.</summary>
        public static List<GameObject> Objects() => objects.ToList();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Takes the object and its children out of the scene: they get no lifecycle, only their copies do.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            prefab.asset = true;
            objects.Remove(prefab);
            foreach (var child in prefab.transform.children) MakePrefab(child.gameObject);
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) Input.held.Add(key); else Input.held.Remove(key);
        }

        /// <summary>A click or tap at that screen position during the next frame.</summary>
        public static void Click(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.mouseDown = true;
        }

        /// <summary>Destroys every object and forgets the scenes, time and input, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var root in objects.Where(o => (object)o.transform.parentTransform == null).ToList()) DestroyNow(root);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); scenes.Clear(); Input.held.Clear();
            sceneToLoad = null; activeScene = ""; quit = false; Input.mouseDown = false;
            Time.now = 0; Time.frameCount = 0;
        }

        /// <summary>
        /// One frame: Start, the click's pointer-down, Update, due invokes and coroutines, end-of-frame coroutines,
        /// then the requested scene load and the due destroys.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.now += Time.deltaTime;
            foreach (var b in Behaviours().Where(b => !b.started))
                if (b.running) { b.started = true; Call(b, "Start"); }
            if (Input.mouseDown) PointerDown();
            foreach (var b in Behaviours())
                if (b.started && b.running) Call(b, "Update");
            foreach (var invoke in invokes.Where(i => i.due <= Time.now + 1e-6).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner) Call(invoke.owner, invoke.method);
            }
            Resume(false);
            Resume(true);
            if (sceneToLoad != null) Load();
            foreach (var destroy in destroys.Where(d => d.due <= Time.now + 1e-6).ToList())
            {
                destroys.Remove(destroy);
                DestroyNow(destroy.target);
            }
            Input.mouseDown = false;
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static void Load()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (var root in objects.Where(o => (object)o.transform.parentTransform == null && !o.persistent).ToList()) DestroyNow(root);
            activeScene = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (var root in objects.Where(o => (object)o.transform.parentTransform == null).ToList()) Activate(root);
        }

        /// <summary>Awake once, then OnEnable, for each component of an object that is active in a woken scene.</summary>
        internal static void Activate(GameObject go)
        {
            if (building || go.asset || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!go.activeInHierarchy) return;
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                if (!b.enableSent && b.enabled && go.activeInHierarchy) { b.enableSent = true; Call(b, "OnEnable"); }
            }
            foreach (var child in go.transform.children.ToList()) Activate(child.gameObject);
        }

        /// <summary>OnDisable for each component that had OnEnable, down the hierarchy; their coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.enableSent).ToList())
            {
                b.enableSent = false;
                coroutines.RemoveAll(c => c.owner == b);
                Call(b, "OnDisable");
            }
            foreach (var child in go.transform.children.Where(c => c.gameObject.activeSelf).ToList()) Deactivate(child.gameObject);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Deactivate(go);
            Kill(go);
            go.transform.parentTransform?.children.Remove(go.transform);
        }

        static void Kill(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) Call(b, "OnDestroy");
            go.destroyed = true;
            objects.Remove(go);
        }

        static void PointerDown()
        {
            if (Object.FindObjectOfType<Physics2DRaycaster>() == null) return;
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider2D hit = Physics2D.Raycast(point, Vector2.zero).collider;
            if (hit == null) return;
            var eventData = new PointerEventData();
            eventData.pointerCurrentRaycast.gameObject = hit.gameObject;
            foreach (var handler in hit.gameObject.components.OfType<IPointerDownHandler>().ToList())
                if (((MonoBehaviour)handler).running) Run(() => handler.OnPointerDown(eventData));
        }

        internal static Coroutine Step(Coroutine c)
        {
            coroutines.Remove(c);
            bool more = false;
            Run(() => more = c.routine.MoveNext());
            if (!more || !c.owner.running) return c;
            c.wait = c.routine.Current;
            c.frame = Time.frameCount + (c.wait is WaitForEndOfFrame && !endOfFrame ? 0 : 1);
            c.due = c.wait is WaitForSeconds w ? Time.now + w.seconds : 0;
            coroutines.Add(c);
            return c;
        }

        /// <summary>WaitForEndOfFrame resumes at the end of the frame; anything else on a later frame, WaitForSeconds once its time has passed.</summary>
        static void Resume(bool atEnd)
        {
            endOfFrame = atEnd;
            foreach (var c in coroutines.ToList())
                if (coroutines.Contains(c) && (c.wait is WaitForEndOfFrame) == atEnd && c.frame <= Time.frameCount && c.due <= Time.now + 1e-6)
                    Step(c);
            endOfFrame = false;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a message method, public or private, of the script or its base classes; an exception is logged, as Unity does.</summary>
        internal static void Call(MonoBehaviour b, string name)
        {
            if (!methods.TryGetValue((b.GetType(), name), out var method))
            {
                for (Type type = b.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(b.GetType(), name)] = method;
            }
            if (method != null) Run(() => method.Invoke(b, null));
        }

        static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogError(e is TargetInvocationException t ? t.InnerException : e); }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal double due;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame { }

    public static class Time
    {
        internal static double now;
        internal static int frameCount;
        /// <summary>A fixed step, set by the host.</summary>
        public static float deltaTime { get; internal set; } = 0.02f;
    }

    public enum KeyCode { Space, RightArrow, LeftArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static bool mouseDown;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>True for the one frame of a click.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = ".";

        /// <summary>OnApplicationQuit on every script, then Host.quit.</summary>
        public static void Quit()
        {
            foreach (var b in Host.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) Host.Call(b, "OnApplicationQuit");
            Host.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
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
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}
