// Stand-in for Unity's rendering types (no Unity here): no pixels are drawn; renderers, meshes,
// materials and cameras hold their data, and the camera projects points and rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public partial class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public partial class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
        }
    }

    public partial class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public partial class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            props = new Dictionary<string, object>(source.props);
            name = source.name;
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Color GetColor(string n) { return props.TryGetValue(n, out var v) ? (Color)v : Color.white; }
        public void SetColor(string n, Color c) { props[n] = c; }
        public string GetTag(string tag, bool searchFallbacks) { return props.TryGetValue("tag:" + tag, out var v) ? (string)v : ""; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public abstract partial class Renderer : Component
    {
        Material[] shared = new Material[0];
        Material[] instances;
        public bool enabled { get; set; } = true;
        public bool isVisible { get; internal set; } = true;
        public Material sharedMaterial { get { return shared.FirstOrDefault(); } set { sharedMaterials = new[] { value }; } }
        public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = value ?? new Material[0]; instances = null; } }
        // Unity hands each renderer its own copies of its materials the first time they are asked for.
        public Material material { get { return materials.FirstOrDefault(); } set { materials = new[] { value }; } }
        public Material[] materials
        {
            get
            {
                if (instances == null) instances = shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
                return (Material[])instances.Clone();
            }
            set { instances = value ?? new Material[0]; shared = instances; }
        }
        internal override void OnReset() { instances = null; }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public partial class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }
    public partial class MeshRenderer : Renderer
    {
        public override Bounds bounds
        {
            get
            {
                var mesh = GetComponent<MeshFilter>()?.sharedMesh;
                return mesh == null ? base.bounds : mesh.WorldBounds(transform.localToWorldMatrix);
            }
        }
    }

    public partial class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];
        public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];
        internal Bounds WorldBounds(Matrix4x4 m)
        {
            if (verts.Length == 0) return new Bounds(m.MultiplyPoint3x4(Vector3.zero), Vector3.zero);
            var b = new Bounds(m.MultiplyPoint3x4(verts[0]), Vector3.zero);
            foreach (var v in verts) b.Encapsulate(m.MultiplyPoint3x4(v));
            return b;
        }
    }

    public struct BoneWeight
    {
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
        public float weight0, weight1, weight2, weight3;
    }

    public partial class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        // Bakes the skinned vertices into the mesh, in the renderer's local space (linear blend skinning).
        public void BakeMesh(Mesh mesh)
        {
            var src = sharedMesh;
            if (src == null) return;
            var v = src.vertices;
            var bw = src.boneWeights;
            var bp = src.bindposes;
            var toLocal = transform.worldToLocalMatrix;
            var outV = new Vector3[v.Length];
            for (int i = 0; i < v.Length; i++)
            {
                if (bw.Length != v.Length || bones.Length == 0) { outV[i] = v[i]; continue; }
                var w = bw[i];
                Vector3 acc = Vector3.zero;
                acc += Skin(v[i], w.boneIndex0, bp) * w.weight0;
                acc += Skin(v[i], w.boneIndex1, bp) * w.weight1;
                acc += Skin(v[i], w.boneIndex2, bp) * w.weight2;
                acc += Skin(v[i], w.boneIndex3, bp) * w.weight3;
                outV[i] = toLocal.MultiplyPoint3x4(acc);
            }
            mesh.vertices = outV;
            mesh.triangles = src.triangles;
            mesh.boneWeights = bw;
        }
        Vector3 Skin(Vector3 v, int bone, Matrix4x4[] bindposes)
        {
            if (bone < 0 || bone >= bones.Length || bones[bone] == null) return transform.localToWorldMatrix.MultiplyPoint3x4(v);
            var bind = bone < bindposes.Length ? bindposes[bone] : Matrix4x4.identity;
            return (bones[bone].localToWorldMatrix * bind).MultiplyPoint3x4(v);
        }
        public override Bounds bounds { get { return sharedMesh == null ? base.bounds : sharedMesh.WorldBounds(transform.localToWorldMatrix); } }
    }

    public partial class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    [Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

    public partial class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public DepthTextureMode depthTextureMode { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
        public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = Mathf.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            return new Vector3((local.x * f / aspect / z + 1f) * 0.5f * pixelWidth, (local.y * f / z + 1f) * 0.5f * pixelHeight, local.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var s = WorldToScreenPoint(p);
            return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            float nx = s.x / pixelWidth * 2f - 1f, ny = s.y / pixelHeight * 2f - 1f;
            float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var dir = transform.rotation * new Vector3(nx * t * aspect, ny * t, 1f);
            return new Ray(transform.position, dir);
        }
        // False when the box lies wholly outside one plane of the view frustum (used to tell renderers that left every camera's view).
        public bool Sees(Bounds b)
        {
            float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), a = t * aspect;
            var c = Enumerable.Range(0, 8).Select(i => Quaternion.Inverse(transform.rotation) * (b.center - transform.position
                + Vector3.Scale(b.extents, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)))).ToArray();
            return !(c.All(p => p.z <= nearClipPlane) || c.All(p => p.z >= farClipPlane) || c.All(p => p.x < -p.z * a) || c.All(p => p.x > p.z * a)
                || c.All(p => p.y < -p.z * t) || c.All(p => p.y > p.z * t));
        }
        public void Render() { }
    }

    public partial class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}
