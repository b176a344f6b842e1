// Stand-in for the engine's rendering types (UnityEngine.Mesh, Material, Shader, Sprite, Texture,
// Texture2D, Font, Renderer, MeshRenderer, SpriteRenderer, TrailRenderer, MeshFilter, TextMesh,
// ParticleSystem, Graphics, Gradient, BoneWeight): they hold their values and draw nothing.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            if (source != null)
            {
                name = source.name;
                shader = source.shader;
                color = source.color;
                mainTexture = source.mainTexture;
            }
        }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        public void SetColor(string name, Color value)
        {
            if (name == "_Color")
                color = value;
        }
    }

    public class Sprite : Object
    {
        Texture2D tex;

        public Texture2D texture
        {
            get
            {
                if (tex == null)
                    tex = new Texture2D(1, 1);
                return tex;
            }
        }

        public Bounds bounds { get { return new Bounds(Vector3.zero, Vector3.one); } }
    }

    public class Font : Object
    {
    }

    public class Renderer : Component
    {
        Material mat;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        // Never null: a blank material is made on first use, as the engine does.
        public Material material
        {
            get
            {
                if (mat == null)
                    mat = new Material((Shader)null);
                return mat;
            }
            set { mat = value; }
        }

        public Material sharedMaterial { get { return material; } set { mat = value; } }

        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public void Clear() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class ParticleSystem : Component
    {
        bool playing = true;
        Color startColor = Color.white;

        public bool isPlaying { get { return playing; } }
        public bool isStopped { get { return !playing; } }

        public void Play() { playing = true; }
        public void Stop() { playing = false; }

        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem ps;

            internal MainModule(ParticleSystem ps)
            {
                this.ps = ps;
            }

            public MinMaxGradient startColor
            {
                get { return new MinMaxGradient(ps.startColor); }
                set { ps.startColor = value.color; }
            }
        }

        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }
    }

    public static class Graphics
    {
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys { get; set; } = new GradientColorKey[0];
        public GradientAlphaKey[] alphaKeys { get; set; } = new GradientAlphaKey[0];
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            color = col;
            this.time = time;
        }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    public struct BoneWeight
    {
        public int boneIndex0;
        public float weight0;
    }
}
