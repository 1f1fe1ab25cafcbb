// Stand-in for the Unity engine, the host program: only the members the scripts call, plus what
// the host's part needs to build objects and play frames. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine holds; scripts read its name.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
    }

    /// <summary>
    /// A part added to a GameObject; it shares the name of its object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// Place of an object in the scene's hierarchy.
    /// </summary>
    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent.children.Add(this);
        }
    }

    /// <summary>
    /// An object of the scene with its components; OnEnable is sent when a script is added to an
    /// active object and when the object is set active, and setting it inactive stops its
    /// coroutines and messages.
    /// </summary>
    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                PlayerLoop.behaviours.Add(behaviour);
                if (activeSelf)
                {
                    behaviour.Send("OnEnable");
                }
            }
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            activeSelf = value;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
            {
                behaviour.coroutines.Clear();
                if (value)
                {
                    behaviour.Send("OnEnable");
                }
            }
        }
    }

    /// <summary>
    /// Base of the scripts: the frame loop sends it Start and OnGUI and resumes its coroutines.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal readonly Dictionary<IEnumerator, float> coroutines = new Dictionary<IEnumerator, float>();
        private bool started;

        /// <summary>
        /// Runs the routine to its first yield at once; it resumes once its wait has passed.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Step(routine);
        }

        private void Step(IEnumerator routine)
        {
            coroutines.Remove(routine);
            if (routine.MoveNext())
            {
                coroutines[routine] = PlayerLoop.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
            }
        }

        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        internal void Frame()
        {
            if (!started)
            {
                started = true;
                Send("Start");
            }
            foreach (KeyValuePair<IEnumerator, float> coroutine in coroutines.ToArray())
            {
                if (coroutine.Value <= PlayerLoop.time && coroutines.ContainsKey(coroutine.Key))
                {
                    Step(coroutine.Key);
                }
            }
            if (gameObject.activeSelf)
            {
                Send("OnGUI");
            }
        }
    }

    /// <summary>
    /// The host's frame loop, playing game time without real waiting.
    /// </summary>
    public static class PlayerLoop
    {
        private const float FrameTime = 0.5f;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static float time;

        /// <summary>
        /// Plays the given game seconds as frames for every script on an active object.
        /// </summary>
        public static void Run(float seconds)
        {
            float end = time + seconds;
            while (time < end)
            {
                time += FrameTime;
                foreach (MonoBehaviour behaviour in behaviours.ToArray())
                {
                    if (behaviour.gameObject.activeSelf)
                    {
                        behaviour.Frame();
                    }
                }
            }
        }

        /// <summary>
        /// Unloads the scene: its scripts get no more frames.
        /// </summary>
        public static void Clear()
        {
            behaviours.Clear();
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

    public class Sprite : Object
    {
    }

    /// <summary>
    /// Assets under Resources/ beside the built program.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Returns the file Resources/path.png as an asset named after the file, or null.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
            {
                return null;
            }
            return new T { name = Path.GetFileName(path) };
        }
    }

    /// <summary>
    /// Values kept in memory for this run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Application
    {
        /// <summary>
        /// No browser here: the URL is printed.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// A whole number from min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
