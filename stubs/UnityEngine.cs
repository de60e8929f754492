// Stand-in for the Unity engine, which cannot run here: GameObjects and components with Unity's
// null rule and messages, a frame step (Engine.Step) that the example and the tests drive, and
// coroutines. Only the members that src/, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Unity's null rule: a destroyed object equals null and is false.
        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? ReferenceEquals(a, b) : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return this == o as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Does nothing here; in Unity it keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
        }

        /// <summary>
        /// Destroys at once and sends OnDestroy during the call, unlike Unity, which delays
        /// destruction until after the current frame's Update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go)
            {
                foreach (Component c in go.components.ToArray())
                {
                    Destroy(c);
                }
                Engine.objects.Remove(go);
            }
            else if (o is MonoBehaviour b && b.awoken && !b.destroyed)
            {
                b.Send("OnDestroy");
            }
            o.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeSelf)
            {
                Enable(c);
            }
            return c;
        }

        /// <summary>
        /// Deactivating sends no OnDisable and leaves coroutines running, unlike Unity, which calls
        /// OnDisable and stops the object's coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            activeSelf = value;
            if (value)
            {
                Array.ForEach(components.ToArray(), Enable);
            }
        }

        static void Enable(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Send("Awake");
                }
                b.Send("OnEnable");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        // Messages are found by name whatever their access, as Unity does.
        internal void Send(string message)
        {
            MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                m?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }
    }

    /// <summary>
    /// Plays the engine's part: each Step is one frame.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float wakeAt)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        /// <summary>
        /// One frame: pending Starts, then Updates, then coroutines whose wait is over.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live)
            {
                if (!b.started && !b.destroyed)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            foreach (MonoBehaviour b in live)
            {
                if (!b.destroyed)
                {
                    b.Send("Update");
                }
            }
            foreach (var r in routines.ToArray())
            {
                bool ended = r.owner is object && r.owner.destroyed;
                if (ended || Time.time >= r.wakeAt)
                {
                    routines.Remove(r);
                    if (!ended)
                    {
                        Run(r.owner, r.routine);
                    }
                }
            }
        }

        /// <summary>
        /// Runs for the given seconds of game time in frames of 1/60 s.
        /// </summary>
        public static void RunFor(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
            {
                Step(1f / 60);
            }
        }

        public static void Quit()
        {
            Behaviours().ForEach(b => b.Send("OnApplicationQuit"));
        }

        /// <summary>
        /// The awoken behaviours of the active objects.
        /// </summary>
        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components)
                {
                    if (go.activeSelf && c is MonoBehaviour b && b.awoken)
                    {
                        found.Add(b);
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// An empty scene at time zero, as a new run of the game starts.
        /// </summary>
        public static void Reset()
        {
            Array.ForEach(objects.ToArray(), Object.Destroy);
            routines.Clear();
            Time.time = 0;
            Advertisements.Advertisement.ready = true;
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Anything but WaitForSeconds, null and WaitForEndOfFrame included, waits zero
                // here, so a coroutine started in Start or Update that yields null resumes later
                // in the same Step, whereas Unity resumes it on the next frame.
                float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                routines.Add((owner, routine, Time.time + wait));
            }
        }

        /// <summary>
        /// Calls back after the given seconds of game time, as an SDK answering over a network does.
        /// </summary>
        internal static void After(float seconds, Action action)
        {
            Run(null, Later(seconds, action));
        }

        static IEnumerator Later(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }
    }

    /// <summary>
    /// Plain settable fields here, where Unity's Time.time and Time.deltaTime are read-only
    /// properties; Step and Reset write them.
    /// </summary>
    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public class WaitForEndOfFrame
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// A settable field here, read-only in Unity, so the scene can turn debug logging on.
        /// </summary>
        public static bool isDebugBuild;

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);

        public override string ToString()
        {
            // Prints red or green for those two colours, where Unity always prints the RGBA
            // values.
            return this == red ? "red" : this == green ? "green" : $"RGBA({r}, {g}, {b}, {a})";
        }
    }

    public record struct Vector2(float x, float y);

    public record struct Rect(float x, float y, float width, float height);

    public class Texture2D : Object
    {
        public readonly int width;
        public readonly int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            // Rect, pivot and pixels per unit are ignored here, where Unity uses them for the
            // sprite's area, pivot and scale.
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Present so that StringManager's using resolves; nothing calls it.
    /// </summary>
    public static class SceneManager
    {
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>
    /// Unity Ads: every placement is ready unless a test turns ready off; a show plays at once.
    /// </summary>
    public static class Advertisement
    {
        public static bool ready = true;

        public static bool IsReady(string placementId)
        {
            return ready;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            if (ready)
            {
                Console.WriteLine("Unity Ads " + placementId + " on screen");
            }
            options.resultCallback?.Invoke(ready ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
