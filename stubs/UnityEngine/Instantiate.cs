// Stand-in for the engine's Object.Instantiate copy: the object tree is copied with each
// component's fields; fields that refer to objects inside the copied tree (also in arrays and
// lists) point to the copies, event objects start empty, other values are shared. The copy is
// put in the scene at once (Awake/OnEnable now, Start on the next frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Clone works in a set order: CopyTree makes the new GameObjects and components while
    /// Engine.buildingTemplate is set, so they are not yet live, and maps each source object to its
    /// copy; CopyFields then fills every copied component through that map; only after that is the
    /// copy named, parented, posed and made live.
    /// </summary>
    internal static class Cloner
    {
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject;
            if (srcRoot == null && original is Component)
                srcRoot = ((Component)original).go;
            if (srcRoot == null)
            {
                Object asset = (Object)memberwiseClone.Invoke(original, null);
                asset.NewIdentity();
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject copy;
            Engine.buildingTemplate = true;
            try
            {
                copy = CopyTree(srcRoot, map);
            }
            finally
            {
                Engine.buildingTemplate = false;
            }
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            copy.name = srcRoot.name + "(Clone)";
            Transform t = copy.transform;
            if (parent != null)
                t.SetParent(parent, false);
            if (setPose)
            {
                t.position = position;
                t.rotation = rotation;
            }
            Engine.MakeLive(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name);
            map[src] = dst;
            dst.SetActiveRaw(src.activeSelf);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.hideFlags = src.hideFlags;
            Transform st = src.transform;
            Transform dt = dst.transform;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            RectTransform srt = st as RectTransform;
            RectTransform drt = dt as RectTransform;
            if (srt != null && drt != null)
                drt.sizeDelta = srt.sizeDelta;
            map[st] = dt;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.isDestroyed)
                    continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = dst;
                dst.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in st.children)
            {
                if (child.go.isDestroyed)
                    continue;
                GameObject cc = CopyTree(child.go, map);
                cc.transform.parentTransform = dt;
                dt.children.Add(cc.transform);
            }
            return dst;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object);
        }

        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            // The engine copies only serialised fields and gives the copy its own serialised lists
            // and arrays of plain data. Here every non-constant field declared below the engine
            // base classes is copied, private ones included, and lists of plain values are shared.
            for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral)
                        continue;
                    f.SetValue(dst, MapValue(f.GetValue(src), map));
                }
            }
            Behaviour sb = src as Behaviour;
            if (sb != null)
                ((Behaviour)dst).SetEnabledRaw(sb.enabled);
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
                return null;
            Object o = value as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type type = value.GetType();
            if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                    dst.SetValue(MapValue(src.GetValue(i), map), i);
                return dst;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(type.GetGenericArguments()[0]))
            {
                IList src = (IList)value;
                IList dst = (IList)Activator.CreateInstance(type);
                foreach (object item in src)
                    dst.Add(MapValue(item, map));
                return dst;
            }
            // The engine keeps listeners set in the Inspector in the copy; here such an event
            // starts with none.
            if (IsEvent(type) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return value;
        }

        // The engine's serialised events: the copy gets no listeners added at run time.
        static bool IsEvent(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (t.Namespace == "UnityEngine.Events")
                    return true;
            return false;
        }

        sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object x, Object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }
    }
}
