// Stand-in for Unity's engine (not Unity): the host side that Unity itself would play. It keeps the
// scenes that the start program registers, the objects of the active scene and those kept across
// loads, and runs frames on a fixed 60-per-second clock: Start, Update, Invoke, coroutines,
// animators and tweens, then the end of the frame, where a requested scene load happens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame moves the clock by exactly 1/60 s, so 90 frames make 1.5 s, whereas Unity's
        /// frame time varies.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        const double Epsilon = 1e-6;

        sealed class Timer
        {
            public double due;
            public long order;
            public MonoBehaviour owner;
            public string method;
            public Action action;
        }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> sceneRoots = new List<GameObject>();
        static readonly List<GameObject> keptRoots = new List<GameObject>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Action> tickers = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static long timerOrder;
        static string pendingScene;

        public static int frameCount { get; private set; }
        public static double time => frameCount * (double)FrameTime;
        public static string activeScene { get; private set; } = "";
        public static bool quitRequested { get; internal set; }

        /// <summary>Objects kept across loads first, then the active scene's, as root objects.</summary>
        public static IEnumerable<GameObject> roots => keptRoots.Concat(sceneRoots).ToList();

        /// <summary>A fresh launch: no objects, no timers, the clock at 0 and every script's statics cleared.</summary>
        public static void Boot(string prefsFile, int width, int height, int seed)
        {
            foreach (GameObject root in roots)
                Destroy(root);
            sceneRoots.Clear();
            keptRoots.Clear();
            timers.Clear();
            coroutines.Clear();
            tickers.Clear();
            scenes.Clear();
            pendingScene = null;
            activeScene = "";
            frameCount = 0;
            quitRequested = false;
            Input.held.Clear();
            Input.EndFrame();
            foreach (Type type in typeof(Engine).Assembly.GetTypes().Where(t => typeof(MonoBehaviour).IsAssignableFrom(t)))
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                        field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            PlayerPrefs.Open(prefsFile);
            Screen.width = width;
            Screen.height = height;
            Random.InitState(seed);
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Loads a registered scene at once: builds it, then Awake and Start on its objects.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            // Unlike Unity's SceneManager.LoadScene, which finishes on the next frame, this call
            // destroys the old scene's objects and builds, wakes and starts the new ones at once;
            // only RequestLoad waits for the end of the frame in Step.
            foreach (GameObject root in sceneRoots.ToList())
                Destroy(root);
            sceneRoots.Clear();
            timers.RemoveAll(t => t.owner != null && t.owner.gameObject.destroyed);
            coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
            activeScene = name;
            build();
            foreach (GameObject root in sceneRoots.ToList())
                Wake(root);
            StartPending();
        }

        internal static void RequestLoad(string name) => pendingScene = name;

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Step()
        {
            frameCount++;
            StartPending();
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
            {
                if (!script.gameObject.destroyed && script.gameObject.activeInHierarchy)
                    Call(script, "Update");
            }
            foreach (Timer timer in timers.Where(t => t.due <= time + Epsilon).OrderBy(t => t.due).ThenBy(t => t.order).ToList())
            {
                if (!timers.Remove(timer))
                    continue;
                if (timer.owner == null || !timer.owner.gameObject.destroyed)
                    timer.action();
            }
            ResumeCoroutines(false);
            foreach (Animator animator in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Animator>()))
                animator.Tick();
            foreach (Action ticker in tickers.ToList())
                ticker();
            ResumeCoroutines(true);
            Input.EndFrame();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Runs the frames that fit in the given seconds, stopping early on Application.Quit.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !quitRequested; i++)
                Step();
        }

        /// <summary>Holds a key down during the next frame.</summary>
        public static void HoldKey(KeyCode key) => Input.held.Add(key);

        /// <summary>Runs the action on the next frame; for the service stand-ins.</summary>
        public static void Later(Action action) => Schedule(null, FrameTime / 2f, action);

        /// <summary>Makes an object that belongs to no scene, a template for Instantiate.</summary>
        public static GameObject Template(string name) => new GameObject(name, false, false);

        /// <summary>Runs the action on every frame after the scripts' updates; for the tween stand-in.</summary>
        public static void AddTicker(Action ticker)
        {
            if (!tickers.Contains(ticker))
                tickers.Add(ticker);
        }

        internal static bool IsLive(GameObject go)
        {
            GameObject root = go.transform.root.gameObject;
            return !root.destroyed && (sceneRoots.Contains(root) || keptRoots.Contains(root));
        }

        internal static void AddRoot(GameObject go)
        {
            if (!sceneRoots.Contains(go))
                sceneRoots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            sceneRoots.Remove(go);
            keptRoots.Remove(go);
        }

        internal static void Keep(GameObject root)
        {
            if (sceneRoots.Remove(root))
                keptRoots.Add(root);
        }

        internal static void Destroy(GameObject go)
        {
            go.destroyed = true;
            foreach (Transform child in go.transform.children)
                Destroy(child.gameObject);
        }

        static IEnumerable<GameObject> Subtree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Subtree(c.gameObject)));

        static List<GameObject> Live() => roots.SelectMany(Subtree).ToList();

        static List<MonoBehaviour> Scripts() =>
            Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Awake on every component of the object's active subtree that has not woken yet.</summary>
        internal static void Wake(GameObject go)
        {
            foreach (GameObject g in Subtree(go).ToList())
            {
                foreach (Component component in g.components.ToList())
                {
                    if (component.awoken || g.destroyed || !g.activeInHierarchy)
                        continue;
                    component.awoken = true;
                    if (component is MonoBehaviour script)
                        Call(script, "Awake");
                    else
                        component.OnWake();
                }
            }
        }

        static void StartPending()
        {
            foreach (MonoBehaviour script in Scripts().Where(s => s.awoken && !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Action action, string method = null) =>
            timers.Add(new Timer { due = time + delay, order = timerOrder++, owner = owner, method = method, action = action });

        internal static void Unschedule(MonoBehaviour owner, string method) =>
            timers.RemoveAll(t => t.owner == owner && t.method == method);

        /// <summary>Calls a method without parameters by name, as Unity's messages do; a missing one is skipped.</summary>
        internal static void Call(MonoBehaviour script, string methodName)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, methodName)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException?.ToString());
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            Advance(coroutine);
            return coroutine;
        }

        static void Advance(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
                return;
            // Only WaitForEndOfFrame is told apart here: any other yielded value, WaitForSeconds
            // or another Coroutine included, resumes on the next frame, whereas Unity waits out
            // the seconds or the nested coroutine.
            coroutine.endOfFrame = coroutine.routine.Current is WaitForEndOfFrame;
            coroutine.frame = frameCount;
            coroutines.Add(coroutine);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in coroutines.Where(c => c.endOfFrame == endOfFrame && (endOfFrame || c.frame < frameCount)).ToList())
            {
                coroutines.Remove(coroutine);
                if (!coroutine.owner.gameObject.destroyed)
                    Advance(coroutine);
            }
        }
    }
}
