// Stand-in for the Unity engine, written for this project from what src/ and the host in example/ call; it is not
// Unity's code. It runs the scripts' lifecycle (Awake, OnEnable, Start, Update, OnDestroy, coroutines, SendMessage)
// over the scenes that the host builds in code, one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public enum KeyCode { None = 0, Escape = 27, Mouse0 = 323 }

    public class Object
    {
        /// <summary>
        /// Only a null check here; Unity's operator also gives false for an object that has been
        /// destroyed.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            // Deactivating stops the object's coroutines but sends no OnDisable, unlike Unity,
            // which calls OnDisable on its scripts.
            if (!value) PlayerLoop.routines.RemoveAll(r => r.owner.gameObject == this);
            else if (!PlayerLoop.building) PlayerLoop.Enable(this);
        }

        // There is no hierarchy here, so this is SetActive.
        public void SetActiveRecursively(bool value) => SetActive(value);

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var script in GetComponents<MonoBehaviour>()) received |= PlayerLoop.Call(script, methodName, value);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) => PlayerLoop.objects.Find(o => o.activeSelf && o.name == name);
        /// <summary>
        /// Any unmatched tag gives null in this stub, while Unity throws when the tag is not
        /// defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) => PlayerLoop.objects.Find(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class Collider : Component { }
    public class GUIText : Component { public string text; }
    public class AudioClip : Object { }
    public class Texture2D : Object { }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Debug.Log(name + ": audio plays"); }
        public void Stop() { isPlaying = false; Debug.Log(name + ": audio stops"); }
        public void Pause() { isPlaying = false; Debug.Log(name + ": audio paused"); }
        public void PlayOneShot(AudioClip clip) => Debug.Log(name + ": audio plays one shot");
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Returns nothing, where Unity's StartCoroutine returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(new PlayerLoop.Routine { owner = this, body = routine });

        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => PlayerLoop.pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    }

    /// <summary>
    /// Values live only in PlayerLoop.prefs for the life of the process; Unity's PlayerPrefs also
    /// keep them on disk between runs.
    /// </summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key) => PlayerLoop.prefs.GetValueOrDefault(key) is int value ? value : 0;
        public static float GetFloat(string key) => PlayerLoop.prefs.GetValueOrDefault(key) is float value ? value : 0;
        public static void SetInt(string key, int value) => PlayerLoop.prefs[key] = value;
        public static void SetFloat(string key, float value) => PlayerLoop.prefs[key] = value;
    }

    public class AsyncOperation
    {
        internal int level;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => PlayerLoop.pending = index;
        public static void LoadLevel(string name) => LoadLevel(PlayerLoop.Index(name));

        /// <summary>
        /// Progress here rises by a fixed 0.25 a frame up to 0.9 with no real loading work; in
        /// Unity it follows the actual load.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var operation = new AsyncOperation { level = PlayerLoop.Index(name) };
            PlayerLoop.operations.Add(operation);
            return operation;
        }

        /// <summary>
        /// Only logs the address; Unity opens it in a browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        /// <summary>
        /// Here Quit only stops the host's command loop; Unity closes the player.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); PlayerLoop.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// The player loop, for the host only: the scene list (a name and a builder that creates the objects and sets
    /// their fields as a scene file would), one frame of 1/30 s scaled time a call, and the keys pressed for it.
    /// </summary>
    public static class PlayerLoop
    {
        public static (string name, Action build)[] scenes;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static bool quit;
        internal static bool building;
        internal static int pending = -1;
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static double time;
        static int frameCount;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public int frame;
        }

        public static void Press(KeyCode key) => pressed.Add(key);

        public static void Frame()
        {
            frameCount++;
            foreach (var operation in operations)
                if (operation.allowSceneActivation && operation.progress >= 0.9f)
                {
                    operation.progress = 1;
                    operation.isDone = true;
                    pending = operation.level;
                }
                else operation.progress = Math.Min(0.9f, operation.progress + 0.25f);
            if (pending >= 0) Load();
            time += Time.timeScale / 30.0;
            var scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start", null);
            }
            foreach (var script in scripts.Where(s => s.gameObject.activeSelf)) Call(script, "Update", null);
            foreach (var routine in routines.ToList())
                if (routine.frame < frameCount && time >= routine.until - 1e-9) Step(routine);
            pressed.Clear();
        }

        internal static int Index(string name)
        {
            int index = Array.FindIndex(scenes, s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0) Debug.Log("Scene '" + name + "' couldn't be loaded: it is not in the scene list");
            return index;
        }

        static void Load()
        {
            Application.loadedLevel = pending;
            pending = -1;
            foreach (var script in objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(s => s.awoken).ToList())
                Call(script, "OnDestroy", null);
            objects.Clear();
            routines.Clear();
            operations.Clear();
            building = true;
            scenes[Application.loadedLevel].build();
            building = false;
            foreach (var o in objects.Where(o => o.activeSelf).ToList()) Enable(o);
        }

        internal static void Enable(GameObject o)
        {
            foreach (var script in o.GetComponents<MonoBehaviour>())
            {
                if (!script.awoken)
                {
                    script.awoken = true;
                    Call(script, "Awake", null);
                }
                Call(script, "OnEnable", null);
            }
        }

        // Calls a script's method of any visibility by name, with the value where it takes one parameter; a method
        // that returns IEnumerator is started as a coroutine.
        internal static bool Call(MonoBehaviour script, string method, object value)
        {
            var m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            if (m.Invoke(script, m.GetParameters().Length == 1 ? new[] { value } : null) is IEnumerator routine)
                script.StartCoroutine(routine);
            return true;
        }

        // Runs a coroutine to its next yield: null or a number waits a frame, WaitForSeconds its scaled seconds.
        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext()) return;
            routine.until = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routine.frame = frameCount;
            routines.Add(routine);
        }
    }
}
