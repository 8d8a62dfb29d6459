// Stand-in for the Unity engine: not Unity itself, only the members that src/ calls, kept plain,
// and a small Host surface through which the start and the tests play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Alive => !destroyed;

        // True while the object is assigned and not destroyed.
        public static implicit operator bool(Object o) => (object)o != null && o.Alive;

        /// <summary>
        /// Destruction happens at once here. Unity destroys at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.End();
            else obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here. Unity throws for a tag the project does not
        /// define.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// OnEnable waits for the next Host.Frame and OnDisable is never called. Unity calls them
        /// inside SetActive.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Itself and every object below it.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        internal void End()
        {
            foreach (var child in transform.children.ToArray()) child.gameObject.End();
            foreach (var mb in components.OfType<MonoBehaviour>().ToArray()) Host.Call(mb, "OnDestroy");
            destroyed = true;
            Host.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool Alive => gameObject.Alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();
        // World position and angles; a parent does not move its children.
        public Vector3 position;
        public Vector3 eulerAngles;

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public void Rotate(Vector3 eulers) => eulerAngles = new Vector3(eulerAngles.x + eulers.x, eulerAngles.y + eulers.y, eulerAngles.z + eulers.z);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool live, started;

        public void StartCoroutine(IEnumerator routine) => Host.Resume(new Host.Routine { owner = this, body = routine });
    }

    public class ScriptableObject : Object { }

    public class CreateAssetMenuAttribute : Attribute { }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public class WaitForEndOfFrame { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        internal int scene, start = Host.frameCount;
        // The load takes nine frames; with activation held back, it stops at 0.9.
        public float progress => Math.Min(0.9f, (Host.frameCount - start) / 10f);
        bool allow;
        public bool allowSceneActivation
        {
            get => allow;
            set { allow = value; if (value) SceneManagement.SceneManager.LoadScene(scene); }
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
            Host.OpenedUrl = url;
        }

        public static AsyncOperation LoadLevelAsync(int index) => new AsyncOperation { scene = index };
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values here live only in memory for the process. Unity keeps PlayerPrefs between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    /// <summary>
    /// The host's part: runs frames and taps, loads scenes through SceneLoader and keeps what the
    /// platform was handed.
    /// </summary>
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float left;  // seconds still to wait; 0 waits for the next frame
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static int frameCount;

        /// <summary>Lays out scene i once SceneManager.LoadScene(i) has ended the last one.</summary>
        public static Action<int> SceneLoader;
        public static int Scene { get; internal set; }
        public static string OpenedUrl { get; internal set; }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            frameCount++;
            foreach (var go in objects.ToArray())
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!On(mb)) { mb.live = false; continue; }
                    if (!mb.live) { mb.live = true; Call(mb, "OnEnable"); }
                    if (!mb.started && On(mb)) { mb.started = true; Call(mb, "Start"); }
                    if (On(mb)) Call(mb, "Update");
                }
            foreach (var r in routines.ToArray())
            {
                routines.Remove(r);
                if (!r.owner) continue;
                if (r.frame == frameCount || (r.left -= deltaTime) > 0) routines.Add(r);
                else Resume(r);
            }
        }

        /// <summary>A touch at screen point (x, y), down for one frame.</summary>
        public static void Tap(float x, float y, float deltaTime)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = true;
            Frame(deltaTime);
            Input.down = false;
        }

        static bool On(MonoBehaviour mb) => mb && mb.enabled && mb.gameObject.activeInHierarchy;

        internal static void Call(MonoBehaviour mb, string method) =>
            mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(mb, null);

        // Runs the coroutine up to its next yield and keeps it until that wait is over.
        internal static void Resume(Routine r)
        {
            if (!r.body.MoveNext()) return;
            r.frame = frameCount;
            r.left = (r.body.Current as WaitForSeconds)?.seconds ?? 0;
            routines.Add(r);
        }

        internal static void EndAll()
        {
            foreach (var go in objects.Where(o => o.transform.parent == null).ToArray()) go.End();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Ends every object in play, then the host lays out scene i.
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.EndAll();
            Host.Scene = sceneBuildIndex;
            Host.SceneLoader?.Invoke(sceneBuildIndex);
        }
    }
}
