// Stand-in for the engine's physics as far as the scripts listen for it: colliders as components
// (sphere, box, capsule and mesh as plain overlap volumes from position and scale),
// OnCollisionEnter(Collision) sent once to both objects when two colliders begin to overlap (one of
// the two objects must carry a Rigidbody, as in the engine), Physics.OverlapSphere and LayerMask
// with a fixed table of layer names.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // Overlap volume as a sphere (centre, radius) or, for boxes, an axis-aligned box.
        internal virtual bool IsBox { get { return false; } }
        internal virtual float WorldRadius { get { return 0.5f * MaxScale; } }
        internal virtual Vector3 WorldCenter { get { return transform.position; } }
        internal virtual Vector3 WorldHalfSize { get { return Vector3.Scale(transform.lossyScale, Vector3.one) * 0.5f; } }

        internal float MaxScale
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        public Bounds bounds
        {
            get
            {
                if (IsBox)
                    return new Bounds(WorldCenter, WorldHalfSize * 2f);
                float r = WorldRadius;
                return new Bounds(WorldCenter, new Vector3(r, r, r) * 2f);
            }
        }

        internal static bool SphereBox(Vector3 center, float radius, Collider box)
        {
            Vector3 c = box.WorldCenter;
            Vector3 h = box.WorldHalfSize;
            float dx = Mathf.Max(Mathf.Abs(center.x - c.x) - Mathf.Abs(h.x), 0f);
            float dy = Mathf.Max(Mathf.Abs(center.y - c.y) - Mathf.Abs(h.y), 0f);
            float dz = Mathf.Max(Mathf.Abs(center.z - c.z) - Mathf.Abs(h.z), 0f);
            return dx * dx + dy * dy + dz * dz <= radius * radius;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override float WorldRadius { get { return radius * MaxScale; } }
        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        internal override float WorldRadius { get { return Mathf.Max(radius, height / 2f) * MaxScale; } }
        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool IsBox { get { return true; } }
        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal override Vector3 WorldHalfSize { get { return Vector3.Scale(transform.lossyScale, size) * 0.5f; } }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        /// <summary>
        /// The mesh is ignored here and the volume is the box of the transform's scale, whereas
        /// Unity tests against the mesh's own shape.
        /// </summary>
        internal override bool IsBox { get { return true; } }
    }

    public class PolygonCollider2D : Component
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }

    public class Collision
    {
        internal Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        internal static readonly HashSet<long> contacts = new HashSet<long>();

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Engine.colliders)
            {
                if (!Usable(c) || (layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                bool hit = c.IsBox ? Collider.SphereBox(position, radius, c) : (c.WorldCenter - position).sqrMagnitude <= (radius + c.WorldRadius) * (radius + c.WorldRadius);
                if (hit)
                    found.Add(c);
            }
            return found.ToArray();
        }

        static bool Usable(Collider c)
        {
            return !c.isDestroyed && c.enabled && c.go.activeCache;
        }

        sealed class Volume
        {
            public Collider c;
            public bool body;
            public bool box;
            public Vector3 center;
            public float radius;
            public Vector3 half;
        }

        static bool Overlap(Volume a, Volume b)
        {
            if (a.box && b.box)
            {
                Vector3 d = a.center - b.center;
                Vector3 s = a.half + b.half;
                return Mathf.Abs(d.x) <= Mathf.Abs(s.x) && Mathf.Abs(d.y) <= Mathf.Abs(s.y) && Mathf.Abs(d.z) <= Mathf.Abs(s.z);
            }
            if (a.box)
                return Collider.SphereBox(b.center, b.radius, a.c);
            if (b.box)
                return Collider.SphereBox(a.center, a.radius, b.c);
            float r = a.radius + b.radius;
            return (a.center - b.center).sqrMagnitude <= r * r;
        }

        // Called by Engine.Step after LateUpdate. Only pairs with a Rigidbody on one side count.
        internal static void Simulate()
        {
            List<Volume> all = new List<Volume>();
            List<int> bodies = new List<int>();
            foreach (Collider c in Engine.colliders)
            {
                if (!Usable(c))
                    continue;
                Volume v = new Volume { c = c, body = c.GetComponent<Rigidbody>() != null, box = c.IsBox, center = c.WorldCenter };
                if (v.box)
                    v.half = c.WorldHalfSize;
                else
                    v.radius = c.WorldRadius;
                if (v.body)
                    bodies.Add(all.Count);
                all.Add(v);
            }
            HashSet<long> now = new HashSet<long>();
            List<KeyValuePair<Collider, Collider>> begun = new List<KeyValuePair<Collider, Collider>>();
            foreach (int i in bodies)
            {
                Volume a = all[i];
                for (int j = 0; j < all.Count; j++)
                {
                    Volume b = all[j];
                    // isTrigger is not checked, so trigger pairs also get OnCollisionEnter here,
                    // whereas Unity sends OnTriggerEnter for them instead.
                    if (j == i || (b.body && j < i) || a.c.go == b.c.go || !Overlap(a, b))
                        continue;
                    long key = Key(a.c, b.c);
                    now.Add(key);
                    if (!contacts.Contains(key))
                        begun.Add(new KeyValuePair<Collider, Collider>(a.c, b.c));
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
            foreach (KeyValuePair<Collider, Collider> p in begun)
            {
                Send(p.Key, p.Value);
                Send(p.Value, p.Key);
            }
        }

        static long Key(Collider a, Collider b)
        {
            int x = a.GetInstanceID();
            int y = b.GetInstanceID();
            if (x > y)
            {
                int t = x;
                x = y;
                y = t;
            }
            return ((long)x << 32) | (uint)y;
        }

        static void Send(Collider self, Collider other)
        {
            if (self.isDestroyed || self.go.isDestroyed)
                return;
            Collision collision = new Collision(other);
            foreach (Component c in self.go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.isDestroyed && mb.awakened)
                    Engine.Send(mb, "OnCollisionEnter", collision);
            }
        }
    }

    public struct LayerMask
    {
        /// <summary>
        /// The layer names are fixed here, whereas Unity reads them from the project's tag and
        /// layer settings.
        /// </summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Player", "Prop", "Wall" };

        int mask;

        public int value { get { return mask; } set { mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.mask = intVal;
            return m;
        }

        public static int NameToLayer(string layerName)
        {
            return layerName == null ? -1 : System.Array.IndexOf(names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0)
                    m |= 1 << layer;
            }
            return m;
        }
    }
}
