// Stand-in for Unity's rendering holders (nothing is drawn): materials, textures, meshes, renderers, scene settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Known by name only.
    public class Shader : Object
    {
        internal Shader()
        {
        }
    }

    // Keeps colours and floats by property name.
    public class Material : Object
    {
        Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        Dictionary<string, float> m_floats = new Dictionary<string, float>();
        Vector2 m_offset;

        // A blank material (placeholders, a renderer with none).
        internal Material()
        {
        }

        public Material(Material source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            name = source.name;
            shader = source.shader;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }

        // "_Color".
        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        // A colour never set is white, the tint of a fresh material.
        public Color GetColor(string name)
        {
            Color c;
            return m_colors.TryGetValue(name, out c) ? c : new Color(1f, 1f, 1f, 1f);
        }

        public void SetColor(string name, Color value)
        {
            m_colors[name] = value;
        }

        // A float never set is 0.
        public float GetFloat(string name)
        {
            float f;
            return m_floats.TryGetValue(name, out f) ? f : 0f;
        }

        public void SetFloat(string name, float value)
        {
            m_floats[name] = value;
        }

        // Colours, floats and the texture offset; the shader stays.
        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null)
            {
                throw new ArgumentNullException("mat");
            }
            m_colors = new Dictionary<string, Color>(mat.m_colors);
            m_floats = new Dictionary<string, float>(mat.m_floats);
            m_offset = mat.m_offset;
        }
    }

    public class Texture : Object
    {
        internal Texture()
        {
        }

        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Only this internal constructor exists here, whereas Unity's Texture2D has public
        /// constructors taking a width and a height.
        /// </summary>
        internal Texture2D()
        {
        }
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture()
        {
        }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public int depth { get; set; }
    }

    // Keeps its texture coordinates.
    public class Mesh : Object
    {
        [SerializeField]
        Vector2[] m_Uv = new Vector2[0];

        public Mesh()
        {
        }

        // A copy each way, as in Unity.
        public Vector2[] uv
        {
            get { return (Vector2[])m_Uv.Clone(); }
            set { m_Uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        internal Mesh Copy()
        {
            Mesh m = new Mesh();
            m.name = name + " Instance";
            m.m_Uv = (Vector2[])m_Uv.Clone();
            return m;
        }
    }

    public class MeshFilter : Component
    {
        [SerializeField]
        Mesh m_Mesh;

        [NonSerialized]
        bool m_instanced;

        // The first read gives this filter its own copy (a new empty mesh if it has none).
        public Mesh mesh
        {
            get
            {
                if (!m_instanced)
                {
                    m_Mesh = m_Mesh != null ? m_Mesh.Copy() : new Mesh();
                    m_instanced = true;
                }
                return m_Mesh;
            }
            set
            {
                m_Mesh = value;
                m_instanced = true;
            }
        }
    }

    // Holds materials; reading material first gives this renderer its own copies.
    public class Renderer : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        [SerializeField]
        Material[] m_Materials = new Material[0];

        [NonSerialized]
        bool m_instanced;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                SetFirst(value);
                m_instanced = false;
            }
        }

        // A renderer with no material gets a blank one.
        public Material material
        {
            get
            {
                MakeInstances();
                return m_Materials[0];
            }
            set
            {
                SetFirst(value);
                m_instanced = true;
            }
        }

        void SetFirst(Material value)
        {
            if (m_Materials.Length == 0)
            {
                m_Materials = new Material[1];
            }
            m_Materials[0] = value;
        }

        void MakeInstances()
        {
            if (m_instanced)
            {
                return;
            }
            if (m_Materials.Length == 0)
            {
                Material blank = new Material();
                blank.name = "Default-Material";
                m_Materials = new[] { blank };
            }
            for (int i = 0; i < m_Materials.Length; i++)
            {
                Material shared = m_Materials[i];
                if (shared != null)
                {
                    Material copy = new Material(shared);
                    copy.name = shared.name + " (Instance)";
                    m_Materials[i] = copy;
                }
            }
            m_instanced = true;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    // Keeps its widths.
    public class LineRenderer : Renderer
    {
        [SerializeField]
        float m_StartWidth = 1f;

        [SerializeField]
        float m_EndWidth = 1f;

        public void SetWidth(float start, float end)
        {
            m_StartWidth = start;
            m_EndWidth = end;
        }
    }

    // Nothing plays.
    public class ParticleSystem : Component
    {
        /// <summary>
        /// Does nothing in this stub, whereas Unity starts the system emitting, and its child
        /// systems too when withChildren is true.
        /// </summary>
        public void Play(bool withChildren = true)
        {
        }
    }

    // The scene's lighting and fog, kept.
    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogStartDistance { get; set; } = 0f;
        public static float fogEndDistance { get; set; } = 300f;
        public static Material skybox { get; set; }
    }

    // Unity's numbers.
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
    }

    [Flags]
    public enum DepthTextureMode
    {
        Depth = 1,
    }
}
