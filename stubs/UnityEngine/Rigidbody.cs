// Engine stand-in: UnityEngine.Rigidbody (moved by Physics.Step each fixed step).
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        private Vector3 _acceleration;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;
        public float angularDrag { get; set; } = 0.05f;

        /// <summary>Force and Acceleration act over the next fixed step.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: _acceleration += force / mass; break;
                case ForceMode.Acceleration: _acceleration += force; break;
            }
        }

        /// <summary>
        /// One semi-implicit Euler step: velocity from gravity and the forces added since the last
        /// step, then the transform moves.
        /// </summary>
        internal void Integrate(float dt)
        {
            if (!isKinematic)
            {
                velocity += (_acceleration + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
                angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
                transform.position += velocity * dt;
                float degrees = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
                if (degrees > 0f)
                {
                    transform.rotation = Quaternion.AngleAxis(degrees, angularVelocity) * transform.rotation;
                }
            }
            _acceleration = Vector3.zero;
        }
    }
}
