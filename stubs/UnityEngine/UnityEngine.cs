// Stand-in for the Unity engine (UnityEngine): only the members the game calls, and the player
// loop the start program drives (Engine): messages, coroutines, scene loads, animations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Gone(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Takes effect at once and sends no OnDestroy, unlike Unity, which sends it and finishes
        /// destruction after the current Update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                Engine.Objects.Remove(go);
            }
            else if (o is Component c) c.gameObject.components.Remove(c);
            o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o) => ((o as GameObject) ?? ((Component)o).gameObject).kept = true;

        public static Object FindObjectOfType(Type type) =>
            Engine.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only Awake is sent when an object turns active; Unity also sends OnEnable, and OnDisable
        /// when it turns inactive.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = Activator.CreateInstance<T>();
            c.gameObject = this;
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Calls the method on every component of this object, with the value where it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray()) received |= Engine.Send(c, methodName, value);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Compares the whole name only, unlike Unity, where a name with slashes is read as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        /// <summary>
        /// A tag never defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName) =>
            Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.Coroutines.Where(c => c.owner == this && c.name == methodName)) c.done = true;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal object wait;
        internal float resumeAt;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    /// <summary>
    /// The player loop: the start program gives it the scenes by name and runs its frames.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public const float Step = 1f / 32;
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static string PendingLoad;
        static bool building;
        static int frameCount;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Finds a message's method on the most derived class first, public or not.</summary>
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static bool Send(Component c, string name, object value = null)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null || c.destroyed) return m != null;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
            return true;
        }

        /// <summary>Sends Awake to the behaviours of an object (and its children) that are newly active.</summary>
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
            {
                if (b.awoken || go.destroyed) continue;
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        static IEnumerable<Behaviour> Live() =>
            Objects.ToArray().SelectMany(go => go.components.OfType<Behaviour>().ToArray())
                .Where(b => b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy);

        public static void Broadcast(string message, object value = null)
        {
            foreach (Behaviour b in Live()) Send(b, message, value);
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the named scene.</summary>
        public static void Load(string scene)
        {
            foreach (GameObject go in Objects.ToArray())
                if (!go.kept && go.transform.parent == null) Object.Destroy(go);
            building = true;
            Scenes[scene]();
            building = false;
            Application.loadedLevelName = scene;
            foreach (GameObject go in Objects.ToArray()) Wake(go);
            // The level index is always 0 here; Unity passes the index of the loaded level.
            Broadcast("OnLevelWasLoaded", 0);
        }

        /// <summary>Destroys every object, kept ones too, for a fresh start of the app.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects.ToArray()) Object.Destroy(go);
            Coroutines.Clear();
            PendingLoad = null;
        }

        public static void Frame()
        {
            frameCount++;
            // Every frame lasts Step, 1/32 s, so wait 1 runs 32 frames; in Unity deltaTime is the
            // measured length of the last frame.
            Time.deltaTime = Step;
            Time.time += Step;
            foreach (Behaviour b in Live())
            {
                if (b.started) continue;
                b.started = true;
                Send(b, "Start");
            }
            foreach (Behaviour b in Live())
                if (b.started) Send(b, "Update");
            RunCoroutines(false);
            RunCoroutines(true);
            if (PendingLoad == null) return;
            string scene = PendingLoad;
            PendingLoad = null;
            Load(scene);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Frame();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
            Coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frameCount;
            if (c.wait is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in Coroutines.ToArray())
            {
                // A coroutine goes on while its object is inactive, unlike Unity, which stops
                // coroutines when their object is deactivated.
                if (c.done || c.owner.destroyed) continue;
                bool ready = c.wait switch
                {
                    WaitForEndOfFrame _ => endOfFrame,
                    WaitForSeconds _ => !endOfFrame && Time.time >= c.resumeAt,
                    Coroutine inner => inner.done,
                    _ => !endOfFrame && c.frame < frameCount,
                };
                if (ready) Advance(c);
            }
            Coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size; Unity reports the real screen.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static bool isPlaying = true;
        public static string productName = "Game";
        /// <summary>The app's package: assets/ (StreamingAssets) and Resources/ beside the program.</summary>
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/');
        public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");

        public static void LoadLevel(string name) => Engine.PendingLoad = name;

        /// <summary>
        /// Only logs the URL; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        /// <summary>No renderer: writes a blank picture.</summary>
        public static void CaptureScreenshot(string filename, int superSize) =>
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Mathf
    {
        public static float Ceil(float f) => MathF.Ceiling(f);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Exp(float f) => MathF.Exp(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        /// <summary>
        /// miplevel is ignored; Unity returns the pixels of that mip level.
        /// </summary>
        public Color[] GetPixels(int miplevel) => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        /// <summary>
        /// Does nothing, while Unity's Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public static class Resources
    {
        /// <summary>The named asset under Resources/, whatever its file type; null when there is none.</summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            bool found = Directory.Exists(folder) && Directory.EnumerateFiles(folder, name + ".*").Any();
            // Any file with that name, whatever its type, comes back as an AudioClip; Unity
            // returns the asset as its own type.
            return found ? new AudioClip { name = name } : null;
        }

        public static void UnloadUnusedAssets() { }
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>No sound device: prints what is played or stopped.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public void Play() => Debug.Log("Sound play " + clip?.name);
        public void Stop() => Debug.Log("Sound stop " + clip?.name);
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Does nothing; Unity starts emitting particles.
        /// </summary>
        public void Play() { }
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    /// <summary>Plays its clip on the frame clock and sends the clip's events to its own object.</summary>
    public class Animation : Behaviour
    {
        /// <summary>
        /// Plays only when Play is called; Unity's Animation plays its clip on start by default.
        /// </summary>
        public AnimationClip clip;
        float playTime;
        bool playing;

        public bool Play()
        {
            playing = true;
            playTime = 0;
            return true;
        }

        void Update()
        {
            if (!playing) return;
            float from = playTime;
            playTime = Math.Min(clip.length, playTime + Time.deltaTime);
            playing = playTime < clip.length;
            foreach (AnimationEvent e in clip.events)
                if (e.time >= from && (e.time < playTime || !playing && e.time <= playTime))
                    gameObject.SendMessage(e.functionName, e.stringParameter);
        }
    }

    /// <summary>Reads file:// URLs and Android's jar:file://APP!/PATH (the file PATH inside APP).</summary>
    public class WWW : IDisposable
    {
        public readonly string error;
        public readonly byte[] bytes;
        /// <summary>
        /// Always true since the file is read in the constructor; Unity's WWW loads asynchronously.
        /// </summary>
        public bool isDone => true;

        public WWW(string url)
        {
            string path = url.StartsWith("jar:file://") ? url.Substring(11).Replace("!/", "/") : url.Replace("file://", "");
            if (File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "Couldn't open file " + path;
        }

        public void Dispose() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored: AddComponent here does not add the required component as Unity
        /// does.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute { }
}
