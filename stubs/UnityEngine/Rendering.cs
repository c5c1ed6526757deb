// Stand-in for UnityEngine's rendering (engine): Camera, Light, Renderer, Material, Texture, Texture2D,
// RenderSettings, GUI. Nothing is drawn: each keeps the values it is given; a texture keeps its pixels.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float depth;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float aspect = (float)Screen.width / Screen.height;

        // Viewport space: (0,0) bottom left to (1,1) top right, z the distance in front of the camera. The
        // camera looks along its transform's forward; its scale plays no part.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(p.z);
            return new Vector3(0.5f + 0.5f * p.x / (h * aspect), 0.5f + 0.5f * p.y / h, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            Vector3 p = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
            return transform.position + transform.rotation * p;
        }

        // Half the height of what the camera sees at distance z.
        float HalfHeight(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        // The first enabled camera tagged "MainCamera" in the scene.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                {
                    Camera c = go.CompareTag("MainCamera") ? go.GetComponent<Camera>() : null;
                    if (c != null && c.isActiveAndEnabled) return c;
                }
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;

        Texture2D() : this(1, 1) { }  // the blank placeholder of a missing art asset

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[width * height];
        }

        // Coordinates outside the texture repeat (the default wrap mode); y = 0 is the bottom row.
        public Color GetPixel(int x, int y)
        {
            x = ((x % width) + width) % width;
            y = ((y % height) + height) % height;
            return m_Pixels[y * width + x];
        }

        public void SetPixels(Color[] colors) { m_Pixels = (Color[])colors.Clone(); }

        // Sends the pixels to the graphics card; there is none.
        public void Apply() { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

        internal Material() { }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        public Texture GetTexture(string propertyName) { Texture t; return m_Textures.TryGetValue(propertyName, out t) ? t : null; }
        public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return m_Offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }
        public Vector2 GetTextureScale(string propertyName) { Vector2 v; return m_Scales.TryGetValue(propertyName, out v) ? v : Vector2.one; }
        public void SetTextureScale(string propertyName, Vector2 scale) { m_Scales[propertyName] = scale; }
    }

    public class Renderer : Component
    {
        Material m_Material;

        public bool enabled = true;

        // The renderer's own material; a blank placeholder until one is set.
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material { name = name }); }
            set { m_Material = value; }
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static bool fog;
        public static Color fogColor = Color.gray;
        public static float fogStartDistance = 0f;
        public static Material skybox;
    }

    public static class GUI
    {
        // Immediate-mode GUI is not drawn, so no button is ever clicked.
        public static bool Button(Rect position, string text) { return false; }
    }
}
