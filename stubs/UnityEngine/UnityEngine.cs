// Stand-in for Unity's engine, not Unity: only the members that the game's scripts and example/ call,
// written from those callers, and the player's frame loop on simulated time for the host to run.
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
    }

    public class Sprite : Object
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class GameObject : Object
    {
        readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Unity's activeInHierarchy also needs every parent active; objects here have no parents,
        /// so it is only the SetActive flag.
        /// </summary>
        public bool activeInHierarchy => active;

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Unity runs Awake inside AddComponent on an active object; here Awake and Start wait
            // for the next Run frame.
            PlayerLoop.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : MonoBehaviour
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() where T : MonoBehaviour
        {
            return gameObject.GetComponent<T>();
        }

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Start(this, routine);
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.Stop(this);
        }
    }

    public class RectTransform
    {
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>
        /// Unity's Vector3.Lerp clamps t to 0..1; this one does not.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step, unlike Unity's measured frame time.
        /// </summary>
        public static readonly float deltaTime = 1f / 64;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode
    {
        W,
        A,
        S,
        D,
        UpArrow,
        LeftArrow,
        DownArrow,
        RightArrow
    }

    public static class Input
    {
        static readonly HashSet<string> pressed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // The host presses a key or a named input button for the next frame.
        public static void Press(string name)
        {
            pressed.Add(name);
        }

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());

        /// <summary>
        /// An unknown button name gives false here, while Unity throws for a button that is not set
        /// up in its input manager.
        /// </summary>
        public static bool GetButtonDown(string button) => pressed.Contains(button);

        internal static void Release()
        {
            pressed.Clear();
        }
    }

    // The player's loop: Awake and Start for new behaviours, then Update on every behaviour, then the coroutines.
    public static class PlayerLoop
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
        }

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();

        // Unloads the scene: its behaviours and routines run no more.
        public static void Clear()
        {
            behaviours.Clear();
            unstarted.Clear();
            routines.Clear();
        }

        public static void Run(int frames)
        {
            for (int f = 0; f < frames; f++)
            {
                MonoBehaviour[] starting = unstarted.ToArray();
                unstarted.Clear();
                foreach (MonoBehaviour b in starting)
                    Call(b, "Awake");
                foreach (MonoBehaviour b in starting)
                    Call(b, "Start");

                Routine[] due = routines.ToArray();
                // Update runs even on deactivated objects, unlike Unity, which skips behaviours
                // whose GameObject is inactive.
                foreach (MonoBehaviour b in behaviours.ToArray())
                    Call(b, "Update");

                foreach (Routine r in due)
                {
                    r.wait -= Time.deltaTime;
                    if (r.wait <= 0f && routines.Contains(r))
                        Step(r);
                }
                Input.Release();
            }
        }

        internal static void Add(MonoBehaviour b)
        {
            behaviours.Add(b);
            unstarted.Add(b);
        }

        internal static void Start(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        internal static void Stop(MonoBehaviour owner)
        {
            routines.RemoveAll(r => r.owner == owner);
        }

        static void Step(Routine r)
        {
            if (r.body.MoveNext() && routines.Contains(r))
                r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0f;
            else
                routines.Remove(r);
        }

        static void Call(MonoBehaviour b, string message)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions;
            b.GetType().GetMethod(message, flags, Type.EmptyTypes)?.Invoke(b, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public readonly RectTransform rectTransform = new RectTransform();
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}
