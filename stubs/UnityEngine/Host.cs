// Engine stand-in: the host side of the Unity player (frame loop, life cycle, destroys, scenes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Host
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        private static readonly List<KeyValuePair<Object, float>> _timedDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), (MethodInfo, MethodInfo)> _methods = new Dictionary<(Type, string), (MethodInfo, MethodInfo)>();
        private static Touch[] _nextTouches;
        private static float _fixedAccumulator;
        private static string _dataPath;
        internal static string pendingScene;
        internal static string activeScene = "";

        /// <summary>
        /// The touches Input serves in the current frame.
        /// </summary>
        internal static Touch[] CurrentTouches = new Touch[0];

        public static TextWriter Log { get; set; } = Console.Out;

        public static string DataPath
        {
            get { return _dataPath; }
            set
            {
                _dataPath = value;
                Directory.CreateDirectory(value);
                PlayerPrefs.Load();
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        public static void Touches(params Touch[] touches) => _nextTouches = touches;

        #region FRAME

        public static void RunFrame(float seconds)
        {
            CurrentTouches = _nextTouches ?? new Touch[0];
            _nextTouches = null;
            Time.frameCount++;
            float scaled = seconds * Time.timeScale;
            Time.time += scaled;
            Time.deltaTime = scaled;
            StartPending();
            _fixedAccumulator += scaled;
            // Unity caps the catch-up with Time.maximumDeltaTime, but here one long frame runs as
            // many fixed steps as the accumulated time allows.
            while (_fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0f)
            {
                _fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Call("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                RunCoroutines(false, true);
            }
            Time.deltaTime = scaled;
            StartPending();
            Call("Update");
            RunCoroutines(false, false);
            RunInvokes();
            Call("LateUpdate");
            foreach (var source in Live<AudioSource>())
            {
                source.Advance(seconds);
            }
            RunCoroutines(true, false);
            DestroyPending();
            LoadPendingScene();
            CurrentTouches = new Touch[0];
        }

        private static void StartPending()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.started && b.awake && b.enabled && b.gameObject.IsLive && !b.destroyed && !PendingDestroy(b))
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            }
        }

        private static void Call(string message)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                if (b.started && b.enabled && !b.destroyed && b.gameObject.IsLive)
                {
                    Send(b, message, null);
                }
            }
        }

        private static void RunCoroutines(bool end, bool fixedStep)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.IsLive)
                {
                    c.done = true;
                }
                if (!c.done && c.Ready(end, fixedStep))
                {
                    try
                    {
                        c.Step();
                    }
                    catch (Exception e)
                    {
                        c.done = true;
                        Debug.LogException(e);
                    }
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        private static void RunInvokes()
        {
            foreach (var timer in invokes.ToList())
            {
                if (timer.owner.destroyed)
                {
                    invokes.Remove(timer);
                }
                else if (Time.time >= timer.at && invokes.Contains(timer))
                {
                    invokes.Remove(timer);
                    Send(timer.owner, timer.method, null);
                }
            }
        }

        private static void LoadPendingScene()
        {
            if (pendingScene == null)
            {
                return;
            }
            var name = pendingScene;
            pendingScene = null;
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.kept).ToList())
            {
                DestroyNow(go);
            }
            activeScene = name;
            _scenes[name]();
            SceneManager.RaiseSceneLoaded(name);
        }

        #endregion

        #region LIFE CYCLE

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            return components.OfType<T>().Where(c => !c.destroyed && c.gameObject.IsLive && (!(c is Behaviour b) || b.enabled)).ToList();
        }

        internal static void Wake(Component c)
        {
            c.awake = true;
            Send(c, "Awake", null);
            Enable(c);
        }

        internal static void Enable(Component c)
        {
            if (!c.enabledCalled && !c.destroyed && (!(c is Behaviour b) || b.enabled) && c.gameObject.activeInHierarchy)
            {
                c.enabledCalled = true;
                Send(c, "OnEnable", null);
            }
        }

        internal static void Disable(Component c)
        {
            if (c.enabledCalled)
            {
                c.enabledCalled = false;
                Send(c, "OnDisable", null);
            }
        }

        /// <summary>
        /// Called after the object's activeSelf or parent changed: wakes/enables or disables its tree.
        /// </summary>
        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now == was || go.destroyed)
            {
                return;
            }
            foreach (var g in GameObject.Tree(go, true).ToList())
            {
                foreach (var c in g.components.ToList())
                {
                    if (c.destroyed)
                    {
                        continue;
                    }
                    if (now && g.activeInHierarchy)
                    {
                        if (!c.awake)
                        {
                            Wake(c);
                        }
                        else
                        {
                            Enable(c);
                        }
                    }
                    else if (!now)
                    {
                        Disable(c);
                        (c as MonoBehaviour)?.StopAllCoroutines();
                    }
                }
            }
        }

        #endregion

        #region MESSAGES

        internal static (MethodInfo, MethodInfo) Method(Type type, string name)
        {
            if (!_methods.TryGetValue((type, name), out var found))
            {
                MethodInfo withArg = null, noArg = null;
                for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name)
                        {
                            continue;
                        }
                        int count = m.GetParameters().Length;
                        if (count == 1 && withArg == null)
                        {
                            withArg = m;
                        }
                        else if (count == 0 && noArg == null)
                        {
                            noArg = m;
                        }
                    }
                }
                _methods[(type, name)] = found = (withArg, noArg);
            }
            return found;
        }

        /// <summary>
        /// Calls a message by name (private too) with its parameter if it has one; exceptions are logged, as Unity does.
        /// </summary>
        internal static void Send(Component c, string message, object arg)
        {
            var (withArg, noArg) = Method(c.GetType(), message);
            try
            {
                if (withArg != null && (noArg == null || arg != null && withArg.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
                {
                    withArg.Invoke(c, new[] { arg });
                }
                else if (noArg != null)
                {
                    noArg.Invoke(c, null);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        #endregion

        #region DESTROY

        internal static void DestroyLater(Object obj, float at) => _timedDestroys.Add(new KeyValuePair<Object, float>(obj, at));

        private static bool PendingDestroy(Component c)
        {
            if (pendingDestroy.Contains(c))
            {
                return true;
            }
            for (var t = c.transform; t != null; t = t.parent)
            {
                if (pendingDestroy.Contains(t.gameObject))
                {
                    return true;
                }
            }
            return false;
        }

        private static void DestroyPending()
        {
            foreach (var due in _timedDestroys.Where(d => Time.time >= d.Value).ToList())
            {
                _timedDestroys.Remove(due);
                pendingDestroy.Add(due.Key);
            }
            while (pendingDestroy.Count > 0)
            {
                var obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                var all = GameObject.Tree(go, true).ToList();
                foreach (var c in all.SelectMany(g => g.components).ToList())
                {
                    Disable(c);
                }
                foreach (var c in all.SelectMany(g => g.components).ToList())
                {
                    DestroyComponent(c);
                }
                foreach (var g in all)
                {
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component component)
            {
                // Here a Transform is silently kept, where Unity reports an error on any attempt
                // to destroy one.
                if (!(component is Transform))
                {
                    Disable(component);
                    DestroyComponent(component);
                }
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c.awake && !c.destroyed)
            {
                Send(c, "OnDestroy", null);
            }
            c.destroyed = true;
            (c as MonoBehaviour)?.StopAllCoroutines();
            components.Remove(c);
        }

        #endregion

        #region RESET

        public static void Reset()
        {
            foreach (var go in objects.Where(g => g.transform.parent == null).ToList())
            {
                DestroyNow(go);
            }
            objects.Clear();
            components.Clear();
            pendingDestroy.Clear();
            _timedDestroys.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingScene = null;
            activeScene = "";
            _nextTouches = null;
            CurrentTouches = new Touch[0];
            _fixedAccumulator = 0f;
            Time.time = Time.deltaTime = Time.fixedTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
        }

        #endregion
    }
}
