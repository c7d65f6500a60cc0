// Stand-in for Unity's engine (namespace UnityEngine), which can't be had here. Not Unity's code: a
// plain replacement written from what the game's scripts, its example host and its tests call.
// Objects, components and their lifecycle, frames and time, coroutines, scenes, input, plain box
// physics, animation end events and PlayerPrefs do their work for real; there is no renderer, no
// sound device and no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        internal virtual GameObject owner => null;

        // A destroyed object equals null and is false, as in Unity.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Engine.Copy(original);

        /// <summary>
        /// The rotation argument is ignored in this stub, unlike Unity, which gives the copy that
        /// rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Copy(original);
            copy.owner.transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((obj, Time.time + t));

        public static void DontDestroyOnLoad(Object target) => target.owner.kept = true;

        /// <summary>Components of type T on active objects, in scene order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component => Engine.Live<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.roots.Add(this);
        }

        public Transform transform { get; }
        internal override GameObject owner => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Wake(this);
            else Engine.Sleep(this);
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>The first T on this object or its active children, depth first.</summary>
        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy) return null;
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override GameObject owner => gameObject;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// This stub adds the angles to eulerAngles, unlike Unity, which composes the turn with the
        /// current rotation, so the two differ when more than one axis is turned.
        /// </summary>
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        /// <summary>
        /// This stub ignores worldPositionStays and never changes position; in Unity the flag
        /// decides whether the world or the local position is kept.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (parentTransform) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = p;
            if (p) p.children.Add(this);
            else Engine.roots.Add(gameObject);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        /// <summary>
        /// A zero vector gives NaN components here, unlike Unity, which returns the zero vector.
        /// </summary>
        public Vector3 normalized => this / (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }
    }

    public class Sprite : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type argument is dropped in this stub; Unity adds the required component along with
        /// the script.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public static class Time
    {
        public static float timeScale = 1f, deltaTime, time;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode { Escape, F1, F2 }

    public static class Input
    {
        static KeyCode? key;
        static bool mouse;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode k) => key == k;
        /// <summary>
        /// Only button 0 can read as down in this stub; Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouse;

        /// <summary>Host: holds the key down during the next frame.</summary>
        public static void Press(KeyCode k) => key = k;

        /// <summary>Host: holds the mouse button down at a screen point during the next frame.</summary>
        public static void Tap(Vector3 position)
        {
            mousePosition = position;
            mouse = true;
        }

        internal static void Release()
        {
            key = null;
            mouse = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) => rng = new System.Random(seed);

        /// <summary>An int from min up to but not including max.</summary>
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static bool runInBackground;
        public static int levelCount => Engine.scenes.Count;
        public static string loadedLevelName => Engine.sceneName;
        public static void LoadLevel(int index) => Engine.pendingScene = index;

        public static void LoadLevel(string name)
        {
            int index = Engine.scenes.FindIndex(s => s.name == name);
            if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build");
            else Engine.pendingScene = index;
        }

        public static void Quit() => Engine.quit = true;
        /// <summary>
        /// The address is only printed in this stub; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
    }

    /// <summary>PlayerPrefs kept in memory; Save writes them to the file that Load read.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value.ToString();
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));

        /// <summary>Host: starts from the prefs saved in this file, or from none.</summary>
        public static void Load(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                int at = line.IndexOf('=');
                values[line.Substring(0, at)] = line.Substring(at + 1);
            }
        }
    }
}
