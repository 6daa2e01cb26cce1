// Engine stand-in: UnityEngine.Collision and ContactPoint (what OnCollisionEnter receives).
namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }

        /// <summary>Points from the other collider toward the receiving one.</summary>
        public Vector3 normal { get; internal set; }

        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    /// <summary>Describes the other object of a contact, as seen by the one that receives it.</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }

        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public int contactCount { get { return contacts.Length; } }

        public ContactPoint GetContact(int index)
        {
            return contacts[index];
        }
    }
}
