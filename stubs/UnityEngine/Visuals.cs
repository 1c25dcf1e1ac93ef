// Stand-in for the engine's visual types (textures, sprites, materials, meshes, renderers,
// cameras, lights, canvases, particle systems, animation). Nothing is drawn: each holds the
// values it is given, and playing something only records that it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        internal Texture2D() : this(1, 1) { }
        /// <summary>
        /// Each read builds a new 1×1 white texture, unlike Unity, which hands back one shared
        /// built-in texture.
        /// </summary>
        public static Texture2D whiteTexture { get { var t = new Texture2D(1, 1); t.SetPixel(0, 0, Color.white); return t; } }
        public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        /// <summary>
        /// ReadPixels and Apply do nothing in this stub. In Unity, ReadPixels copies from the
        /// active render target into the texture and Apply uploads the pixels.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        /// <summary>
        /// Always an empty array here, where Unity returns the texture encoded as PNG bytes.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
        /// <summary>
        /// Any non-empty data counts as loaded while pixels and size stay unchanged. Unity decodes
        /// the image, resizes the texture and returns false for data it cannot read.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture active { get; set; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; internal set; }
        /// <summary>
        /// Bounds are in pixels and centered on zero, and the four-argument Create drops
        /// pixelsPerUnit. Unity divides the rect by pixelsPerUnit (100 by default) and offsets it
        /// by the pivot.
        /// </summary>
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width, rect.height, 0f)); } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Never null here: any name gives a new shader, whereas Unity returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            if (source == null) return;
            shader = source.shader;
            foreach (var p in source.properties) properties[p.Key] = p.Value;
            name = source.name;
        }
        internal Material() { }
        public Shader shader { get; set; }
        public int renderQueue { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        T Get<T>(string name, T fallback) { return properties.TryGetValue(name, out object v) && v is T t ? t : fallback; }
        public bool HasProperty(string name) { return properties.ContainsKey(name); }
        public void SetColor(string name, Color value) { properties[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetInt(string name, int value) { properties[name] = value; }
        public int GetInt(string name) { return Get(name, 0); }
        public void SetVector(string name, Vector4 value) { properties[name] = value; }
        public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
        public void SetTexture(string name, Texture value) { properties[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTextureOffset(string name, Vector2 value) { properties[name + "_ST_offset"] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_ST_offset", Vector2.zero); }
        public void SetTextureScale(string name, Vector2 value) { properties[name + "_ST_scale"] = value; }
        public Vector2 GetTextureScale(string name) { return Get(name + "_ST_scale", Vector2.one); }
        public void EnableKeyword(string keyword) { properties["kw_" + keyword] = true; }
        public void DisableKeyword(string keyword) { properties.Remove("kw_" + keyword); }
        public bool IsKeywordEnabled(string keyword) { return properties.ContainsKey("kw_" + keyword); }
        public void CopyPropertiesFromMaterial(Material source) { foreach (var p in source.properties) properties[p.Key] = p.Value; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Bounds bounds { get; set; }
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
    }

    public class MaterialPropertyBlock
    {
        readonly Material values = new Material();
        public void SetColor(string name, Color value) { values.SetColor(name, value); }
        public void SetFloat(string name, float value) { values.SetFloat(name, value); }
        public void SetTexture(string name, Texture value) { values.SetTexture(name, value); }
        public void Clear() { }
    }

    public class Renderer : Component
    {
        Material[] shared = { new Material() };
        bool instanced;
        public bool enabled { get; set; } = true;
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { shared = new[] { value }; instanced = false; } }
        public Material[] sharedMaterials { get { return shared; } set { shared = value; instanced = false; } }
        public Material material
        {
            get
            {
                if (!instanced && shared.Length > 0 && shared[0] != null) { shared = new[] { new Material(shared[0]) }; instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }
        /// <summary>
        /// Unlike material, this returns the shared array as it is, whereas Unity's materials
        /// instances each material on first read.
        /// </summary>
        public Material[] materials { get { return shared; } set { shared = value; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; }
        public int sortingLayerID { get; set; }
        /// <summary>
        /// Built from the transform's position and lossy scale, not from the mesh or sprite as in
        /// Unity.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        /// <summary>
        /// Both calls ignore the block here, and so does MaterialPropertyBlock.Clear. In Unity
        /// these apply the block to the renderer or copy the renderer's values into it.
        /// </summary>
        public void SetPropertyBlock(MaterialPropertyBlock block) { }
        public void GetPropertyBlock(MaterialPropertyBlock block) { }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }
    public class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();
        public int positionCount { get { return points.Count; } set { while (points.Count < value) points.Add(Vector3.zero); while (points.Count > value) points.RemoveAt(points.Count - 1); } }
        public void SetPosition(int index, Vector3 p) { points[index] = p; }
        public Vector3 GetPosition(int index) { return points[index]; }
        public Color startColor { get; set; }
        public Color endColor { get; set; }
        public float startWidth { get; set; }
        public float endWidth { get; set; }
    }
    public class TrailRenderer : Renderer
    {
        public float time { get; set; }
        public void Clear() { }
    }
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// Returns the shared mesh itself. Unity's mesh copies the shared mesh on first read and
        /// returns that copy from then on.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public enum LightType { Spot, Directional, Point, Area }
    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
        public LightType type { get; set; } = LightType.Point;
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public class Camera : Behaviour
    {
        static Camera mainCamera;
        public static Camera main
        {
            get
            {
                if (mainCamera && mainCamera.gameObject.activeInHierarchy) return mainCamera;
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.CompareTag("MainCamera")) return mainCamera = c;
                return null;
            }
        }
        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float depth { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public void Render() { }

        // A plain projection: the camera looks down +z of its rotation; the view spans
        // orthographicSize (or the field of view at the point's depth) vertically.
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float half = orthographic ? orthographicSize : Mathf.Max(1e-5f, local.z) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(0.5f + local.x / (2f * half * aspect), 0.5f + local.y / (2f * half), local.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float half = orthographic ? orthographicSize : Mathf.Max(1e-5f, v.z) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 local = new Vector3((v.x - 0.5f) * 2f * half * aspect, (v.y - 0.5f) * 2f * half, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Ray ScreenPointToRay(Vector3 s)
        {
            // The ray starts at the camera's position, where Unity starts it on the near clip
            // plane.
            Vector3 far = ScreenToWorldPoint(new Vector3(s.x, s.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
        public float orthographicSize { get; set; }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public string sortingLayerName { get; set; }
        public float planeDistance { get; set; } = 100f;
        public bool isRootCanvas { get { return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null; } }
        public Canvas rootCanvas { get { Canvas[] all = GetComponentsInParent<Canvas>(true); return all.Length > 0 ? all[all.Length - 1] : this; } }
        public static void ForceUpdateCanvases() { }
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
    public class CanvasRenderer : Component
    {
        public void SetAlpha(float alpha) { this.alpha = alpha; }
        public float GetAlpha() { return alpha; }
        float alpha = 1f;
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint));
            // Always true here, where Unity returns false when the point's ray misses the
            // rectangle's plane.
            return true;
        }
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) { return RectangleContainsScreenPoint(rect, screenPoint, null); }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 local);
            return rect.rect.Contains(local);
        }
    }

    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }
    public static class QualitySettings
    {
        public static int level { get; private set; } = 2;
        public static string[] names { get { return Enum.GetNames(typeof(QualityLevel)); } }
        public static void SetQualityLevel(int index) { level = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
        public static int GetQualityLevel() { return level; }
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }
    }

    public class GUIContent
    {
        public static GUIContent none { get { return new GUIContent(); } }
        public string text;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
    }
    public class GUIStyle
    {
        public static GUIStyle none { get { return new GUIStyle(); } }
    }
    public static class GUI
    {
        public static int depth { get; set; }
        public static Color color { get; set; } = Color.white;
        public static void DrawTexture(Rect position, Texture image) { }
        /// <summary>
        /// Never reports a click, where Unity returns true on the frame the button is clicked.
        /// </summary>
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return false; }
        public static bool Button(Rect position, string text) { return false; }
        public static void Label(Rect position, string text) { }
    }
}
