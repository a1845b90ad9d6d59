// Stands in for UnityEngine.Collision and ContactPoint: what OnCollisionEnter receives. Bodies here move
// without colliding, so the engine sends none.
namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 point { get; }
        public Vector3 normal { get; }
        public Collider thisCollider { get; }
        public Collider otherCollider { get; }
    }

    public class Collision
    {
        public ContactPoint[] contacts { get; } = new ContactPoint[0];
    }
}
