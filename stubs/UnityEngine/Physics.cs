// Stand-in for Unity's physics: plain box colliders (a centre and size around the transform),
// ray and sphere casts against them, layer masks, and a Rigidbody that only keeps its values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    [Serializable]
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class Collider : Component
    {
        [SerializeField]
        bool mEnabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public bool enabled { get { return mEnabled; } set { mEnabled = value; } }

        internal bool Live { get { return mEnabled && !mDestroyed && gameObject.InScene && gameObject.activeInHierarchy; } }

        /// <summary>The world-space box that holds the collider's turned and scaled box.</summary>
        internal void GetBounds(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Vector3 p = t.position, s = t.lossyScale;
            Quaternion q = t.rotation;
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            // Both casts test this axis-aligned box, which is larger than a turned box. A ray
            // passing near a rotated collider's corner counts as a hit here, unlike Unity, which
            // tests the turned box itself.
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Vector3 w = p + q * Vector3.Scale(s, corner);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
        }
    }

    public class BoxCollider : Collider { }

    /// <summary>
    /// The mesh takes part in no test in this stub. The collider is treated as the box given by
    /// center and size, whereas Unity tests against the mesh.
    /// </summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        /// <summary>
        /// The force is added straight to velocity, even on a kinematic body, with no mass or time
        /// step. Unity's default ForceMode.Force applies force over mass across the physics step
        /// and does nothing to kinematic bodies.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force; }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
    }

    public struct RaycastHit
    {
        internal Collider mCollider;
        public Collider collider { get { return mCollider; } }
        public Transform transform { get { return mCollider is null ? null : mCollider.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        static IEnumerable<Collider> Candidates(int layerMask, QueryTriggerInteraction query)
        {
            foreach (GameObject go in Runtime.sObjects.ToArray())
            {
                if ((layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.mComponents)
                    if (c is Collider col && col.Live && !(col.isTrigger && query == QueryTriggerInteraction.Ignore))
                        yield return col;
            }
        }

        /// <summary>The nearest box the ray enters within maxDistance; boxes that hold the origin are not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            foreach (Collider col in Candidates(layerMask, queryTriggerInteraction))
            {
                col.GetBounds(out Vector3 min, out Vector3 max);
                float? d = Enter(origin, dir, min, max);
                if (d.HasValue && d.Value <= best)
                {
                    best = d.Value;
                    hitInfo = new RaycastHit { mCollider = col };
                }
            }
            return !(hitInfo.mCollider is null);
        }

        static float? Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            bool inside = true;
            float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (oo[i] < lo[i] || oo[i] > hi[i]) inside = false;
                if (Math.Abs(dd[i]) < 1e-8f)
                {
                    if (oo[i] < lo[i] || oo[i] > hi[i]) return null;
                    continue;
                }
                float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
                tNear = Math.Max(tNear, Math.Min(t1, t2));
                tFar = Math.Min(tFar, Math.Max(t1, t2));
            }
            if (inside || tNear > tFar || tNear < 0f) return null;
            return tNear;
        }

        /// <summary>Every box that a sphere of the radius touches on its way along the direction.</summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            int steps = (int)Math.Ceiling(maxDistance / Math.Max(radius * 0.25f, 0.01f)) + 1;
            foreach (Collider col in Candidates(layerMask, queryTriggerInteraction))
            {
                col.GetBounds(out Vector3 min, out Vector3 max);
                for (int i = 0; i < steps; i++)
                {
                    float along = maxDistance * i / Math.Max(steps - 1, 1);
                    Vector3 p = origin + dir * along;
                    Vector3 gap = new Vector3(Math.Max(0f, Math.Max(min.x - p.x, p.x - max.x)), Math.Max(0f, Math.Max(min.y - p.y, p.y - max.y)), Math.Max(0f, Math.Max(min.z - p.z, p.z - max.z)));
                    if (gap.magnitude <= radius)
                    {
                        hits.Add(new RaycastHit { mCollider = col });
                        break;
                    }
                }
            }
            return hits.ToArray();
        }
    }
}
