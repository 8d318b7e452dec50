// Stand-in for UnityEngine's rendering components and settings (engine, not rebuilt): Camera, Light, renderers,
// ReflectionProbe, RenderSettings, QualitySettings and UnityEngine.Rendering enums. They keep what is set and
// render nothing; Camera's screen/world conversions use plain perspective math over Screen's size.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    [System.Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }
    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
    public enum MotionVectorGenerationMode { Camera = 0, Object = 1, ForceNoMotion = 2 }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public enum ShadowQuality { Disable = 0, HardOnly = 1, All = 2 }
    public enum ShadowResolution { Low = 0, Medium = 1, High = 2, VeryHigh = 3 }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public DepthTextureMode depthTextureMode { get; set; }
        public RenderTexture targetTexture { get; set; }
        public bool allowHDR { get; set; } = true;
        public bool allowMSAA { get; set; } = true;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public int pixelWidth => targetTexture != null ? targetTexture.width : Mathf.Max(1, (int)(rect.width * Screen.width));
        public int pixelHeight => targetTexture != null ? targetTexture.height : Mathf.Max(1, (int)(rect.height * Screen.height));
        public float aspect => (float)pixelWidth / pixelHeight;

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var c in Object.FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                    if (first == null) first = c;
                }
                // When no enabled camera is tagged MainCamera, this stub returns the first camera
                // found, whatever its tag or enabled state; Unity's Camera.main returns null then.
                return first;
            }
        }

        private Vector3 ViewDir(float vx, float vy)
        {
            float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3((2f * vx - 1f) * t * aspect, (2f * vy - 1f) * t, 1f);
        }

        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 d = ViewDir(v.x, v.y);
            Vector3 origin = transform.position + transform.rotation * (d * nearClipPlane);
            return new Ray(origin, (transform.rotation * d).normalized);
        }
        public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(ScreenToViewportPoint(p));
        public Vector3 ViewportToWorldPoint(Vector3 v) =>
            transform.position + transform.rotation * (ViewDir(v.x, v.y) * v.z);
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = Mathf.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3((l.x / (z * t * aspect) + 1f) * 0.5f, (l.y / (z * t) + 1f) * 0.5f, l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w) => ViewportToScreenPoint(WorldToViewportPoint(w));
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public LightShadows shadows { get; set; }
        public float shadowStrength { get; set; } = 1f;
    }

    public class Renderer : Component
    {
        private bool _enabled = true;
        private Material[] shared = new Material[0];
        [System.NonSerialized] private bool instanced;
        public bool enabled { get => _enabled; set => _enabled = value; }
        /// <summary>
        /// Only the enabled flag and the object's active state count in this stub; Unity's
        /// isVisible is true only when some camera actually renders the renderer.
        /// </summary>
        public bool isVisible => _enabled && gameObject.activeInHierarchy;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
        public MotionVectorGenerationMode motionVectorGenerationMode { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        public Material sharedMaterial
        {
            get => shared.Length > 0 ? shared[0] : null;
            set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; instanced = false; }
        }
        public Material[] sharedMaterials
        {
            get => (Material[])shared.Clone();
            set { shared = value != null ? (Material[])value.Clone() : new Material[0]; instanced = false; }
        }
        public Material material
        {
            get { var m = materials; return m.Length > 0 ? m[0] : null; }
            set => sharedMaterial = value;
        }
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    for (int i = 0; i < shared.Length; i++)
                        if (shared[i] != null) shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
                    instanced = true;
                }
                return (Material[])shared.Clone();
            }
            set => sharedMaterials = value;
        }
    }

    public class MeshRenderer : Renderer
    {
        public override Bounds bounds
        {
            get
            {
                var mf = GetComponent<MeshFilter>();
                if (mf == null || mf.sharedMesh == null) return base.bounds;
                Bounds b = mf.sharedMesh.bounds;
                // The mesh bounds are moved and scaled but not rotated in this stub, so a rotated
                // object keeps an axis-aligned local box; Unity gives the world-space box that
                // encloses the rotated bounds.
                return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, transform.lossyScale));
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public bool updateWhenOffscreen { get; set; }
        public Bounds localBounds { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] points = new Vector3[0];
        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public int positionCount { get => points.Length; set => System.Array.Resize(ref points, Mathf.Max(0, value)); }
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public bool emitting { get; set; } = true;
        /// <summary>
        /// Empty in this stub; Unity's Clear removes the trail's points.
        /// </summary>
        public void Clear() { }
    }

    public class LODGroup : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Does nothing in this stub; Unity forces the group to the given LOD level.
        /// </summary>
        public void ForceLOD(int index) { }
    }

    public class WindZone : Component
    {
        public float windMain { get; set; } = 1f;
        public float windTurbulence { get; set; } = 1f;
    }

    public class ReflectionProbe : Behaviour
    {
        public ReflectionProbeMode mode { get; set; } = ReflectionProbeMode.Baked;
        public ReflectionProbeRefreshMode refreshMode { get; set; } = ReflectionProbeRefreshMode.OnAwake;
        public Texture customBakedTexture { get; set; }
        public float intensity { get; set; } = 1f;
        [System.NonSerialized] private int renders;
        public int RenderProbe(RenderTexture targetTexture = null) => ++renders;
        /// <summary>
        /// Always true in this stub, since nothing is rendered.
        /// </summary>
        public bool IsFinishedRendering(int renderId) => true;
        /// <summary>
        /// Checks only that the three textures are non-null in this stub and blends nothing; Unity
        /// renders the blend of the two cubemaps into target.
        /// </summary>
        public static bool BlendCubemap(Texture src, Texture dst, float blend, RenderTexture target) =>
            src != null && dst != null && target != null;
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogDensity { get; set; } = 0.01f;
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static float ambientIntensity { get; set; } = 1f;
        public static Material skybox { get; set; }
        public static Light sun { get; set; }
    }

    public static class QualitySettings
    {
        private static int level = -1;
        /// <summary>
        /// Fixed level names in this stub; Unity takes them from the project's quality settings.
        /// </summary>
        public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        public static int GetQualityLevel() => level < 0 ? names.Length - 1 : level;
        /// <summary>
        /// Only stores the clamped index in this stub and ignores applyExpensiveChanges; in Unity,
        /// switching level also applies that level's shadow, anti-aliasing and other settings.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = Mathf.Clamp(index, 0, names.Length - 1);
        public static int vSyncCount { get; set; } = 1;
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
        public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.Medium;
        public static float shadowDistance { get; set; } = 150f;
        public static int antiAliasing { get; set; }
        public static float lodBias { get; set; } = 1f;
        public static int masterTextureLimit { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
    public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2, CustomProvided = 4 }
    public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1, BlendProbesAndSkybox = 2, Simple = 3 }
    public enum ReflectionProbeMode { Baked = 0, Realtime = 1, Custom = 2 }
    public enum ReflectionProbeRefreshMode { OnAwake = 0, EveryFrame = 1, ViaScripting = 2 }
    public enum TextureDimension { Unknown = -1, None = 0, Any = 1, Tex2D = 2, Tex3D = 3, Cube = 4, Tex2DArray = 5, CubeArray = 6 }
}
