// Stand-in for UnityEngine.Physics, Collider, BoxCollider, Rigidbody, ForceMode, ConfigurableJoint, SoftJointLimit
// (Unity 4 engine API): ray casts against box colliders of the live scene; bodies and joints keep their values, no simulation
// (a velocity change is added to a body's velocity at once).
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (var go in Engine.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.GetComponents<Collider>())
                    if (c.enabled && c.Hit(ray, out float t) && t < best) { best = t; hitInfo.collider = c; hitInfo.point = ray.GetPoint(t); }
            }
            return hitInfo.collider != null;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal virtual bool Hit(Ray ray, out float t) { t = 0; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        // World axis-aligned box around the collider's box (or a renderer's unit box) through the transform.
        internal static Bounds WorldBox(Transform tr, Vector3 center, Vector3 size)
        {
            Vector3 s = Vector3.Scale(tr.lossyScale, size), e = Vector3.zero;
            foreach (var a in new[] { new Vector3(s.x, 0, 0), new Vector3(0, s.y, 0), new Vector3(0, 0, s.z) })
            {
                Vector3 w = tr.rotation * a;
                e += new Vector3(Mathf.Abs(w.x), Mathf.Abs(w.y), Mathf.Abs(w.z));
            }
            return new Bounds(tr.TransformPoint(center), e);
        }
        public override Bounds bounds => WorldBox(transform, center, size);

        // Slab test in the collider's local space; the ray parameter is the same there as in world space.
        internal override bool Hit(Ray ray, out float t)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.GetPoint(1)) - o;
            Vector3 lo = center - size / 2, hi = center + size / 2;
            float near = 0, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) { t = 0; return false; } continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Mathf.Max(near, System.MathF.Min(t1, t2)); far = System.MathF.Min(far, System.MathF.Max(t1, t2));
            }
            t = near;
            return near <= far;
        }
    }

    public enum ForceMode { VelocityChange }

    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public float mass = 1;
        public Vector3 velocity, angularVelocity;
        public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += force; }
        public void AddForceAtPosition(Vector3 force, Vector3 position) { }
    }

    public struct SoftJointLimit { public float limit, bounciness, spring, damper; }

    public class ConfigurableJoint : Component
    {
        public SoftJointLimit linearLimit, lowAngularXLimit, highAngularXLimit, angularYLimit, angularZLimit;
        public bool swapBodies;
    }
}
