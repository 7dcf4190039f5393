// A plain stand-in for the Unity engine, which no registry serves: only what WildGlow, its example and tests call.
// Nothing is rendered and transforms only translate; SphereCollider does a real ray-sphere intersection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default; public static Vector3 right => new Vector3(1, 0, 0); public static Vector3 forward => new Vector3(0, 0, 1); public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a - b).sqrMagnitude);
        public float sqrMagnitude => Dot(this, this);
        public Vector3 normalized => sqrMagnitude > 1e-10f ? this * (1f / MathF.Sqrt(sqrMagnitude)) : zero;
    }
    public struct Vector2 { public float x, y; }
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color clear => default;
        public static Color operator *(Color c, float d) => new Color(c.r * d, c.g * d, c.b * d, c.a * d);
        public static Color Lerp(Color a, Color b, float t) => new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }
    public static class Mathf
    {
        public const float PI = MathF.PI;
        public static float Sin(float f) => MathF.Sin(f); public static float Cos(float f) => MathF.Cos(f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }
    public static class Time { public static float time; }
    public enum HideFlags { DontSave = 52 }

    public class Object
    {
        bool destroyed; public string name; public HideFlags hideFlags;
        public static implicit operator bool(Object o) => o is object && !o.destroyed;
        /// <summary>
        /// Destruction takes effect at once here, and only the GameObject's own components are
        /// marked; Unity defers destruction to the end of the frame and also destroys child
        /// objects.
        /// </summary>
        public static void Destroy(Object o) { o.destroyed = true; if (o is GameObject g) foreach (Component c in g.components) c.destroyed = true; }
    }
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public GameObject(string name) { this.name = name; AddComponent<Transform>(); }
        public Transform transform => (Transform)components[0];
        /// <summary>
        /// Unity calls Awake and OnEnable as a component is added to an active object; this stub
        /// calls nothing, so callers send OnEnable themselves.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() { T c = new T { gameObject = this }; components.Add(c); return c; }
    }
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Only this component's method runs here, and a missing one throws; Unity calls it on
        /// every MonoBehaviour of the GameObject.
        /// </summary>
        public void SendMessage(string methodName) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
    }
    public class MonoBehaviour : Component { }
    public sealed class Transform : Component
    {
        Transform parent; Vector3 local; readonly List<Transform> children = new List<Transform>();
        public Vector3 position { get => parent ? parent.TransformPoint(local) : local; set => local = parent ? parent.InverseTransformPoint(value) : value; }
        public void SetParent(Transform p, bool worldPositionStays) { Vector3 world = position; parent?.children.Remove(this); parent = p; p?.children.Add(this); if (worldPositionStays) position = world; }
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Points only translate and directions pass through unchanged here, ignoring rotation and
        /// scale, which Unity applies.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + p; public Vector3 InverseTransformPoint(Vector3 p) => p - position;
        public Vector3 TransformDirection(Vector3 d) => d; public Vector3 InverseTransformDirection(Vector3 d) => d;
    }
    public sealed class Mesh : Object
    {
        public Vector3[] vertices; public Color[] colors; public Vector2[] uv; public int[] triangles;
        /// <summary>
        /// Both do nothing here; Unity's RecalculateBounds computes the mesh bounds from its
        /// vertices.
        /// </summary>
        public void MarkDynamic() { } public void RecalculateBounds() { }
    }
    public sealed class MeshFilter : Component { public Mesh sharedMesh; }
    public sealed class MeshRenderer : Component { public Material sharedMaterial; public Rendering.ShadowCastingMode shadowCastingMode; public bool receiveShadows; }
    public sealed class Material : Object { }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
    public struct RaycastHit { public Vector3 point, normal; }
    public struct Bounds { public Vector3 center, size; public Vector3 max => center + size * .5f; }
    public abstract class Collider : Component
    {
        public abstract Bounds bounds { get; }
        public abstract bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance);
    }
    public sealed class SphereCollider : Collider
    {
        public float radius = .5f;
        public override Bounds bounds => new Bounds { center = transform.position, size = new Vector3(2, 2, 2) * radius };
        // The nearest t >= 0 where |origin + t * direction - center| = radius; a ray that starts inside hits nothing.
        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            Vector3 o = ray.origin - transform.position; float b = Vector3.Dot(o, ray.direction), c = o.sqrMagnitude - radius * radius, d = b * b - c;
            hitInfo = default; if (c < 0f || d < 0f) return false;
            float t = -b - MathF.Sqrt(d); if (t < 0f || t > maxDistance) return false;
            hitInfo.point = ray.origin + ray.direction * t; hitInfo.normal = (hitInfo.point - transform.position).normalized; return true;
        }
    }
}
namespace UnityEngine.Rendering { public enum ShadowCastingMode { Off } }
