// Stand-in for the engine's object model: UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject and HideFlags. Objects live in memory only; a destroyed object
// compares equal to null; Instantiate deep-copies an object tree with its components' fields.
// The messages (Awake, OnEnable, Start, ...) are sent by Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each GameObject owns its own component list, with its transform first, and finds its parent
    /// and children through Transform. Destruction, activation changes, enabling and coroutines are
    /// passed on to Engine. A GameObject made while Engine.buildingTemplate is set is not
    /// registered with Engine.
    /// </summary>
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    public class Object
    {
        static int lastInstanceId;

        int instanceId = ++lastInstanceId;
        string objectName = "";
        internal bool isDestroyed;
        internal bool pendingDestroy;

        public string name { get { return GetName(); } set { SetName(value); } }

        public HideFlags hideFlags { get; set; }

        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        public int GetInstanceID() { return instanceId; }

        internal void NewIdentity()
        {
            instanceId = ++lastInstanceId;
            isDestroyed = false;
            pendingDestroy = false;
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
                return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return (object)o == null || o.isDestroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, true, position, rotation);
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        // Destroyed at the end of the current frame.
        public static void Destroy(Object obj)
        {
            if (obj)
                Engine.DestroyLater(obj);
        }

        public static void DestroyObject(Object obj) { Destroy(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (obj)
                Engine.DestroyNow(obj);
        }

        /// <summary>
        /// The engine moves target to a scene that is kept when another scene loads; this stub
        /// ignores target.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in Engine.FindObjects(typeof(T)))
                return (T)o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in Engine.FindObjects(typeof(T)))
                found.Add((T)o);
            return found.ToArray();
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // False for prefab templates loaded by Resources: not in the scene, no messages.
        internal bool live;
        internal bool activeCache;
        bool activeFlag = true;
        Transform tr;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            live = !Engine.buildingTemplate;
            // The engine gives a new GameObject a plain Transform. Here every GameObject gets a
            // RectTransform, so a cast of any transform to RectTransform succeeds.
            tr = new RectTransform();
            tr.go = this;
            components.Add(tr);
            if (live)
            {
                Engine.Register(this);
                activeCache = true;
            }
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; }
        public int layer { get; set; }
        public bool activeSelf { get { return activeFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeFlag)
                    return false;
                Transform p = tr.parentTransform;
                return p == null || p.go.activeInHierarchy;
            }
        }

        internal void SetActiveRaw(bool value) { activeFlag = value; }

        public void SetActive(bool value)
        {
            if (activeFlag == value)
                return;
            activeFlag = value;
            Engine.RefreshActive(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
                return tr;
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && GetComponent(t) == null)
                        AddComponent(t);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            if (live)
                Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T && !c.isDestroyed)
                    return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.isDestroyed)
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T && !c.isDestroyed)
                    found.Add((T)(object)c);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go.components)
                if (c is T && !c.isDestroyed)
                    found.Add((T)(object)c);
            foreach (Transform child in go.tr.children)
                Collect(child.go, includeInactive, found);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        internal override string GetName() { return go == null ? "" : go.name; }
        internal override void SetName(string value) { if (go != null) go.name = value; }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                    return;
                enabledFlag = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null)
                    Engine.EnabledChanged(mb);
            }
        }

        internal void SetEnabledRaw(bool value) { enabledFlag = value; }

        public bool isActiveAndEnabled { get { return enabledFlag && go != null && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;
        internal bool started;

        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
    }
}
