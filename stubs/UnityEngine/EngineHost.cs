// Stands in for the Unity engine (not Unity's code): the player loop that Unity runs, driven by
// the host program. Load wakes the scene; each Frame runs Start, Update, Animator time, due
// Invokes, coroutines, trigger contacts and delayed Destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop the host drives.
    /// </summary>
    public static class EngineHost
    {
        /// <summary>
        /// Game time that one frame takes.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double now;
        static bool loaded;
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly List<(GameObject target, double due)> destroys = new List<(GameObject, double)>();
        static readonly HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        /// <summary>
        /// Every object in the scene, in creation order.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        /// <summary>
        /// Loads the scene: Awake and OnEnable of every active object, in creation order.
        /// </summary>
        public static void Load()
        {
            loaded = true;
            foreach (GameObject go in objects.ToList())
                WakeObject(go);
        }

        /// <summary>
        /// Runs the frames for that much game time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--)
                Frame();
        }

        /// <summary>
        /// Runs one frame.
        /// </summary>
        public static void Frame()
        {
            now += FrameTime;
            Input.NextFrame();
            List<MonoBehaviour> behaviours = Live<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && b.enabled && IsLive(b)))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && b.enabled && IsLive(b)))
                behaviour.Send("Update");
            foreach (Animator animator in Live<Animator>().ToList())
                animator.Advance(FrameTime);
            RunInvokes();
            RunCoroutines();
            RunTriggers();
            foreach (var pending in destroys.Where(d => d.due <= now + 1e-6).ToList())
            {
                destroys.Remove(pending);
                Object.Destroy(pending.target);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!loaded || !WakeObject(go))
                return;
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeInHierarchy)
                    Activate(child.gameObject);
            }
        }

        /// <summary>
        /// Awake once, then OnEnable, for each behaviour; stops when a callback deactivates the object.
        /// </summary>
        static bool WakeObject(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!go.activeInHierarchy)
                    return false;
                Wake(behaviour);
            }
            return go.activeInHierarchy;
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!loaded)
                return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                behaviour.Send("Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                behaviour.Send("OnEnable");
        }

        static bool IsLive(Component component)
        {
            return component.gameObject.activeInHierarchy;
        }

        static IEnumerable<T> Live<T>()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>());
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add((owner, method, now + delay));
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && i.method == method);
        }

        internal static void DestroyLater(GameObject target, float delay)
        {
            destroys.Add((target, now + delay));
        }

        /// <summary>
        /// Due calls run in order of their time, the disabled behaviours' too.
        /// </summary>
        static void RunInvokes()
        {
            while (true)
            {
                var due = invokes.Where(i => i.due <= now + 1e-6).OrderBy(i => i.due).FirstOrDefault();
                if (due.owner == null)
                    return;
                invokes.Remove(due);
                if (!due.owner.gameObject.destroyed)
                    due.owner.Send(due.method);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Step((owner, routine, now));
        }

        static void RunCoroutines()
        {
            foreach (var coroutine in coroutines.Where(c => c.due <= now + 1e-6).ToList())
            {
                coroutines.Remove(coroutine);
                if (!coroutine.owner.gameObject.destroyed)
                    Step(coroutine);
            }
        }

        /// <summary>
        /// Runs a routine to its next yield: null waits a frame, WaitForSeconds waits game time.
        /// </summary>
        static void Step((MonoBehaviour owner, IEnumerator routine, double due) coroutine)
        {
            if (!coroutine.routine.MoveNext())
                return;
            double wait = coroutine.routine.Current is WaitForSeconds seconds ? seconds.seconds : FrameTime / 2;
            coroutines.Add((coroutine.owner, coroutine.routine, now + wait));
        }

        /// <summary>
        /// OnTriggerEnter and OnTriggerExit on the behaviours of a collider's object when its box
        /// starts and stops overlapping another active one.
        /// </summary>
        static void RunTriggers()
        {
            List<BoxCollider> colliders = Live<BoxCollider>().ToList();
            contacts.RemoveWhere(c => !IsLive(c.Item1) || !IsLive(c.Item2));
            foreach (BoxCollider own in colliders)
            {
                List<MonoBehaviour> listeners = own.gameObject.components.OfType<MonoBehaviour>()
                    .Where(b => b.Has("OnTriggerEnter") || b.Has("OnTriggerExit")).ToList();
                if (listeners.Count == 0)
                    continue;
                foreach (BoxCollider other in colliders.Where(c => c != own))
                {
                    bool touching = own.Overlaps(other);
                    if (touching == contacts.Contains((own, other)))
                        continue;
                    if (touching)
                        contacts.Add((own, other));
                    else
                        contacts.Remove((own, other));
                    foreach (MonoBehaviour listener in listeners.Where(IsLive))
                        listener.Send(touching ? "OnTriggerEnter" : "OnTriggerExit", other);
                }
            }
        }
    }
}
