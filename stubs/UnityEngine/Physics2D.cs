// Stand-in for Unity's 2D physics queries and colliders: Physics2D.Raycast with a zero direction
// (the collider under a point), Collider2D, CircleCollider2D, BoxCollider2D. No bodies move.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        Collider2D m_collider;

        internal RaycastHit2D(Collider2D c) { m_collider = c; }

        public Collider2D collider { get { return m_collider; } }
    }

    public static class Physics2D
    {
        // Only the point query: a ray with a zero direction hits the collider under its origin
        // (the one nearest the camera, lowest z).
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D(At(origin));
        }

        internal static Collider2D At(Vector2 point)
        {
            Collider2D best = null;
            float bestZ = float.MaxValue;
            foreach (Collider2D c in Engine.colliders)
            {
                if (!c.Live || !c.OverlapPoint(point)) continue;
                float z = c.transform.position.z;
                if (z <= bestZ) { best = c; bestZ = z; }
            }
            return best;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal bool Live { get { return !destroyed && enabled && m_gameObject.m_activeInHierarchy; } }
        internal Vector2 Center { get { return transform.TransformPoint(offset); } }

        public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Vector3.zero); } }
        public virtual bool OverlapPoint(Vector2 point) { return false; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        // Scaled by the larger of the object's x and y scale, as Unity.
        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
            }
        }

        public override Bounds bounds
        {
            get
            {
                float r = WorldRadius;
                return new Bounds(transform.TransformPoint(offset), new Vector3(2f * r, 2f * r, 0f));
            }
        }

        public override bool OverlapPoint(Vector2 point)
        {
            float r = WorldRadius;
            return (point - Center).sqrMagnitude <= r * r;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                return transform.WorldBounds(offset, new Vector3(size.x * 0.5f, size.y * 0.5f, 0f));
            }
        }

        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 p = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return System.Math.Abs(p.x - offset.x) <= size.x * 0.5f && System.Math.Abs(p.y - offset.y) <= size.y * 0.5f;
        }
    }
}
