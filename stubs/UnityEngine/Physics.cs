// Stands in for the Unity engine (not Unity's code): box colliders and the ray cast the game's
// scripts call. Boxes are centred on their object and never turned.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    /// <summary>
    /// A box of the given size, centred on its object.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal Vector3 Min { get { return transform.position - size / 2f; } }

        internal Vector3 Max { get { return transform.position + size / 2f; } }

        internal bool Overlaps(BoxCollider other)
        {
            return Min.x < other.Max.x && other.Min.x < Max.x
                && Min.y < other.Max.y && other.Min.y < Max.y
                && Min.z < other.Max.z && other.Min.z < Max.z;
        }

        internal bool Contains(Vector3 point)
        {
            return point.x >= Min.x && point.x <= Max.x && point.y >= Min.y && point.y <= Max.y && point.z >= Min.z && point.z <= Max.z;
        }

        /// <summary>
        /// The distance at which the ray enters the box, or -1.
        /// </summary>
        internal float Entry(Vector3 origin, Vector3 direction)
        {
            float near = 0f, far = float.MaxValue;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] min = { Min.x, Min.y, Min.z }, max = { Max.x, Max.y, Max.z };
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(d[axis]) < 1e-9f)
                {
                    if (o[axis] < min[axis] || o[axis] > max[axis])
                        return -1f;
                    continue;
                }
                float t1 = (min[axis] - o[axis]) / d[axis], t2 = (max[axis] - o[axis]) / d[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1f;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active collider the ray enters within maxDistance; a collider that holds the
        /// origin is skipped, as Unity does.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Vector3 unit = direction / direction.magnitude;
            foreach (GameObject go in EngineHost.objects)
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || !go.activeInHierarchy || box.Contains(origin))
                    continue;
                float distance = box.Entry(origin, unit);
                if (distance >= 0f && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = box, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }
}
