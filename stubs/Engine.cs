// Stand-in for the Unity player loop, which can't be had here. Not Unity's code: the host registers
// scenes, loads the first and plays frames; each frame runs Start, input (as the event system does),
// triggers, Update, coroutines and animation ends, then the requested scene load and the due
// destroys. An exception in a script is printed and the frame goes on, as Unity logs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, float at)> routines = new List<(MonoBehaviour, IEnumerator, int, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static string sceneName;
        internal static int pendingScene = -1;
        static int frameCount;
        static bool building;

        /// <summary>Set by Application.Quit: the host ends its run.</summary>
        public static bool quit;

        /// <summary>Drops every object, scene and timer, for a new run.</summary>
        public static void Reset()
        {
            foreach (var root in roots.ToList()) DestroyNow(root);
            scenes.Clear();
            destroys.Clear();
            routines.Clear();
            touching.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            pendingScene = -1;
            quit = false;
        }

        /// <summary>Registers a scene in build order with the code that makes its objects.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Makes an object a template (a prefab): not live, copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject template)
        {
            roots.Remove(template);
            return template;
        }

        /// <summary>Plays one frame of the given length; input runs after Start, as the event system does.</summary>
        public static void Frame(float seconds, Action input = null)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.started))
                if (Running(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            if (input != null) Run(input);
            Triggers();
            foreach (var b in Live<MonoBehaviour>())
                if (Running(b) && b.started) Call(b, "Update");
            Coroutines();
            foreach (var a in Live<Animator>().Where(a => a.enabled && !a.ended))
                if (a.gameObject.activeInHierarchy && (a.elapsed += Time.deltaTime) >= a.clipLength)
                {
                    a.ended = true;
                    a.gameObject.SendMessage(a.endEvent);
                }
            Input.Release();
            if (pendingScene >= 0) Load();
            var due = destroys.Where(d => d.at <= Time.time).ToList();
            destroys.RemoveAll(d => d.at <= Time.time);
            foreach (var d in due) DestroyNow(d.obj);
        }

        static bool Running(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static void Load()
        {
            var scene = scenes[pendingScene];
            pendingScene = -1;
            foreach (var root in roots.Where(r => !r.kept).ToList()) DestroyNow(root);
            var kept = roots.ToList();
            sceneName = scene.name;
            building = true;
            scene.build();
            building = false;
            foreach (var root in roots.Except(kept).ToList()) Wake(root);
        }

        /// <summary>Components of type T on active live objects, roots in order, depth first.</summary>
        internal static List<T> Live<T>() where T : Component
        {
            var found = new List<T>();
            void Walk(GameObject g)
            {
                if (!g.active) return;
                found.AddRange(g.components.OfType<T>());
                foreach (var child in g.transform.children.ToList()) Walk(child.gameObject);
            }
            foreach (var root in roots.ToList()) Walk(root);
            return found;
        }

        /// <summary>Awake the first time, OnEnable each time an object becomes active in a live tree.</summary>
        internal static void Wake(GameObject g)
        {
            var root = g.transform;
            while (root.parent) root = root.parent;
            if (building || !g.activeInHierarchy || !roots.Contains(root.gameObject)) return;
            void Walk(GameObject o)
            {
                foreach (var c in o.components.ToList())
                {
                    if (c is Animator a)
                    {
                        a.elapsed = 0;
                        a.ended = false;
                    }
                    if (!(c is MonoBehaviour b)) continue;
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    if (b.enabled && !b.live)
                    {
                        b.live = true;
                        Call(b, "OnEnable");
                    }
                }
                foreach (var child in o.transform.children.ToList())
                    if (child.gameObject.active) Walk(child.gameObject);
            }
            Walk(g);
        }

        internal static void Sleep(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>()) b.live = false;
            foreach (var child in g.transform.children) Sleep(child.gameObject);
        }

        /// <summary>Calls a script's method by name, with or without its one argument, if it has one.</summary>
        internal static void Call(object target, string name, object arg = null)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) Run(() => m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }));
        }

        static void Run(Action action)
        {
            try
            {
                try { action(); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            catch (Exception e) { Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Resume((owner, routine, 0, 0));

        static void Coroutines()
        {
            var ready = routines.Where(r => frameCount > r.frame && Time.time >= r.at).ToList();
            routines.RemoveAll(r => ready.Contains(r) || !r.owner);
            foreach (var r in ready.Where(r => r.owner)) Resume(r);
        }

        static void Resume((MonoBehaviour owner, IEnumerator routine, int frame, float at) r)
        {
            bool more = false;
            Run(() => more = r.routine.MoveNext());
            if (more) routines.Add((r.owner, r.routine, frameCount, Time.time + (r.routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        /// <summary>Sends OnTriggerEnter(trigger) to a body's object once each time it comes to overlap a trigger.</summary>
        static void Triggers()
        {
            var colliders = Live<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var body in colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody>()))
                foreach (var trigger in colliders.Where(c => c.isTrigger && c.Overlaps(body)))
                {
                    now.Add((body, trigger));
                    if (!touching.Contains((body, trigger))) body.gameObject.SendMessage("OnTriggerEnter", trigger);
                }
            touching = now;
        }

        static void DestroyNow(Object obj)
        {
            var g = obj.owner;
            if (!g) return;
            void Mark(GameObject o)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                o.transform.children.ForEach(c => Mark(c.gameObject));
            }
            Mark(g);
            if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
            else roots.Remove(g);
        }

        /// <summary>
        /// Copies an object with its children and components. Serialized fields (public or
        /// [SerializeField]) are copied; references into the copied tree, also inside arrays and
        /// button listeners, point at the copies. The copy is live.
        /// </summary>
        internal static T Copy<T>(T original) where T : Object
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = Clone(original.owner, map);
            copy.name += "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            Wake(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject g, Dictionary<object, object> map)
        {
            var copy = new GameObject(g.name) { tag = g.tag, layer = g.layer, active = g.active };
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.position = g.transform.position;
            copy.transform.localScale = g.transform.localScale;
            copy.transform.eulerAngles = g.transform.eulerAngles;
            foreach (var c in g.components.Where(c => !(c is Transform)))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in g.transform.children)
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is Events.UnityEvent e)
            {
                var copy = (Events.UnityEvent)Activator.CreateInstance(e.GetType());
                foreach (var l in e.listeners)
                    copy.listeners.Add(l.Target != null && map.TryGetValue(l.Target, out var target)
                        ? (Events.UnityAction)Delegate.CreateDelegate(typeof(Events.UnityAction), target, l.Method) : l);
                return copy;
            }
            return value;
        }
    }
}
