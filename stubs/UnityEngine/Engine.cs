// Engine stand-in: the player loop. It keeps the live objects, sends the script messages Unity
// sends (found by name, private too), runs coroutines, destroys at the end of the
// frame, loads scenes through the builders the host registers, and steps simulated time at a
// fixed rate. Namespace UnityEngine.StandIn is the host's side of the stand-in; Unity has no such API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> s_Async = new List<AsyncOperation>();
        static readonly Dictionary<string, KeyValuePair<int, Action>> s_Scenes = new Dictionary<string, KeyValuePair<int, Action>>();
        internal static bool s_Loading, s_Cloning, s_InFixed;
        static string s_PendingScene;
        static AsyncOperation s_PendingOp;
        internal static Scene s_Active;

        internal static float s_Time, s_DeltaTime, s_Realtime, s_TimeScale = 1f, s_FixedDelta = 0.02f;
        static float s_FixedAccum;
        internal static int s_Frame;

        /// <summary>Simulated seconds per frame.</summary>
        public static float FrameTime = 0.02f;
        /// <summary>Where PlayerPrefs and PreviewLabs.PlayerPrefs keep their files.</summary>
        public static string DataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
        /// <summary>The game's Resources folder.</summary>
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static TextWriter Out = Console.Out;
        public static bool QuitRequested { get; private set; }
        public static int FrameCount { get { return s_Frame; } }

        public static void RegisterScene(string name, int buildIndex, Action build) { s_Scenes[name] = new KeyValuePair<int, Action>(buildIndex, build); }

        public static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            Application.RaiseQuitting();
        }

        // ---------------------------------------------------------------- objects
        internal static void Register(GameObject go) { s_Objects.Add(go); }
        internal static List<GameObject> LiveObjects() { return new List<GameObject>(s_Objects); }
        internal static List<Object> LiveComponents(Type type)
        {
            var list = new List<Object>();
            foreach (var go in s_Objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.m_Components)
                        if (type.IsInstanceOfType(c)) list.Add(c);
            return list;
        }
        public static IEnumerable<GameObject> Objects { get { return LiveObjects(); } }

        /// <summary>Marks a hierarchy as a prefab asset: it takes no part in the scene, and Instantiate makes live copies of it.</summary>
        public static GameObject MakePrefab(GameObject root)
        {
            if (root.transform.m_Parent != null) root.transform.SetParent(null, false);
            MarkPrefab(root);
            return root;
        }
        static void MarkPrefab(GameObject go)
        {
            go.m_IsPrefab = true;
            s_Objects.Remove(go);
            foreach (var ch in go.transform.m_Children) MarkPrefab(ch.gameObject);
        }

        internal static void ComponentAdded(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null && !c.gameObject.m_IsPrefab) s_Behaviours.Add(mb);
            if (s_Loading || s_Cloning) return;
            if (c is Behaviour b && c.gameObject.activeInHierarchy) Awaken(b);
        }

        static void Awaken(Behaviour b)
        {
            if (b.m_Destroyed) return;
            var mb = b as MonoBehaviour;
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                if (mb != null) Call(mb, Messages.Of(mb).Awake);
            }
            if (b.enabled && !b.m_EnableCalled && b.gameObject.activeInHierarchy)
            {
                b.m_EnableCalled = true;
                if (mb != null) Call(mb, Messages.Of(mb).OnEnable);
            }
        }

        static void ActivateTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is Behaviour b && go.activeInHierarchy) Awaken(b);
            foreach (var ch in go.transform.m_Children.ToArray()) ActivateTree(ch.gameObject);
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (c is Behaviour b && b.m_EnableCalled)
                {
                    b.m_EnableCalled = false;
                    if (b is MonoBehaviour mb) Call(mb, Messages.Of(mb).OnDisable);
                }
                if (c is MonoBehaviour m) StopCoroutines(m, x => true);
            }
            foreach (var ch in go.transform.m_Children.ToArray())
                if (ch.gameObject.m_Active) DeactivateTree(ch.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (s_Loading || s_Cloning) return;
            bool now = go.activeInHierarchy;
            if (!was && now) ActivateTree(go);
            else if (was && !now) DeactivateTree(go);
        }

        internal static void ParentChanged(Transform t, bool was)
        {
            var p = t.m_Parent;
            if (p != null && p.gameObject.m_IsPrefab && !t.gameObject.m_IsPrefab) MarkPrefab(t.gameObject);
            ActiveChanged(t.gameObject, was);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (s_Loading || s_Cloning || !b.m_Awoken || b.m_GameObject == null || !b.gameObject.activeInHierarchy) return;
            var mb = b as MonoBehaviour;
            if (b.enabled && !b.m_EnableCalled)
            {
                b.m_EnableCalled = true;
                if (mb != null) Call(mb, Messages.Of(mb).OnEnable);
            }
            else if (!b.enabled && b.m_EnableCalled)
            {
                b.m_EnableCalled = false;
                if (mb != null) Call(mb, Messages.Of(mb).OnDisable);
            }
        }

        // ---------------------------------------------------------------- destroy
        internal static void Destroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, s_Time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) DeactivateTree(go);
                SendOnDestroy(go);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform here destroys its whole GameObject; Unity instead refuses
                // to destroy a Transform component and logs an error.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is Behaviour b && b.m_EnableCalled)
                {
                    b.m_EnableCalled = false;
                    if (b is MonoBehaviour mb0) Call(mb0, Messages.Of(mb0).OnDisable);
                }
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, x => true);
                    if (mb.m_Awoken) Call(mb, Messages.Of(mb).OnDestroy);
                }
                c.gameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else obj.m_Destroyed = true;
        }

        static void SendOnDestroy(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Awoken) Call(mb, Messages.Of(mb).OnDestroy);
            foreach (var ch in go.transform.m_Children.ToArray()) SendOnDestroy(ch.gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            s_Objects.Remove(go);
            foreach (var c in go.m_Components) c.m_Destroyed = true;
            foreach (var ch in go.transform.m_Children) MarkDestroyed(ch.gameObject);
        }

        // ---------------------------------------------------------------- scenes
        internal static void LoadScene(string name) { s_PendingScene = name; }
        internal static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation { sceneName = name };
            s_Async.Add(op);
            return op;
        }

        static void DoLoad(string name)
        {
            KeyValuePair<int, Action> scene;
            if (!s_Scenes.TryGetValue(name, out scene))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
            s_Active = new Scene(name, scene.Key);
            s_Loading = true;
            try { scene.Value(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { s_Loading = false; }
            foreach (var go in s_Objects.ToArray())
                if (go.transform.m_Parent == null) ActivateTree(go);
        }

        // ---------------------------------------------------------------- the frame
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            s_Frame++;
            s_Realtime += FrameTime;
            s_DeltaTime = FrameTime * s_TimeScale;
            s_Time += s_DeltaTime;

            if (s_PendingOp != null)
            {
                var op = s_PendingOp; s_PendingOp = null;
                DoLoad(op.sceneName);
                op.Finish();
            }
            if (s_PendingScene != null)
            {
                var name = s_PendingScene; s_PendingScene = null;
                DoLoad(name);
            }
            RunStarts();

            s_FixedAccum += s_DeltaTime;
            // There is no cap on fixed steps per frame here, so a large FrameTime or time scale
            // runs every step it owes; Unity caps this catch-up through Time.maximumDeltaTime.
            while (s_FixedAccum >= s_FixedDelta - 1e-5f)
            {
                s_FixedAccum -= s_FixedDelta;
                s_InFixed = true;
                foreach (var mb in Snapshot())
                    if (Runs(mb)) Call(mb, Messages.Of(mb).FixedUpdate);
                Rigidbody.Simulate(s_FixedDelta);
                s_InFixed = false;
            }

            foreach (var mb in Snapshot())
                if (Runs(mb)) Call(mb, Messages.Of(mb).Update);
            RunCoroutines();
            foreach (var mb in Snapshot())
                if (Runs(mb)) Call(mb, Messages.Of(mb).LateUpdate);
            foreach (var op in s_Async.ToArray()) StepAsync(op);
            ProcessDestroys();
        }

        static List<MonoBehaviour> Snapshot()
        {
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            return new List<MonoBehaviour>(s_Behaviours);
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_Started && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 4; pass++)
            {
                bool any = false;
                foreach (var mb in Snapshot())
                {
                    if (mb.m_Started || mb.m_Destroyed || !mb.m_Awoken || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                    mb.m_Started = true;
                    any = true;
                    var m = Messages.Of(mb).Start;
                    if (m == null) continue;
                    if (typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
                    {
                        IEnumerator e = null;
                        try { e = (IEnumerator)m.Invoke(mb, null); }
                        catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
                        if (e != null) StartCoroutine(mb, e, null);
                    }
                    else Call(mb, m);
                }
                if (!any) break;
            }
        }

        static void ProcessDestroys()
        {
            for (int i = 0; i < s_Destroys.Count; i++)
            {
                if (s_Destroys[i].Value > s_Time) continue;
                var obj = s_Destroys[i].Key;
                s_Destroys.RemoveAt(i--);
                DestroyNow(obj);
            }
        }

        static void StepAsync(AsyncOperation op)
        {
            // Progress climbs by 0.3 a frame (0.3, 0.6, 0.9) rather than tracking real loading. As
            // in Unity, it holds at 0.9 while allowSceneActivation is false.
            if (op.progress < 0.9f) op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
            else if (op.allowSceneActivation && s_PendingOp == null)
            {
                s_Async.Remove(op);
                s_PendingOp = op;
            }
        }

        internal static void Call(MonoBehaviour mb, MethodInfo m)
        {
            if (m == null) return;
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        // ---------------------------------------------------------------- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            // A null routine is logged and handed back as an already finished Coroutine here,
            // whereas Unity's StartCoroutine throws for a null routine.
            if (routine == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return new Coroutine { done = true };
            }
            var c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var c in s_Coroutines) if (c.owner == owner && match(c)) c.done = true;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { c.done = true; Debug.LogException(e); return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.frame = s_Frame;
                c.wait = y;
                c.until = y is WaitForSeconds ws ? s_Time + ws.m_Seconds : 0f;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            var w = c.wait;
            if (w is WaitForSeconds) return s_Time >= c.until - 1e-5f;
            if (w is Coroutine other) return other.done;
            if (w is AsyncOperation op) return op.isDone;
            return c.frame < s_Frame;
        }

        static void RunCoroutines()
        {
            foreach (var c in s_Coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.m_Destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (Ready(c)) Step(c);
            }
            s_Coroutines.RemoveAll(c => c.done);
        }
    }

    /// <summary>The script messages a MonoBehaviour type declares, found by name like Unity does.</summary>
    internal sealed class Messages
    {
        static readonly Dictionary<Type, Messages> s_Cache = new Dictionary<Type, Messages>();
        public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy;

        public static Messages Of(MonoBehaviour mb)
        {
            if (mb.m_Messages != null) return mb.m_Messages;
            var t = mb.GetType();
            Messages m;
            if (!s_Cache.TryGetValue(t, out m))
            {
                m = new Messages
                {
                    Awake = FindMethod(t, "Awake", 0), OnEnable = FindMethod(t, "OnEnable", 0), Start = FindMethod(t, "Start", 0),
                    Update = FindMethod(t, "Update", 0), LateUpdate = FindMethod(t, "LateUpdate", 0), FixedUpdate = FindMethod(t, "FixedUpdate", 0),
                    OnDisable = FindMethod(t, "OnDisable", 0), OnDestroy = FindMethod(t, "OnDestroy", 0),
                };
                s_Cache[t] = m;
            }
            mb.m_Messages = m;
            return m;
        }

        /// <summary>The most derived instance method of that name and parameter count, whatever its visibility.</summary>
        public static MethodInfo FindMethod(Type t, string name, int parameters)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.IsAbstract) return m;
            return null;
        }
    }
}

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;
        internal float until;
        internal int frame;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public float progress { get; internal set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation { get; set; } = true;
        internal void Finish() { progress = 1f; isDone = true; }
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>The host's way to move the inputs that Input reads.</summary>
    public static class HostInput
    {
        public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0f, 0f); }
        public static void Axis(string name, float value) { Input.s_Axes[name] = value; }
        /// <summary>Pressed during the next frame and released during the one after.</summary>
        public static void Key(KeyCode key)
        {
            Input.s_Down[key] = Engine.FrameCount + 1;
            Input.s_Up[key] = Engine.FrameCount + 2;
        }
    }
}
