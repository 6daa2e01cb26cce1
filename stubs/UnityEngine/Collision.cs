// Engine stand-in: UnityEngine.Collision and ContactPoint (what OnCollisionEnter receives).
namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    /// <summary>Describes the other object of a contact, as seen by the one that receives it.</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }

        public GameObject gameObject { get { return collider.gameObject; } }
    }
}
