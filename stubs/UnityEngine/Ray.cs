// Engine stand-in: UnityEngine.Ray and RaycastHit.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            _direction = direction.normalized;
        }

        public Vector3 origin { get; set; }

        /// <summary>
        /// This is read-only here; Unity's Ray also lets direction be set, normalizing the new
        /// value.
        /// </summary>
        public Vector3 direction
        {
            get { return _direction; }
        }

        public Vector3 GetPoint(float distance)
        {
            return origin + _direction * distance;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
    }
}
