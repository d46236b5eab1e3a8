// Stand-in for Unity's physics queries: Collider, BoxCollider, Rigidbody, Ray, RaycastHit, Physics.Raycast (engine: not rebuilt).
// There is no simulation: a ray is tested against the enabled BoxColliders of active objects, nearest hit first.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (var go in EngineHost.AllObjects)
            {
                if (!go.activeInHierarchy) continue;
                // Only a BoxCollider is looked up on each object, so an object with any other kind
                // of collider is never hit, unlike Unity, which tests every collider shape.
                var box = go.GetComponent<BoxCollider>();
                float d;
                if (box == null || !box.enabled || !Hit(box, ray, out d) || d > best) continue;
                best = d;
                hitInfo = new RaycastHit { collider = box, point = ray.origin + ray.direction * d };
            }
            return hitInfo.collider != null;
        }

        // Slab test in the box's own axes; the box is scaled by its transform and its parents.
        private static bool Hit(BoxCollider box, Ray ray, out float distance)
        {
            var t = box.transform;
            Vector3 scale = Vector3.one;
            for (var p = t; p != null; p = p.parent)
                scale = new Vector3(scale.x * p.localScale.x, scale.y * p.localScale.y, scale.z * p.localScale.z);
            Vector3[] axes = { t.rotation * Vector3.right, t.rotation * Vector3.up, t.rotation * Vector3.forward };
            float[] c = { box.center.x * scale.x, box.center.y * scale.y, box.center.z * scale.z };
            float[] half = { Abs(box.size.x * scale.x) / 2, Abs(box.size.y * scale.y) / 2, Abs(box.size.z * scale.z) / 2 };
            Vector3 rel = ray.origin - t.position;
            // near starts at 0, so a ray whose origin is inside a box hits it at distance 0,
            // unlike Unity, which does not detect colliders that contain the ray's origin.
            float near = 0, far = float.PositiveInfinity;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                float o = Vector3.Dot(rel, axes[i]) - c[i], dir = Vector3.Dot(ray.direction, axes[i]);
                if (Abs(dir) < 1e-8f) { if (Abs(o) > half[i]) return false; continue; }
                float t1 = (-half[i] - o) / dir, t2 = (half[i] - o) / dir;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > near) near = t1;
                if (t2 < far) far = t2;
                if (near > far) return false;
            }
            distance = near;
            return true;
        }

        private static float Abs(float f) { return f < 0 ? -f : f; }
    }
}
