// Stand-in for Unity: the player loop. It keeps the scene's objects and runs Awake, OnEnable, Start,
// FixedUpdate (every 0.02 s of scaled time), Update (60 frames a second), coroutines and Invoke in
// Unity's order, loads the scenes the host registered and sends the application's messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(float at, MonoBehaviour owner, Action action, string method)> scheduled = new List<(float, MonoBehaviour, Action, string)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool loading;
        static string pendingScene;
        static float fixedAccumulator, frameTime, fixedTime;

        /// <summary>Every exception a script threw; Unity logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static string ActiveScene { get; private set; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Takes a built object and its children out of the scene: it becomes a prefab that never runs.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (GameObject g in go.SelfAndDescendants().ToList())
            {
                g.isPrefab = true;
                objects.Remove(g);
            }
            return go;
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static bool IsLive(GameObject go) => !go.isPrefab && !go.destroyed && !loading;

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed).ToList();

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Destroys the last scene, builds the named one, wakes its objects in creation order, then starts them.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            // Every live root object is destroyed with its children; unlike Unity, nothing
            // survives the load the way DontDestroyOnLoad objects do there.
            foreach (GameObject go in LiveObjects().Where(g => g.transform.parent == null)) DestroyObject(go);
            objects.Clear();
            loading = true;
            scenes[name]();
            loading = false;
            ActiveScene = name;
            foreach (GameObject go in objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            }
            // The first frame starts the scene's scripts before any input reaches them.
            RunStarts();
        }

        /// <summary>Forgets the scene, timers and time, as a fresh start of the player does.</summary>
        public static void Reset()
        {
            foreach (GameObject go in LiveObjects().Where(g => g.transform.parent == null)) DestroyObject(go);
            objects.Clear();
            coroutines.Clear();
            scheduled.Clear();
            Errors.Clear();
            pendingScene = null;
            fixedAccumulator = frameTime = fixedTime = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Physics.Clear();
        }

        internal static void Activate(GameObject root)
        {
            if (IsLive(root) && root.activeInHierarchy) ActiveChanged(root, true);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (!IsLive(go)) return;
            if (go.transform.parent != null && !go.transform.parent.gameObject.activeInHierarchy) return;
            foreach (GameObject g in Subtree(go))
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (active)
                    {
                        Wake(b);
                    }
                    else if (b.awoken)
                    {
                        if (b.enabled) Call(b, "OnDisable");
                        foreach (Coroutine co in coroutines.Where(c => c.owner == b)) co.done = true;
                    }
                }
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
            {
                if (!child.gameObject.activeSelf) continue;
                foreach (GameObject g in Subtree(child.gameObject)) yield return g;
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void DestroyObject(GameObject go)
        {
            if (go.destroyed) return;
            if (IsLive(go) && go.activeInHierarchy) ActiveChanged(go, false);
            foreach (GameObject g in go.SelfAndDescendants().ToList())
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) if (b.awoken) Call(b, "OnDestroy");
                g.destroyed = true;
                objects.Remove(g);
            }
            go.transform.SetParent(null, true);
        }

        /// <summary>Calls a message method (public or not) by name, as Unity does; a missing one is skipped.</summary>
        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Debug.LogError(e.InnerException.ToString());
            }
        }

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
                if (found != null) break;
            }
            return methods[(type, name, argc)] = found;
        }

        static List<MonoBehaviour> Running() => objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList()
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();

        /// <summary>Sends an application message (OnApplicationPause, OnApplicationFocus, OnApplicationQuit) to every running script.</summary>
        public static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Running()) Call(b, message, args);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Errors.Add(e);
                    Debug.LogError(e.ToString());
                    break;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        co.stack.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        co.resumeAt = frameTime + wait.seconds;
                        return;
                    case Coroutine other:
                        co.waitFor = other;
                        co.resumeAt = frameTime + FrameTime / 2;
                        return;
                    // Any other yield, null included, resumes after the next frame's Update; Unity
                    // instead resumes WaitForFixedUpdate after the next physics step and
                    // WaitForEndOfFrame at the end of the current frame.
                    default:
                        co.resumeAt = frameTime + FrameTime / 2;
                        return;
                }
            }
            co.done = true;
        }

        internal static void Schedule(float delay, MonoBehaviour owner, Action action, string method = null) => scheduled.Add((frameTime + delay, owner, action, method));

        internal static void Unschedule(MonoBehaviour owner, string method) => scheduled.RemoveAll(s => s.owner == owner && s.method == method);

        /// <summary>Runs one frame of 1/60 s: Start, the fixed steps with physics, Update, Invoke and coroutines.</summary>
        public static void Frame()
        {
            // Every frame counts exactly 1/60 s scaled by timeScale, where Unity measures each
            // frame's real length and caps it with Time.maximumDeltaTime.
            float delta = FrameTime * Time.timeScale;
            RunStarts();
            fixedAccumulator += delta;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                fixedTime += Time.fixedDeltaTime;
                Time.time = fixedTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Running()) if (b.started) Call(b, "FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }
            frameTime += delta;
            Time.time = frameTime;
            Time.deltaTime = delta;
            foreach (MonoBehaviour b in Running()) if (b.started) Call(b, "Update");
            foreach (var item in scheduled.Where(s => s.at <= frameTime).ToList())
            {
                scheduled.Remove(item);
                if (!item.owner.gameObject.destroyed) item.action();
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner.gameObject.destroyed) co.done = true;
                if (co.done || co.resumeAt > frameTime || (co.waitFor != null && !co.waitFor.done)) continue;
                co.waitFor = null;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
            if (pendingScene != null) LoadScene(pendingScene);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Running())
            {
                if (b.started) continue;
                b.started = true;
                Call(b, "Start");
            }
        }

        /// <summary>Runs frames for that many seconds of real time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }
    }
}
