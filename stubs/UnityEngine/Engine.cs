// Plain stand-in for Unity's player, the host's side of the Unity stand-in: it registers and loads
// scenes, runs the life cycle and the frames, and holds keys down. Nothing renders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double next;
            public float rate;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake;
            public int frame;
        }

        const double epsilon = 1e-3;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static string pendingScene;
        internal static int suspend;
        internal static double now;
        static int frameCount;

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Replaces the scene: the builder sets the fields before any Awake runs, and Start runs
        /// before input can reach the new scene.
        /// </summary>
        public static void LoadScene(string name)
        {
            // The old scene's objects are only marked destroyed and none of their scripts gets
            // OnDestroy, unlike Unity, which sends it on unload.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.inScene = false;
            }
            objects.Clear();
            routines.Clear();
            timers.Clear();
            doomed.Clear();
            suspend++;
            scenes[name]();
            suspend--;
            foreach (GameObject go in objects.ToList())
            {
                if (go.transform.parent == null)
                {
                    Wake(go);
                }
            }
            StartAll();
        }

        /// <summary>
        /// Keeps an object out of the scene, as a prefab: Find does not see it and it gets no messages.
        /// </summary>
        public static void Prefab(GameObject go)
        {
            Remove(go, false);
        }

        public static void KeyDown(KeyCode key)
        {
            keys.Add(key);
        }

        public static GameObject Find(string path, bool includeInactive)
        {
            string[] parts = path.Split('/');
            foreach (GameObject go in objects)
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == parts[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0)
                {
                    return go;
                }
            }
            return null;
        }

        public static void Frame()
        {
            frameCount++;
            now += Time.deltaTime;
            Input.down.UnionWith(keys);
            keys.Clear();

            List<MonoBehaviour> list = StartAll();
            // FixedUpdate runs exactly once per frame, just before Update, unlike Unity, where it
            // follows its own fixed step and may run zero or several times in a frame.
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour mb in list)
                {
                    if (Runs(mb) && mb.started)
                    {
                        Call(mb, message);
                    }
                }
            }
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner.gameObject.inScene)
                {
                    routines.Remove(r);
                }
                else if (r.owner.gameObject.activeInHierarchy && r.frame < frameCount && now >= r.wake - epsilon)
                {
                    Step(r);
                }
            }
            foreach (Timer t in timers.ToList())
            {
                if (Runs(t.owner) && now >= t.next - epsilon)
                {
                    t.next += t.rate;
                    Call(t.owner, t.method);
                }
            }

            foreach (Object obj in doomed)
            {
                // Only GameObjects are removed. A component passed to Destroy stays attached in
                // this stub, unlike Unity, which removes it.
                GameObject go = obj as GameObject;
                if (go != null && go.inScene)
                {
                    Remove(go, true);
                    go.transform.parent = null;
                }
            }
            doomed.Clear();
            Input.down.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>
        /// Runs Start once on each running behaviour that has not started, before its first Update.
        /// </summary>
        static List<MonoBehaviour> StartAll()
        {
            List<MonoBehaviour> list = objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in list)
            {
                if (Runs(mb) && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            return list;
        }

        static bool Runs(MonoBehaviour mb)
        {
            return mb.enabled && mb.gameObject.inScene && mb.gameObject.activeInHierarchy;
        }

        static void Remove(GameObject go, bool destroy)
        {
            go.destroyed = destroy;
            go.inScene = false;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                Remove(child.gameObject, destroy);
            }
        }

        /// <summary>
        /// Copies an object with its components' fields and its children, as Instantiate does.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject go = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            go.tag = original.tag;
            go.active = original.active;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            go.transform.eulerAngles = original.transform.eulerAngles;
            go.transform.parent = parent;
            foreach (Component c in original.components)
            {
                if (!(c is Transform))
                {
                    go.Attach((Component)c.Copy());
                }
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, go.transform);
            }
            return go;
        }

        /// <summary>
        /// Runs Awake on what has not woken yet, on an active object and its active children.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            if (suspend > 0 || !go.inScene || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                Awake(mb);
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Wake(child.gameObject);
            }
        }

        static void Awake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        /// <summary>
        /// Calls a message method by name, private ones too; an exception is printed and play goes on.
        /// </summary>
        internal static object Call(MonoBehaviour mb, string name, object value = null)
        {
            Tuple<Type, string> key = Tuple.Create(mb.GetType(), name);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                method = methods[key] = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (body != null)
            {
                Routine r = new Routine { owner = owner, body = body };
                routines.Add(r);
                Step(r);
            }
        }

        static void Step(Routine r)
        {
            r.frame = frameCount;
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.wake = now + (wait == null ? 0 : wait.seconds);
        }
    }
}
