// Engine stand-in: UnityEngine.Collider, SphereCollider and BoxCollider (boxes stay axis-aligned).
using System;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        /// <summary>The world box around the shape.</summary>
        public abstract Bounds bounds { get; }

        /// <summary>Distance along the ray to where it enters the shape, or -1 (rays starting inside miss).</summary>
        internal abstract float Intersect(Ray ray);

        internal static Vector3 Abs(Vector3 v)
        {
            return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }

        internal float worldRadius
        {
            get
            {
                Vector3 scale = Abs(transform.lossyScale);
                return radius * Math.Max(scale.x, Math.Max(scale.y, scale.z));
            }
        }

        public override Bounds bounds
        {
            get { return new Bounds(worldCenter, Vector3.one * (2f * worldRadius)); }
        }

        internal override float Intersect(Ray ray)
        {
            Vector3 offset = ray.origin - worldCenter;
            float r = worldRadius, b = Vector3.Dot(offset, ray.direction), c = offset.sqrMagnitude - r * r;
            float discriminant = b * b - c;
            if (c <= 0f || b > 0f || discriminant < 0f) return -1f;
            float distance = -b - (float)Math.Sqrt(discriminant);
            return distance;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            // Rotation is ignored in this stub: the box keeps the world axes with the scaled size,
            // whereas Unity's bounds enclose the rotated box.
            get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, Abs(transform.lossyScale))); }
        }

        internal override float Intersect(Ray ray)
        {
            Bounds box = bounds;
            if (box.Contains(ray.origin)) return -1f;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = Axis(ray.origin, axis), direction = Axis(ray.direction, axis);
                float lo = Axis(box.min, axis), hi = Axis(box.max, axis);
                if (Math.Abs(direction) < 1e-9f)
                {
                    if (origin < lo || origin > hi) return -1f;
                    continue;
                }
                float t1 = (lo - origin) / direction, t2 = (hi - origin) / direction;
                if (Math.Min(t1, t2) > near)
                {
                    near = Math.Min(t1, t2);
                }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0f ? near : -1f;
        }

        internal static float Axis(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }

        internal static Vector3 Axis(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value;
            else if (axis == 1) v.y = value;
            else v.z = value;
            return v;
        }
    }
}
