// A plain stand-in for the Unity engine, not Unity itself: only the members that src/ calls.
// The frames, scenes and messages are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).keep = true;
        }

        /// <summary>The components of that type on active objects.</summary>
        public static T[] FindObjectsOfType<T>()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal bool keep;
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake at once on a component added to an active object; here only
            // Engine's scene load calls Awake, for the objects that the scene build created.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name)
        {
            return all.Find(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// Calls the method, public or private, on every component that has it with a parameter that
        /// takes the value; logs an error when none has it, as the engine does.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            List<Component> receivers = components.Where(c => Engine.Method(c, methodName, value) != null).ToList();
            if (receivers.Count == 0)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
            foreach (Component receiver in receivers)
            {
                Engine.Call(receiver, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform = value;
                // Setting a null parent throws here, unlike Unity, which detaches the transform;
                // the old parent's child list also keeps this transform.
                value.children.Add(this);
            }
        }

        public Transform root => parent == null ? this : parent.root;

        public Transform Find(string name)
        {
            // Only a direct child's exact name matches here, whereas Unity's Transform.Find also
            // takes paths such as "a/b".
            return children.Find(c => c.name == name);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>Runs to the first yield now, then resumes once each frame.</summary>
        public void StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = (IEnumerator)Engine.Call(this, methodName, value);
            if (routine.MoveNext())
            {
                coroutines.Add(routine);
            }
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color yellow => new Color(1f, 0.92f, 0.016f, 1f);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// A fixed 1/32 s, unlike Unity, where deltaTime is the real time of the last frame.
        /// </summary>
        public static float deltaTime => Engine.step;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }
    }

    public static class Mathf
    {
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public class Animator : Component
    {
        private Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            values[name] = value;
        }

        public bool GetBool(string name)
        {
            return values.TryGetValue(name, out bool value) && value;
        }

        public void SetTrigger(string name)
        {
            // In this stub a trigger stays set, unlike Unity, where a transition that consumes it
            // resets it.
            values[name] = true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    /// <summary>Prints the clip's name where the engine would play it.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("♪ " + clip.name);
        }
    }

    public static class Application
    {
        /// <summary>The folder that UNITY_PERSISTENT_DATA_PATH names, else one under the user's data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DiceBingo");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class JsonUtility
    {
        private static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            listeners.ForEach(call => call());
        }
    }
}
