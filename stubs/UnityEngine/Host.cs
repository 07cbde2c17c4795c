// A plain stand-in for the Unity engine, not Unity itself: the part of the engine that loads scenes
// and runs frames. The host registers how each scene is built, then runs frames with the keys held.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>What builds each scene, by the name the scripts load it under.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        public static bool quit;
        internal static bool playing;
        internal static string pending;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Clears the scene and builds the named one.</summary>
        public static void Load(string name)
        {
            objects.Clear();
            destroyed.Clear();
            touching.Clear();
            pending = null;
            scene = name;
            Console.WriteLine("scene " + name);
            scenes[name]();
        }

        /// <summary>
        /// One frame: Start once before a script's first Update, Update on each enabled script of each
        /// active object, then triggers; destroyed objects leave and a loaded scene comes at the end.
        /// </summary>
        public static void Frame(ICollection<KeyCode> keys, bool pressed)
        {
            Input.held = new HashSet<KeyCode>(keys);
            Input.pressed = pressed ? new HashSet<KeyCode>(keys) : new HashSet<KeyCode>();
            playing = true;
            var scripts = new List<MonoBehaviour>();
            foreach (var gameObject in objects)
            {
                foreach (var component in gameObject.components)
                {
                    if (component is MonoBehaviour script)
                    {
                        scripts.Add(script);
                    }
                }
            }
            foreach (var script in scripts)
            {
                if (!script.started && Runs(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (var script in scripts)
            {
                if (script.started && Runs(script))
                {
                    Call(script, "Update");
                }
            }
            CheckTriggers();
            foreach (var gameObject in destroyed)
            {
                Remove(gameObject);
                gameObject.transform.SetParent(null);
            }
            destroyed.Clear();
            Time.time += Time.deltaTime;
            playing = false;
            if (pending != null && !quit)
            {
                Load(pending);
            }
        }

        static bool Runs(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy && !quit;

        static void Call(Component script, string method, params object[] arguments)
        {
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, arguments);
        }

        /// <summary>The frame two boxes begin to overlap, each object's scripts hear of the other's collider.</summary>
        static void CheckTriggers()
        {
            var colliders = new List<Collider>();
            foreach (var gameObject in objects)
            {
                var collider = gameObject.GetComponent<Collider>();
                if (collider != null && gameObject.activeInHierarchy)
                {
                    colliders.Add(collider);
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    var distance = a.transform.position - b.transform.position;
                    var reach = (a.size + b.size) / 2;
                    if (Math.Abs(distance.x) < reach.x && Math.Abs(distance.y) < reach.y && Math.Abs(distance.z) < reach.z && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Enter(a.gameObject, b);
                        Enter(b.gameObject, a);
                    }
                }
            }
            touching = now;
        }

        static void Enter(GameObject gameObject, Collider other)
        {
            foreach (var component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour script && Runs(script))
                {
                    Call(script, "OnTriggerEnter", other);
                }
            }
        }

        static void Remove(GameObject gameObject)
        {
            objects.Remove(gameObject);
            foreach (var child in gameObject.transform.children)
            {
                Remove(child.gameObject);
            }
        }
    }
}
