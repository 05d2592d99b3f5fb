// Stand-in for UnityEngine.Bounds (no Unity here): the members the game and the stand-in call.
using System;

namespace UnityEngine
{
    // An axis-aligned box, kept as its centre and half-size.
    [Serializable]
    public struct Bounds
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 min
        {
            get { return m_Center - m_Extents; }
        }

        public Vector3 max
        {
            get { return m_Center + m_Extents; }
        }

        // Grows the box just enough to take in point.
        public void Encapsulate(Vector3 point)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            lo = new Vector3(MathF.Min(lo.x, point.x), MathF.Min(lo.y, point.y), MathF.Min(lo.z, point.z));
            hi = new Vector3(MathF.Max(hi.x, point.x), MathF.Max(hi.y, point.y), MathF.Max(hi.z, point.z));
            m_Extents = (hi - lo) * 0.5f;
            m_Center = lo + m_Extents;
        }

        // True when the boxes overlap or touch.
        public bool Intersects(Bounds bounds)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            Vector3 otherLo = bounds.min;
            Vector3 otherHi = bounds.max;
            return lo.x <= otherHi.x && hi.x >= otherLo.x
                && lo.y <= otherHi.y && hi.y >= otherLo.y
                && lo.z <= otherHi.z && hi.z >= otherLo.z;
        }

        // Slab test. On a hit, distance is how far along the ray it enters the box; that is
        // negative (the entry behind the origin) when the ray starts inside the box.
        public bool IntersectRay(Ray ray, out float distance)
        {
            distance = 0f;
            Vector3 origin = ray.origin;
            Vector3 direction = ray.direction;
            Vector3 lo = min;
            Vector3 hi = max;
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = origin[axis];
                float d = direction[axis];
                if (MathF.Abs(d) < 1e-12f)
                {
                    if (o < lo[axis] || o > hi[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[axis] - o) / d;
                float t2 = (hi[axis] - o) / d;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > near)
                {
                    near = t1;
                }
                if (t2 < far)
                {
                    far = t2;
                }
                if (near > far)
                {
                    return false;
                }
            }
            if (far < 0f)
            {
                return false;
            }
            distance = float.IsNegativeInfinity(near) ? 0f : near;
            return true;
        }
    }
}
