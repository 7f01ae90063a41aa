// Stand-in for Unity's engine and its Java bridge: only what src/ calls, plus Engine.Step to play the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// The body is empty in this stub, while in Unity DontDestroyOnLoad keeps the object alive
        /// when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        internal static object Call(object target, string methodName, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method == null ? null : method.Invoke(target, args);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject()
        {
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Call(component, "Awake");
            return component;
        }

        public T[] GetComponentsInChildren<T>()
        {
            IEnumerable<T> found = components.OfType<T>();
            foreach (Transform child in transform.children.Where(c => c.gameObject.activeSelf))
                found = found.Concat(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            return all.Find(go => go.name == name && go.activeSelf);
        }

        /// <summary>
        /// In this stub, nothing happens if no behaviour has the method, whereas Unity by default
        /// logs an error for a missing receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                Call(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parent;

        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(string methodName)
        {
            Engine.Run((IEnumerator)Call(this, methodName));
        }

        public void StartCoroutine(string methodName, object value)
        {
            Engine.Run((IEnumerator)Call(this, methodName, value));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>
        /// In this stub, this value moves only when Engine.Step adds its seconds, unlike Unity,
        /// where it follows the real clock.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// This stub has only two phases, where Unity also has Stationary, Ended and Canceled.
    /// </summary>
    public enum TouchPhase
    {
        Began,
        Moved
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    /// <summary>
    /// In this stub, values live only in memory for the run, unlike Unity, which saves them on the
    /// device.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Engine
    {
        private static readonly List<(IEnumerator routine, float resumeAt)> waiting = new List<(IEnumerator, float)>();
        internal static readonly Queue<string[]> messages = new Queue<string[]>();

        public static void Step(float seconds, params Touch[] touches)
        {
            Time.realtimeSinceStartup += seconds;
            Input.touches = touches;
            while (messages.Count > 0)
            {
                string[] message = messages.Dequeue();
                GameObject.Find(message[0]).SendMessage(message[1], message[2]);
            }
            foreach (GameObject go in GameObject.all.Where(g => g.activeSelf).ToArray())
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                    Object.Call(behaviour, "Update");
            foreach (var wait in waiting.Where(w => w.resumeAt <= Time.realtimeSinceStartup).ToArray())
            {
                waiting.Remove(wait);
                Run(wait.routine);
            }
        }

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((routine, Time.realtimeSinceStartup + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly object instance;

        internal AndroidJavaObject(object instance)
        {
            this.instance = instance;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return As<T>(Invoke(instance.GetType(), instance, methodName, args));
        }

        /// <summary>
        /// Dispose releases nothing in this stub, while Unity frees the Java reference.
        /// </summary>
        public void Dispose()
        {
        }

        internal static object Invoke(Type type, object target, string methodName, object[] args)
        {
            MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == methodName && m.IsStatic == (target == null) && m.GetParameters().Length == args.Length);
            if (method == null)
                throw new MissingMethodException(type.FullName, methodName);
            return method.Invoke(target, args.Select(a => a is AndroidJavaObject o ? o.instance : a).ToArray());
        }

        internal static T As<T>(object value)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value) : (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly Type type;

        /// <summary>
        /// This stub resolves a C# type of this name and throws if there is none, whereas Unity
        /// looks up a Java class.
        /// </summary>
        public AndroidJavaClass(string className) : base(null)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className, true);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(type, null, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return As<T>(Invoke(type, null, methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return As<T>(type.GetField(fieldName).GetValue(null));
        }
    }
}
