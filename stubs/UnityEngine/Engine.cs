// Stand-in for the Unity engine's frame loop and 2D trigger physics: the part of the engine that runs the scripts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<(MonoBehaviour owner, IEnumerator routine, float time)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        internal static string sceneToLoad;

        public static void Run(float seconds)
        {
            for (int i = 0; i < (int)System.Math.Round(seconds * 60); i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            // Every frame lasts exactly one sixtieth of a second here, unlike Unity, which
            // measures the real time between frames.
            Time.deltaTime = 1 / 60f;
            Time.time += Time.deltaTime;
            while (ForEach(m => !m.awoke, m => { m.awoke = true; m.Call("Awake"); }) | ForEach(m => m.enabled && !m.started, m => { m.started = true; m.Call("Start"); }))
            {
            }
            foreach (AudioSource a in components.OfType<AudioSource>().Where(a => a.playOnAwake))
            {
                a.playOnAwake = false;
                a.Play();
            }
            ForEach(m => m.enabled && m.started, m => m.Call("Update"));
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (!i.target.destroyed)
                    i.target.Call(i.method);
            }
            foreach (var c in coroutines.ToList())
            {
                coroutines.Remove(c);
                if (c.owner.gameObject.activeInHierarchy && !c.owner.destroyed)
                {
                    if (c.time > Time.time || c.routine.Current is WWW www && !www.isDone)
                        coroutines.Add(c);
                    else
                        Resume(c.owner, c.routine);
                }
            }
            ForEach(m => m.enabled && m.started, m => m.Call("LateUpdate"));
            Physics();
            if (sceneToLoad != null)
            {
                SceneManager.LoadScene(sceneToLoad);
            }
        }

        static bool ForEach(System.Func<MonoBehaviour, bool> when, System.Action<MonoBehaviour> call)
        {
            bool called = false;
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
            {
                if (m.gameObject.activeInHierarchy && !m.destroyed && when(m))
                {
                    called = true;
                    call(m);
                }
            }
            return called;
        }

        // As in the engine, a coroutine that throws is reported and ends there.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                    return;
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Exception in a coroutine of " + owner.GetType().Name + ": " + e);
                return;
            }
            coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static void Physics()
        {
            // Each collider is treated as a circle of its Radius times the x of its lossy scale,
            // unlike Unity, which tests the collider's real shape.
            var live = components.OfType<Collider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy)
                .Select(c => (collider: c, body: c.attachedRigidbody, centre: (Vector2)c.transform.position, radius: c.Radius * Mathf.Abs(c.transform.lossyScale.x))).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    var a = live[i];
                    var b = live[j];
                    if ((a.body != null || b.body != null) && a.body != b.body && Vector2.Distance(a.centre, b.centre) <= a.radius + b.radius)
                        now.Add((a.collider, b.collider));
                }
            }
            foreach (var pair in now)
            {
                Send(pair, contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            foreach (var pair in contacts.Where(p => !now.Contains(p)))
            {
                Send(pair, "OnTriggerExit2D");
            }
            contacts = now;
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            foreach ((Collider2D self, Collider2D other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (m.gameObject.activeInHierarchy)
                        m.Call(message, other);
                }
            }
        }

        internal static void Remove(GameObject go)
        {
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                components.Remove(c);
            }
            foreach (Transform child in go.transform)
            {
                Remove(child.gameObject);
            }
        }

        internal static void Clear()
        {
            objects.Clear();
            components.Clear();
            invokes.Clear();
            coroutines.Clear();
            contacts.Clear();
            sceneToLoad = null;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Input
    {
        public static bool mouseHeld;
        public static Vector3 mousePosition;

        public static bool GetMouseButton(int button)
        {
            // The button number is ignored: any button reports the one mouseHeld flag, unlike
            // Unity, which tracks each button.
            return mouseHeld;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
