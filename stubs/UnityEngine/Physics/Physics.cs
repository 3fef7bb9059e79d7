// Stand-in for Unity's physics queries (no Unity here): Physics.Raycast really intersects the enabled box
// colliders of the scene's active objects in world space, nearest first, honouring the layer mask.
using System;

namespace UnityEngine
{
    public partial struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal, barycentricCoordinate;
        public Vector2 textureCoord;
        public float distance;
        public int triangleIndex;
        /// <summary>
        /// Always the collider's transform in this stub; Unity returns the transform of the hit
        /// collider's attached Rigidbody when there is one.
        /// </summary>
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        // Local-space hit of a normalised local ray: the distance along it and the local normal.
        internal abstract bool Intersect(Ray local, out float t, out Vector3 normal);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override bool Intersect(Ray local, out float t, out Vector3 normal)
        {
            normal = Vector3.zero;
            var b = new Bounds(center, size);
            if (b.Contains(local.origin) || !b.IntersectRay(local, out t)) { t = 0f; return false; }
            var q = local.GetPoint(t) - center;
            int axis = 0;
            for (int i = 1; i < 3; i++) if (Mathf.Abs(q[i] / size[i]) > Mathf.Abs(q[axis] / size[axis])) axis = i;
            normal[axis] = Mathf.Sign(q[axis]);
            return true;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            direction = direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var toLocal = c.transform.worldToLocalMatrix;
                var local = new Ray(toLocal.MultiplyPoint3x4(origin), toLocal.MultiplyVector(direction));
                if (!c.Intersect(local, out float t, out Vector3 n)) continue;
                var point = c.transform.TransformPoint(local.GetPoint(t));
                float d = Vector3.Distance(origin, point);
                if (d > maxDistance || (hitInfo.collider != null && d >= hitInfo.distance)) continue;
                var normal = c.transform.worldToLocalMatrix.transpose.MultiplyVector(n).normalized;
                hitInfo = new RaycastHit { collider = c, point = point, normal = normal, distance = d, triangleIndex = -1 };
            }
            return hitInfo.collider != null;
        }
    }
}
