// Stand-in for the Unity engine: the player loop. Calls the MonoBehaviour messages the scripts declare,
// runs coroutines, Invoke, the fixed steps and physics, deferred Destroy and scene loads.
// EngineLoop.Step is the stand-in's one entry for the host: it runs one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Stand-in only: components that the loop advances each frame (audio, animation, agents).</summary>
    internal interface ITicking
    {
        void Tick(float deltaTime);
    }

    public static class EngineLoop
    {
        /// <summary>Length of one frame in seconds before timeScale.</summary>
        public static float FrameStep = 0.02f;

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<(Object target, float time)> s_DestroyQueue = new List<(Object, float)>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<int, (string name, Action build)> s_Scenes = new Dictionary<int, (string, Action)>();
        static int s_SuppressAwake;
        static float s_FixedAccumulator;
        static int s_PendingScene = -1;
        static AsyncOperation s_PendingOperation;
        internal static bool InFixedStep;

        class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public float Time;
            public float Repeat;
        }

        /// <summary>Stand-in only: registers the builder that creates a scene's objects.</summary>
        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            s_Scenes[buildIndex] = (name, build);
        }

        public static bool QuitRequested { get; internal set; }

        internal static int SceneIndex(string name)
        {
            foreach (var kv in s_Scenes) if (kv.Value.name == name) return kv.Key;
            return -1;
        }

        internal static string SceneName(int index)
        {
            return s_Scenes.TryGetValue(index, out var s) ? s.name : null;
        }

        /// <summary>Stand-in only: destroys every object and clears the loop's state (for tests).</summary>
        public static void Reset()
        {
            foreach (var go in s_Objects.ToArray()) MarkDestroyed(go);
            s_Objects.Clear();
            s_DestroyQueue.Clear();
            s_Invokes.Clear();
            s_Scenes.Clear();
            s_PendingScene = -1;
            s_PendingOperation = null;
            s_FixedAccumulator = 0f;
            s_SuppressAwake = 0;
            QuitRequested = false;
            Time.ResetClock();
            Object.s_NextId = 1;
            SceneManager.s_Active = new Scene(-1, "");
            Input.ResetState();
        }

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (var go in s_Objects.ToArray()) if (!go.m_Destroyed && !go.m_IsAsset) yield return go;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in s_Objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.m_Components) if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.enabled) list.Add(mb);
            }
            return list;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            }
            s_Methods[(type, name)] = m;
            return m;
        }

        internal static bool Has(MonoBehaviour mb, string name) { return Method(mb.GetType(), name) != null; }

        /// <summary>Calls a message on a script; an exception is logged and the loop goes on, as in the engine.</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return null;
            try
            {
                var result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is System.Collections.IEnumerator routine && (name == "Start" || name == "Awake" || name == "OnLevelWasLoaded")) mb.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (s_SuppressAwake > 0) return;
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.m_OnEnabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (mb.m_OnEnabled)
            {
                mb.m_OnEnabled = false;
                Call(mb, "OnDisable");
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.m_Children.ToArray())
                foreach (var g in Subtree(child.gameObject)) yield return g;
        }

        /// <summary>Calls Awake and OnEnable on every active script of a tree that has just been built or cloned.</summary>
        internal static void ActivateTree(GameObject root)
        {
            foreach (var go in Subtree(root).ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.m_Components.ToArray()) if (c is MonoBehaviour mb) Activate(mb);
            }
        }

        internal static void SuppressAwake(bool on) { s_SuppressAwake += on ? 1 : -1; }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (s_SuppressAwake > 0) return;
            foreach (var g in Subtree(go).ToArray())
            {
                if (g != go && !g.m_ActiveSelf) continue;
                foreach (var c in g.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    if (active) Activate(mb);
                    else
                    {
                        Deactivate(mb);
                        mb.StopAllCoroutines();
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || s_SuppressAwake > 0 || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Activate(mb);
            else Deactivate(mb);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_DestroyQueue.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                var tree = Subtree(go).ToArray();
                foreach (var g in tree)
                    foreach (var c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb) { Deactivate(mb); mb.StopAllCoroutines(); }
                foreach (var g in tree)
                    foreach (var c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
                var parent = go.transform.m_Parent;
                if (parent != null) parent.m_Children.Remove(go.transform);
                foreach (var g in tree) MarkDestroyed(g);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Deactivate(mb);
                    mb.StopAllCoroutines();
                    if (mb.m_Awoken) Call(mb, "OnDestroy");
                }
                c.m_Destroyed = true;
                c.gameObject?.m_Components.Remove(c);
                s_Invokes.RemoveAll(i => i.Target == c);
            }
            else obj.m_Destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (var c in go.m_Components)
            {
                c.m_Destroyed = true;
                if (c is MonoBehaviour mb) mb.m_Coroutines.Clear();
            }
            s_Invokes.RemoveAll(i => i.Target.gameObject == go);
            go.m_Destroyed = true;
            s_Objects.Remove(go);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            s_Invokes.Add(new Invocation { Target = target, Method = method, Time = Time.time + time, Repeat = repeat });
        }

        internal static void RequestScene(int index, AsyncOperation op)
        {
            s_PendingScene = index;
            s_PendingOperation = op;
        }

        /// <summary>Stand-in only: loads a scene at once (the host's first scene).</summary>
        public static void LoadSceneNow(int index)
        {
            RequestScene(index, null);
            LoadPendingScene();
        }

        static void RunStarts()
        {
            foreach (var mb in Behaviours())
            {
                if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
                mb.m_Started = true;
                Call(mb, "Start");
            }
        }

        static void Broadcast(string message)
        {
            foreach (var mb in Behaviours())
            {
                if (mb.m_Destroyed || !mb.m_Started || !mb.isActiveAndEnabled) continue;
                if (Has(mb, message)) Call(mb, message);
            }
        }

        static void ResumeCoroutines(Coroutine.Wait phase)
        {
            foreach (var go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_Coroutines.Count == 0) continue;
                    foreach (var co in mb.m_Coroutines.ToArray()) if (co.Ready(phase)) co.Advance();
                }
            }
        }

        static void RunInvokes()
        {
            foreach (var inv in s_Invokes.ToArray())
            {
                if (inv.Time > Time.time || !s_Invokes.Contains(inv)) continue;
                if (inv.Target == null) { s_Invokes.Remove(inv); continue; }
                if (inv.Repeat > 0f) inv.Time += inv.Repeat;
                else s_Invokes.Remove(inv);
                if (inv.Target.isActiveAndEnabled || inv.Repeat <= 0f) Call(inv.Target, inv.Method);
            }
        }

        static void Tick(float dt)
        {
            foreach (var go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.m_Components.ToArray())
                    if (c is ITicking t && !c.m_Destroyed && (!(c is Behaviour b) || b.enabled)) t.Tick(dt);
            }
        }

        /// <summary>Stand-in only: runs one frame of the player loop.</summary>
        public static void Step()
        {
            // Each frame advances the clock by the same FrameStep, whereas the engine measures how
            // long the previous frame really took.
            Time.BeginFrame(FrameStep);
            s_FixedAccumulator += Time.deltaTime;
            while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0f)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                InFixedStep = true;
                RunStarts();
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                ResumeCoroutines(Coroutine.Wait.Fixed);
                InFixedStep = false;
            }
            Input.BeginFrame();
            RunStarts();
            Broadcast("Update");
            ResumeCoroutines(Coroutine.Wait.Frame);
            RunInvokes();
            Tick(Time.deltaTime);
            Broadcast("LateUpdate");
            // OnGUI runs once per frame here and gets no GUI event of its own; the engine calls it
            // once for each GUI event, so one frame can see several calls.
            Broadcast("OnGUI");
            // Every started, enabled script receives OnPostRender here; in the engine, only
            // scripts attached to a camera receive it, after that camera renders.
            Broadcast("OnPostRender");
            ResumeCoroutines(Coroutine.Wait.EndOfFrame);
            foreach (var d in s_DestroyQueue.ToArray())
            {
                if (d.time > Time.time) continue;
                s_DestroyQueue.Remove(d);
                DestroyNow(d.target);
            }
            LoadPendingScene();
        }

        /// <summary>Stand-in only: runs frames for the given number of seconds of game time.</summary>
        public static void Run(float seconds)
        {
            var frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameStep));
            for (var i = 0; i < frames && !QuitRequested; i++) Step();
        }

        static void LoadPendingScene()
        {
            if (s_PendingScene < 0) return;
            var index = s_PendingScene;
            var op = s_PendingOperation;
            s_PendingScene = -1;
            s_PendingOperation = null;
            foreach (var go in LiveObjects().ToArray())
                if (go.transform.parent == null && !go.m_DontDestroyOnLoad) DestroyNow(go);
            s_DestroyQueue.RemoveAll(d => d.target.m_Destroyed);
            SceneManager.s_Active = new Scene(index, SceneName(index));
            var before = new HashSet<GameObject>(s_Objects);
            s_SuppressAwake++;
            try
            {
                if (s_Scenes.TryGetValue(index, out var scene)) scene.build();
                else Debug.LogError("Scene with build index " + index + " couldn't be loaded");
            }
            finally
            {
                s_SuppressAwake--;
            }
            foreach (var go in s_Objects.ToArray())
                if (!before.Contains(go) && go.transform.parent == null && !go.m_Destroyed) ActivateTree(go);
            foreach (var mb in Behaviours().ToArray())
                if (Has(mb, "OnLevelWasLoaded")) Call(mb, "OnLevelWasLoaded", index);
            SceneManager.RaiseLoaded();
            if (op != null) op.Complete();
        }

        /// <summary>Application.Quit's part: OnApplicationQuit, then PlayerPrefs are written.</summary>
        internal static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            // Quitting here only sets the flag that ends Run, sends OnApplicationQuit and saves
            // the prefs; the engine then disables and destroys every object, but here no OnDisable
            // or OnDestroy follows.
            foreach (var mb in Behaviours().ToArray()) if (Has(mb, "OnApplicationQuit")) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }
}
