// Stands in for the Unity engine: the scene, its frame loop, input, time, logging and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static int frameCount;
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        // one frame: Start, Update, trigger contacts, animation ends, then the destroyed objects leave
        public static void Frame()
        {
            frameCount++;
            var live = objects.FindAll(o => o.activeSelf);
            live.ForEach(o => Send(o, "Start"));
            live.ForEach(o => Send(o, "Update"));

            live = objects.FindAll(o => o.activeSelf);
            var colliders = live.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders)
            {
                foreach (var b in colliders)
                {
                    // Overlapping circles trigger here with no Rigidbody2D or isTrigger; Unity
                    // needs a Rigidbody2D on one of the pair and a trigger collider.
                    if (a != b && Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius
                        && touching.Add((a, b)) && !contacts.Contains((a, b)))
                    {
                        Send(a.gameObject, "OnTriggerEnter2D", b);
                    }
                }
            }
            contacts = touching;

            foreach (var o in live)
            {
                var animation = o.GetComponent<Animation>();
                if (animation != null && ++animation.frame == animation.length)
                {
                    Send(o, animation.endEvent);
                }
            }
            objects.RemoveAll(o => o.destroyed);
        }

        // calls the message on each script of the object that has it; Start once a script
        static void Send(GameObject o, string message, params object[] args)
        {
            foreach (var script in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (!o.activeSelf || message == "Start" && !started.Add(script))
                {
                    continue;
                }
                try
                {
                    script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                }
            }
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            Engine.objects.Clear();
            Engine.scenes[name]();
        }
    }

    // set by the host for each frame
    public static class Input
    {
        public static bool mouseButton;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;

        /// <summary>
        /// Only button 0 can be down in this stub; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseButton;
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Time
    {
        /// <summary>
        /// Every frame counts as 1/60 s here, while Unity's deltaTime is the measured time of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
