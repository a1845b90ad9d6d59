// Stands in for UnityEngine.Collider and BoxCollider: the hit shape of an object, which can be switched off.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>A unit box around the object's origin, scaled and turned with its transform.</summary>
    public class BoxCollider : Collider
    {
    }
}
