// Engine stand-in: UnityEngine.Physics (gravity, the fixed step with sphere contacts, raycasts).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        /// <summary>Part of the normal speed a bounce keeps.</summary>
        private const float Restitution = 0.5f;

        /// <summary>Normal speeds below this come to rest instead of bouncing (Unity's default bounce threshold).</summary>
        private const float BounceThreshold = 2f;

        /// <summary>Shapes this close count as touching (Unity's default contact offset).</summary>
        private const float ContactOffset = 0.01f;

        private static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        #region STEP

        /// <summary>
        /// Moves every live non-kinematic body, then resolves the contacts of their spheres with the other
        /// shapes: a pair that did not touch in the step before sends OnCollisionEnter to both.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Host.Live<Rigidbody>())
            {
                body.Integrate(dt);
            }
            List<Collider> colliders = LiveColliders();
            List<SphereCollider> spheres = colliders.OfType<SphereCollider>()
                .Where(s => s.attachedRigidbody != null && !s.attachedRigidbody.isKinematic).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            foreach (SphereCollider sphere in spheres)
            {
                foreach (Collider other in colliders)
                {
                    if (other == sphere || other.attachedRigidbody == sphere.attachedRigidbody)
                    {
                        continue;
                    }
                    if (Overlap(sphere, other, out Vector3 normal, out Vector3 point, out float depth))
                    {
                        touching.Add((sphere, other));
                        Resolve(sphere.attachedRigidbody, normal, depth);
                        if (!_touching.Contains((sphere, other)))
                        {
                            sphere.gameObject.SendMessageToAll("OnCollisionEnter", Describe(other, point));
                            other.gameObject.SendMessageToAll("OnCollisionEnter", Describe(sphere, point));
                        }
                    }
                }
            }
            _touching = touching;
        }

        private static List<Collider> LiveColliders()
        {
            return Host.Live<Collider>().Where(c => c.enabled).ToList();
        }

        /// <summary>Whether the sphere touches the other shape; normal points from the other toward the sphere.</summary>
        private static bool Overlap(SphereCollider sphere, Collider other, out Vector3 normal, out Vector3 point, out float depth)
        {
            Vector3 center = sphere.worldCenter;
            float radius = sphere.worldRadius;
            Bounds box = other.bounds;
            point = box.ClosestPoint(center);
            float distance = (center - point).magnitude;
            if (distance > 0f)
            {
                normal = (center - point) / distance;
                depth = radius - distance;
                return depth > -ContactOffset;
            }
            // The centre is inside the box: a fast sphere leaves through the face it came in by (the
            // slab its centre entered last during the step), a resting one through the nearest face.
            Vector3 before = center - sphere.attachedRigidbody.velocity * Time.fixedDeltaTime;
            float latest = 0f;
            depth = float.PositiveInfinity;
            normal = Vector3.up;
            for (int axis = 0; axis < 3; axis++)
            {
                float c = BoxCollider.Axis(center, axis), b = BoxCollider.Axis(before, axis);
                float min = BoxCollider.Axis(box.min, axis), max = BoxCollider.Axis(box.max, axis);
                float outside = Math.Max(min - b, b - max), entered = outside / Math.Abs(c - b);
                bool up = b > max || (outside <= 0f && max - c <= c - min);
                if (outside > 0f ? entered > latest : latest == 0f && Math.Min(c - min, max - c) + radius < depth)
                {
                    latest = outside > 0f ? entered : 0f;
                    depth = (up ? max - c : c - min) + radius;
                    normal = BoxCollider.Axis(Vector3.zero, axis, up ? 1f : -1f);
                    point = BoxCollider.Axis(center, axis, up ? max : min);
                }
            }
            return true;
        }

        /// <summary>
        /// Pushes the body out of the still shape along the normal and bounces its approach speed.
        /// </summary>
        private static void Resolve(Rigidbody body, Vector3 normal, float depth)
        {
            if (depth > 0f)
            {
                body.transform.position += normal * depth;
            }
            float approach = -Vector3.Dot(body.velocity, normal);
            if (approach > 0f)
            {
                float change = approach > BounceThreshold ? approach * (1f + Restitution) : approach;
                body.velocity += normal * change;
            }
        }

        private static Collision Describe(Collider other, Vector3 point)
        {
            var contact = new ContactPoint { point = point };
            return new Collision { collider = other, contacts = new[] { contact } };
        }

        #endregion

        #region RAYCASTS

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            foreach (Collider collider in LiveColliders())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                float distance = collider.Intersect(ray);
                if (distance >= 0f && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { point = ray.GetPoint(distance), distance = distance, collider = collider };
                }
            }
            return hitInfo.collider != null;
        }

        #endregion
    }
}
