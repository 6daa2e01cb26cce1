// Engine stand-in: UnityEngine.Rigidbody (moved by Physics.Step each fixed step).
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        private Vector3 _acceleration;
        private Vector3 _velocityChange;
        private Vector3? _movePosition;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        /// <summary>Force and Acceleration act over the next fixed step; Impulse and VelocityChange at once in it.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: _acceleration += force / mass; break;
                case ForceMode.Acceleration: _acceleration += force; break;
                case ForceMode.Impulse: _velocityChange += force / mass; break;
                case ForceMode.VelocityChange: _velocityChange += force; break;
            }
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        /// <summary>Moves the body to the position in the next physics step.</summary>
        public void MovePosition(Vector3 position)
        {
            _movePosition = position;
        }

        /// <summary>
        /// One semi-implicit Euler step: velocity from gravity and the forces added since the last
        /// step, then drag, then the transform moves.
        /// </summary>
        internal void Integrate(float dt)
        {
            if (_movePosition.HasValue)
            {
                transform.position = _movePosition.Value;
                _movePosition = null;
            }
            if (!isKinematic)
            {
                Vector3 v = velocity + (_acceleration + (useGravity ? Physics.gravity : Vector3.zero)) * dt + _velocityChange;
                velocity = v * Math.Max(0f, 1f - drag * dt);
                angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
                transform.position += velocity * dt;
                float degrees = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
                if (degrees > 0f)
                {
                    transform.rotation = Quaternion.AngleAxis(degrees, angularVelocity) * transform.rotation;
                }
            }
            _acceleration = _velocityChange = Vector3.zero;
        }
    }
}
