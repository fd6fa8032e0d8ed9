// Stand-in for the Unity engine, not the engine: the player loop that holds the scene and sends
// the scripts their messages, frame by frame. No rendering; the only physics is a one-unit touch.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> routines = new();
        private static readonly List<(Object target, float at)> destroys = new();
        private static readonly HashSet<(GameObject, GameObject)> touching = new();
        private static float time;
        private static int frame;

        // Replaces any earlier scene; every Awake comes before any Start.
        public static void Load(params GameObject[] objects)
        {
            scene.Clear();
            routines.Clear();
            destroys.Clear();
            touching.Clear();
            time = 0f;
            frame = 0;
            scene.AddRange(objects);
            foreach (GameObject o in objects)
            {
                Send(o, "Awake");
            }
        }

        public static void Frame(float deltaTime, string typed)
        {
            time += deltaTime;
            frame++;
            Time.deltaTime = deltaTime;
            Input.inputString = typed;
            Input.anyKeyDown = typed.Length > 0;

            // Objects made during this frame get their Start and Update from the next one.
            List<MonoBehaviour> behaviours = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours)
            {
                Call(b, "Update");
            }

            foreach (var r in routines.Where(r => r.frame < frame && r.at <= time).ToList())
            {
                routines.Remove(r);
                Run(r.owner, r.routine);
            }

            List<GameObject> bodies = scene.Where(o => o.GetComponent<Collider2D>() != null).ToList();
            for (int i = 0; i < bodies.Count; i++)
            {
                for (int j = i + 1; j < bodies.Count; j++)
                {
                    GameObject a = bodies[i], b = bodies[j];
                    if (Vector3.Distance(a.transform.position, b.transform.position) > 1f)
                    {
                        touching.Remove((a, b));
                    }
                    else if (touching.Add((a, b)))
                    {
                        Send(a, "OnTriggerEnter2D", b.GetComponent<Collider2D>());
                        Send(b, "OnTriggerEnter2D", a.GetComponent<Collider2D>());
                    }
                }
            }

            foreach (var d in destroys.Where(d => d.at <= time).ToList())
            {
                destroys.Remove(d);
                if (d.target is GameObject o && scene.Remove(o))
                {
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                    routines.RemoveAll(r => r.owner.gameObject == o);
                }
            }
        }

        internal static void Add(GameObject o)
        {
            scene.Add(o);
            Send(o, "Awake");
        }

        internal static void Destroy(Object target, float t) => destroys.Add((target, time + t));

        // Runs the coroutine up to its next yield; a yielded null waits one frame.
        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f), frame));
            }
        }

        private static void Send(GameObject o, string message, params object[] args)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>())
            {
                Call(b, message, args);
            }
        }

        // Messages go by name to private or public methods, as Unity sends them.
        private static void Call(MonoBehaviour b, string message, params object[] args) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
