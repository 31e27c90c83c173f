// Stands in for the Unity engine: the frame loop, contacts, coroutines and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's part that the example drives: scenes are registered by name, frames run on request.</summary>
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static string scene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<Object> doomed = new HashSet<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static string pendingScene;
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int dueFrame;
        }

        public static void RegisterScene(string name, Action build) => builders[name] = build;

        /// <summary>A GameObject that is not live: it gets no messages and no Find returns it.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>Live objects active in the hierarchy, in creation order.</summary>
        public static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy).ToList();

        public static void Frame()
        {
            frame++;
            for (var more = true; more;)
            {
                more = false;
                foreach (var script in Scripts().Where(s => !s.started && s.gameObject.activeInHierarchy))
                {
                    more = script.started = true;
                    // Here Awake and Start run back to back for each script. Unity instead runs
                    // every Awake of a loaded scene before any Start.
                    Send(script, "Awake");
                    Send(script, "Start");
                }
            }
            SendAll("FixedUpdate");
            Contacts();
            SendAll("Update");
            foreach (var routine in routines.Where(r => r.dueFrame <= frame).ToList())
                if (routines.Contains(routine))
                    Step(routine);
            SendAll("LateUpdate");
            foreach (var obj in doomed.ToList())
            {
                if (obj is GameObject gameObject)
                    Remove(gameObject);
                else if (obj is Component component)
                    component.gameObject.components.Remove(component);
            }
            doomed.Clear();
            // Coroutines end only when their script or object is removed. Deactivating the object
            // does not stop them here, unlike in Unity.
            routines.RemoveAll(r => !r.owner.gameObject.live || !r.owner.gameObject.components.Contains(r.owner));
            if (pendingScene != null)
            {
                scene = pendingScene;
                pendingScene = null;
                objects.ForEach(o => o.live = false);
                objects.Clear();
                routines.Clear();
                touching.Clear();
                builders[scene]();
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            try
            {
                if (routine.steps.MoveNext())
                {
                    // A WaitForSeconds resumes after a whole number of 0.02 s frames, for example
                    // 150 frames for 3 s, rather than on Unity's scaled clock.
                    var wait = routine.steps.Current is WaitForSeconds w ? (int)Math.Ceiling(w.seconds / frameTime - 1e-4) : 1;
                    routine.dueFrame = frame + Math.Max(1, wait);
                    return;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
            routines.Remove(routine);
        }

        private static void Remove(GameObject gameObject)
        {
            gameObject.live = false;
            objects.Remove(gameObject);
            gameObject.transform.children.ForEach(c => Remove(c.gameObject));
        }

        private static List<MonoBehaviour> Scripts() => Active().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        private static void SendAll(string message)
        {
            foreach (var script in Scripts())
                if (script.gameObject.live && script.gameObject.activeInHierarchy)
                    Send(script, message);
        }

        private static void Send(MonoBehaviour script, string message, object argument = null)
        {
            var key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>Colliders touch while |dx| &lt; 1 and |dy| &lt; 1, when one side has a Rigidbody2D.</summary>
        private static void Contacts()
        {
            var colliders = Active().Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            var bodies = colliders.Select(c => c.GetComponent<Rigidbody2D>() != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (var i = 0; i < colliders.Count; i++)
                for (var j = 0; bodies[i] && j < colliders.Count; j++)
                {
                    var delta = colliders[i].transform.position - colliders[j].transform.position;
                    if (i == j || j < i && bodies[j] || Math.Abs(delta.x) >= 1 || Math.Abs(delta.y) >= 1)
                        continue;
                    var (a, b) = i < j ? (colliders[i], colliders[j]) : (colliders[j], colliders[i]);
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        Tell(a, "OnTriggerStay2D", b);
                        Tell(b, "OnTriggerStay2D", a);
                    }
                    else
                    {
                        // Both the collision and the trigger enter message go to both sides, and
                        // no exit message is ever sent. Unity chooses trigger or collision
                        // messages by isTrigger and also reports exits.
                        Tell(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        Tell(a, "OnTriggerEnter2D", b);
                        Tell(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                        Tell(b, "OnTriggerEnter2D", a);
                    }
                }
            touching = now;
        }

        private static void Tell(Component side, string message, object argument)
        {
            foreach (var script in side.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(script, message, argument);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Stands in for the Unity engine's scene manager: the load happens at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
