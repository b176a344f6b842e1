// Stand-in for the engine's player loop (no such class exists in the engine's API): the host calls
// Engine.Step() once per frame of 1/60 s. It sends the MonoBehaviour messages (found by
// reflection, private or public), runs coroutines and Invoke calls, raises FrameTick for the other
// stand-ins, checks collisions and destroys objects at the end of the frame. A script exception is
// printed like the engine prints it and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Folder for the PlayerPrefs file and the default save file.
        public static string SaveFolder = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") is string s && s.Length > 0
            ? s : Path.Combine(Directory.GetCurrentDirectory(), "saves");
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
        public const float FrameTime = 1f / 60f;
        // Raised once each frame after Update, coroutines and invokes, before LateUpdate.
        public static event Action FrameTick;

        internal static bool buildingTemplate;
        static int holdDepth;
        static bool dirty;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();

        class Invocation
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double due;
        }

        // Runs one frame.
        public static void Step()
        {
            Time.frameCount++;
            // The clock moves by exactly FrameTime however long the host takes between calls,
            // whereas the engine advances it by the measured frame time.
            Time.now += FrameTime;
            Compact();
            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour mb in list)
            {
                if (Runnable(mb) && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in list)
                if (Runnable(mb) && mb.started)
                    Send(mb, "Update");
            RunCoroutines();
            RunInvokes();
            if (FrameTick != null)
            {
                foreach (Action a in FrameTick.GetInvocationList())
                {
                    try { a(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
            foreach (MonoBehaviour mb in list)
                if (Runnable(mb) && mb.started)
                    Send(mb, "LateUpdate");
            // Contacts are checked once a frame after LateUpdate, and no FixedUpdate is ever sent,
            // whereas the engine runs physics and its collision messages in a fixed-step loop
            // before Update.
            Physics.Simulate();
            while (pendingDestroy.Count > 0)
            {
                Object[] due = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in due)
                    DestroyNow(o);
            }
        }

        // OnApplicationQuit to every live MonoBehaviour.
        public static void Quit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.isDestroyed && mb.awakened)
                    Send(mb, "OnApplicationQuit");
        }

        // OnApplicationPause(paused) and OnApplicationFocus(!paused) to the active MonoBehaviours.
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.isDestroyed && mb.awakened && mb.go.activeCache)
                    Send(mb, "OnApplicationPause", paused);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.isDestroyed && mb.awakened && mb.go.activeCache)
                    Send(mb, "OnApplicationFocus", !paused);
        }

        // Runs build (which creates the scene's objects and wires their fields) with Awake and
        // OnEnable held back, then sends them to every active behaviour in creation order, as the
        // engine does when it loads a scene.
        public static void BuildScene(Action build)
        {
            holdDepth++;
            try
            {
                build();
            }
            finally
            {
                holdDepth--;
            }
            if (holdDepth > 0)
                return;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.isDestroyed && !mb.awakened && mb.go.activeCache)
                    Activate(mb);
        }

        // Forgets every object, coroutine and timer and restarts the clock (for tests that build
        // several scenes in one process). No messages are sent.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.isDestroyed = true;
                foreach (Component c in go.components)
                    c.isDestroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            cameras.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            Physics.contacts.Clear();
            Time.now = 0;
            Time.frameCount = 0;
            PlayerPrefs.Unload();
            Resources.UnloadAll();
        }

        static bool Runnable(MonoBehaviour mb)
        {
            return !mb.isDestroyed && mb.awakened && mb.enabled && mb.go.activeCache;
        }

        static void Compact()
        {
            if (!dirty)
                return;
            dirty = false;
            objects.RemoveAll(o => o.isDestroyed);
            behaviours.RemoveAll(o => o.isDestroyed);
            colliders.RemoveAll(o => o.isDestroyed);
            cameras.RemoveAll(o => o.isDestroyed);
        }

        // ---- object registry ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        static void Track(Component c)
        {
            if (c is MonoBehaviour)
                behaviours.Add((MonoBehaviour)c);
            else if (c is Collider)
                colliders.Add((Collider)c);
            else if (c is Camera)
                cameras.Add((Camera)c);
        }

        internal static void ComponentAdded(Component c)
        {
            Track(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && holdDepth == 0 && c.go.activeCache)
                Activate(mb);
        }

        // Makes a copied (template) tree part of the scene and sends Awake/OnEnable where active.
        internal static void MakeLive(GameObject root)
        {
            MarkLive(root);
            RefreshActive(root);
        }

        static void MarkLive(GameObject go)
        {
            go.live = true;
            go.activeCache = false;
            objects.Add(go);
            foreach (Component c in go.components)
                if (!(c is Transform))
                    Track(c);
            foreach (Transform child in go.transform.children)
                MarkLive(child.go);
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.isDestroyed || !go.activeCache)
                    continue;
                if (type.IsInstanceOfType(go))
                    yield return go;
                foreach (Component c in go.components.ToArray())
                    if (!c.isDestroyed && type.IsInstanceOfType(c))
                        yield return c;
            }
        }

        // ---- activation ----

        internal static void RefreshActive(GameObject go)
        {
            if (!go.live || go.isDestroyed)
                return;
            bool now = go.activeInHierarchy;
            if (now == go.activeCache)
                return;
            go.activeCache = now;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.isDestroyed)
                    continue;
                if (now)
                {
                    if (holdDepth == 0 && go.activeCache)
                        Activate(mb);
                }
                else
                {
                    Deactivate(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                RefreshActive(child.go);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awakened)
            {
                mb.awakened = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.isDestroyed && mb.go.activeCache)
                Send(mb, "OnEnable");
        }

        static void Deactivate(MonoBehaviour mb)
        {
            StopCoroutines(mb, c => true);
            if (mb.awakened && mb.enabled)
                Send(mb, "OnDisable");
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.go == null || !mb.go.live || mb.isDestroyed || !mb.go.activeCache || holdDepth > 0)
                return;
            if (mb.enabled)
                Activate(mb);
            else if (mb.awakened)
                Send(mb, "OnDisable");
        }

        // ---- destruction ----

        internal static void DestroyLater(Object obj)
        {
            if (obj.pendingDestroy)
                return;
            obj.pendingDestroy = true;
            pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.isDestroyed)
                return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                Transform p = go.transform.parentTransform;
                if (p != null)
                    p.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted.");
                    return;
                }
                DestroyComponent(comp);
                if (comp.go != null)
                    comp.go.components.Remove(comp);
            }
            else
            {
                obj.isDestroyed = true;
            }
            dirty = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                DestroyComponent(c);
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.go);
            go.isDestroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.isDestroyed)
                return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopCoroutines(mb, x => true);
                if (mb.awakened)
                {
                    if (mb.enabled && mb.go.activeCache)
                        Send(mb, "OnDisable");
                    Send(mb, "OnDestroy");
                }
            }
            c.isDestroyed = true;
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo best = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    int n = m.GetParameters().Length;
                    if (n == 0)
                        return m;
                    if (n == 1 && best == null)
                        best = m;
                }
                if (best != null)
                    return best;
            }
            return null;
        }

        static MethodInfo Message(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo m;
            if (!messageCache.TryGetValue(key, out m))
            {
                m = FindMethod(type, name);
                messageCache[key] = m;
            }
            return m;
        }

        internal static void Send(MonoBehaviour mb, string message, object arg = null)
        {
            MethodInfo m = Message(mb.GetType(), message);
            if (m == null)
                return;
            Call(mb, m, arg);
        }

        static void Call(MonoBehaviour mb, MethodInfo m, object arg)
        {
            object result;
            try
            {
                result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
                StartCoroutine(mb, routine, m.Name);
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (owner.isDestroyed || owner.go == null || !owner.go.live || !owner.go.activeCache)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, methodName);
            coroutines.Add(co);
            co.Advance();
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner && !co.done && match(co))
                    co.done = true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                    continue;
                if (co.owner.isDestroyed || !co.owner.go.activeCache)
                {
                    co.done = true;
                    continue;
                }
                co.Advance();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            MethodInfo m = FindMethod(owner.GetType(), methodName);
            if (m == null || m.GetParameters().Length != 0)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            invokes.Add(new Invocation { owner = owner, method = m, due = Time.now + time });
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.owner.isDestroyed)
                {
                    invokes.Remove(inv);
                    continue;
                }
                if (Time.now + 1E-06 < inv.due)
                    continue;
                invokes.Remove(inv);
                Call(inv.owner, inv.method, null);
            }
        }
    }
}
