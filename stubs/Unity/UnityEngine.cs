// Stand-in for the Unity engine's core classes: a plain replacement that lets the plug-in run
// outside the engine. Only the members the plug-in and its host's part call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags
    {
        HideAndDontSave
    }

    public class Object
    {
        private bool _destroyed;

        public string name { get; set; }
        public HideFlags hideFlags { get; set; }

        /// <summary>
        /// There are no scenes here to unload, so every object already outlives a scene load.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static void Destroy(Object obj)
        {
            obj.MarkDestroyed();
        }

        /// <summary>
        /// False for null and for a destroyed object, as the engine answers.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj._destroyed;
        }

        internal virtual void MarkDestroyed()
        {
            _destroyed = true;
        }

        /// <summary>
        /// Calls the engine message of that name when the object's own class declares it.
        /// </summary>
        internal void SendMessage(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Sends Awake, then OnEnable, to the new object.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = new T();
            instance.SendMessage("Awake");
            instance.SendMessage("OnEnable");
            return instance;
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            _components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                MonoBehaviour.Register(behaviour);
            }

            return component;
        }

        /// <summary>
        /// Destroying a game object destroys its components with it.
        /// </summary>
        internal override void MarkDestroyed()
        {
            base.MarkDestroyed();
            foreach (Component component in _components)
            {
                component.MarkDestroyed();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static int _frame;

        private readonly List<(IEnumerator Routine, int Frame)> _coroutines = new List<(IEnumerator Routine, int Frame)>();

        internal static void Register(MonoBehaviour behaviour)
        {
            _behaviours.Add(behaviour);
        }

        /// <summary>
        /// Runs the coroutine at once up to its first yield; each yield waits one frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                _coroutines.Add((routine, _frame));
            }
        }

        /// <summary>
        /// Runs one frame for the host: every live behaviour's Update, then the coroutines that
        /// waited since an earlier frame, then every LateUpdate. Destroyed objects get nothing.
        /// </summary>
        public static void RunFrame()
        {
            _frame++;
            _behaviours.RemoveAll(behaviour => !behaviour);
            MonoBehaviour[] behaviours = _behaviours.ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour)
                {
                    behaviour.SendMessage("Update");
                }
            }

            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.ResumeCoroutines();
            }

            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour)
                {
                    behaviour.SendMessage("LateUpdate");
                }
            }
        }

        private void ResumeCoroutines()
        {
            foreach (var coroutine in _coroutines.ToArray())
            {
                if (!this || coroutine.Frame == _frame)
                {
                    continue;
                }

                _coroutines.Remove(coroutine);
                if (coroutine.Routine.MoveNext())
                {
                    _coroutines.Add((coroutine.Routine, _frame));
                }
            }
        }
    }

    /// <summary>
    /// Writes to the console with the message's level.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine($"[Log] {message}");
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine($"[Warning] {message}");
        }

        public static void LogError(object message)
        {
            Console.WriteLine($"[Error] {message}");
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        Android,
        LinuxPlayer,
        LinuxEditor
    }

    public static class Application
    {
        /// <summary>
        /// The OS that runs the process, unless the host sets it as a build target would.
        /// </summary>
        public static RuntimePlatform platform { get; set; } =
            OperatingSystem.IsAndroid() ? RuntimePlatform.Android
            : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsLinux() ? RuntimePlatform.LinuxPlayer
            : RuntimePlatform.OSXPlayer;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The machine's name, unless the host sets it as a device would.
        /// </summary>
        public static string deviceName { get; set; } = Environment.MachineName;
    }
}
