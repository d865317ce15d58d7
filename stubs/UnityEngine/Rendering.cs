// Stand-in for the Unity engine's rendering types: renderers, materials, shaders, textures, meshes,
// cameras and blits. Nothing is drawn; each keeps what the code sets and gives it back.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Records what rendering code sets instead of drawing anything: materials and property blocks
    /// keep values by name, meshes keep copies of their arrays, and each blit is added to its
    /// destination's list.
    /// </summary>
    public enum HideFlags
    {
        None = 0,
        DontSave = 52
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects
        {
            get { return true; }
        }
    }

    public class Shader : Object
    {
        public bool isSupported
        {
            get { return true; }
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Vector2> m_textureOffsets = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();

        public Material(Shader a_shader)
        {
            shader = a_shader;
        }

        public Material(Material a_source)
        {
            name = a_source.name;
            shader = a_source.shader;
            m_textureOffsets = new Dictionary<string, Vector2>(a_source.m_textureOffsets);
            m_floats = new Dictionary<string, float>(a_source.m_floats);
        }

        public Shader shader { get; set; }

        public HideFlags hideFlags { get; set; }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 GetTextureOffset(string a_name)
        {
            Vector2 offset;
            return m_textureOffsets.TryGetValue(a_name, out offset) ? offset : Vector2.zero;
        }

        public void SetTextureOffset(string a_name, Vector2 a_offset)
        {
            m_textureOffsets[a_name] = a_offset;
        }

        public float GetFloat(string a_name)
        {
            float value;
            return m_floats.TryGetValue(a_name, out value) ? value : 0f;
        }

        public void SetFloat(string a_name, float a_value)
        {
            m_floats[a_name] = a_value;
        }
    }

    public class MaterialPropertyBlock
    {
        private readonly Dictionary<string, Vector4> m_vectors = new Dictionary<string, Vector4>();

        public Vector4 GetVector(string a_name)
        {
            Vector4 value;
            return m_vectors.TryGetValue(a_name, out value) ? value : new Vector4();
        }

        public void SetVector(string a_name, Vector4 a_value)
        {
            m_vectors[a_name] = a_value;
        }

        internal void CopyTo(MaterialPropertyBlock a_block)
        {
            a_block.m_vectors.Clear();
            foreach (KeyValuePair<string, Vector4> pair in m_vectors)
            {
                a_block.m_vectors[pair.Key] = pair.Value;
            }
        }
    }

    public class Renderer : Component
    {
        [SerializeField]
        private Material m_sharedMaterial;
        private bool m_ownsMaterial;
        private readonly MaterialPropertyBlock m_propertyBlock = new MaterialPropertyBlock();

        public Material sharedMaterial
        {
            get { return m_sharedMaterial; }
            set
            {
                m_sharedMaterial = value;
                m_ownsMaterial = false;
            }
        }

        /// <summary>
        /// This renderer's own copy of the shared material, made on first use.
        /// </summary>
        public Material material
        {
            get
            {
                if (!m_ownsMaterial && m_sharedMaterial != null)
                {
                    m_sharedMaterial = new Material(m_sharedMaterial);
                    m_sharedMaterial.name += " (Instance)";
                }
                m_ownsMaterial = true;
                return m_sharedMaterial;
            }
        }

        public void SetPropertyBlock(MaterialPropertyBlock a_block)
        {
            a_block.CopyTo(m_propertyBlock);
        }

        public void GetPropertyBlock(MaterialPropertyBlock a_block)
        {
            m_propertyBlock.CopyTo(a_block);
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private readonly Color[] m_pixels;

        public Texture2D(int a_width, int a_height)
        {
            width = a_width;
            height = a_height;
            m_pixels = new Color[a_width * a_height];
        }

        public Color GetPixel(int a_x, int a_y)
        {
            // Unity clamps or repeats coordinates outside the texture by its wrap mode; here an x
            // past the width reads from the next row, and an index outside the array throws.
            return m_pixels[a_y * width + a_x];
        }

        public void SetPixel(int a_x, int a_y, Color a_color)
        {
            m_pixels[a_y * width + a_x] = a_color;
        }

        public void Apply()
        {
        }
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// Stand-in only: what was drawn into this texture, oldest first, as the source and the
        /// material (null for a plain copy) of each blit.
        /// </summary>
        public readonly List<KeyValuePair<Texture, Material>> blits = new List<KeyValuePair<Texture, Material>>();

        public RenderTexture(int a_width, int a_height, int a_depth)
        {
            width = a_width;
            height = a_height;
        }

        public static RenderTexture GetTemporary(int a_width, int a_height, int a_depthBuffer)
        {
            // Unity may hand back a pooled texture; here each call makes a new one, and
            // ReleaseTemporary only empties its blit list.
            return new RenderTexture(a_width, a_height, a_depthBuffer);
        }

        public static void ReleaseTemporary(RenderTexture a_texture)
        {
            a_texture.blits.Clear();
        }
    }

    public static class Graphics
    {
        public static void Blit(Texture a_source, RenderTexture a_destination)
        {
            Blit(a_source, a_destination, null);
        }

        public static void Blit(Texture a_source, RenderTexture a_destination, Material a_material)
        {
            // A null destination draws to the screen in Unity; here nothing is recorded.
            if (a_destination != null)
            {
                a_destination.blits.Add(new KeyValuePair<Texture, Material>(a_source, a_material));
            }
        }

        public static void BlitMultiTap(Texture a_source, RenderTexture a_destination, Material a_material, params Vector2[] a_offsets)
        {
            // The offsets are ignored here, so this is recorded as one plain blit with the
            // material.
            Blit(a_source, a_destination, a_material);
        }
    }

    public class Mesh : Object
    {
        private Vector3[] m_vertices = new Vector3[0];
        private Color[] m_colors = new Color[0];
        private Vector2[] m_uv = new Vector2[0];
        private int[] m_triangles = new int[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])m_vertices.Clone(); }
            set { m_vertices = (Vector3[])value.Clone(); }
        }

        public Color[] colors
        {
            get { return (Color[])m_colors.Clone(); }
            set { m_colors = (Color[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_uv.Clone(); }
            set { m_uv = (Vector2[])value.Clone(); }
        }

        public void MarkDynamic()
        {
        }

        public void Clear()
        {
            m_vertices = new Vector3[0];
            m_colors = new Color[0];
            m_uv = new Vector2[0];
            m_triangles = new int[0];
        }

        /// <summary>
        /// The submesh index is ignored here: one triangle list serves every submesh, unlike Unity.
        /// </summary>
        public int[] GetTriangles(int a_submesh)
        {
            return (int[])m_triangles.Clone();
        }

        public void SetTriangles(int[] a_triangles, int a_submesh)
        {
            m_triangles = (int[])a_triangles.Clone();
        }

        /// <summary>
        /// In Unity, passing true makes the mesh data unreadable afterwards; here the arrays stay
        /// readable.
        /// </summary>
        public void UploadMeshData(bool a_markNoLongerReadable)
        {
        }
    }

    public class MeshFilter : Component
    {
        [SerializeField]
        private Mesh m_mesh;

        /// <summary>
        /// This filter's own mesh, made on first use.
        /// </summary>
        public Mesh mesh
        {
            get
            {
                if (m_mesh == null)
                {
                    m_mesh = new Mesh();
                }
                return m_mesh;
            }
        }
    }

    public class Camera : Behaviour
    {
        [SerializeField]
        private float m_fieldOfView = 60f;
        [SerializeField]
        private float m_orthographicSize = 5f;
        [SerializeField]
        private RenderTexture m_targetTexture;

        /// <summary>
        /// The vertical field of view in degrees.
        /// </summary>
        public float fieldOfView
        {
            get { return m_fieldOfView; }
            set { m_fieldOfView = value; }
        }

        /// <summary>
        /// Where a world point falls in the camera's perspective view: x and y from 0 to 1 across
        /// the view, z the depth in front of the camera.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 a_worldPoint)
        {
            // Always a perspective projection: orthographicSize plays no part here, whereas Unity
            // uses it when the camera is orthographic.
            Vector3 local = Quaternion.Inverse(transform.rotation) * (a_worldPoint - transform.position);
            float halfHeight = local.z * Mathf.Tan(m_fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(0.5f + 0.5f * local.x / (halfHeight * aspect), 0.5f + 0.5f * local.y / halfHeight, local.z);
        }

        public float orthographicSize
        {
            get { return m_orthographicSize; }
            set { m_orthographicSize = value; }
        }

        /// <summary>
        /// Width over height of what the camera renders to.
        /// </summary>
        public float aspect
        {
            get { return m_targetTexture != null ? (float)m_targetTexture.width / m_targetTexture.height : (float)Screen.width / Screen.height; }
        }

        /// <summary>
        /// Where the camera renders: a texture, or the screen when null.
        /// </summary>
        public RenderTexture targetTexture
        {
            get { return m_targetTexture; }
            set { m_targetTexture = value; }
        }
    }
}
