// Stands in for UnityEngine.Rect's point test.
namespace UnityEngine
{
    public partial struct Rect
    {
        /// <summary>Inside takes the left and top edges, not the right and bottom ones.</summary>
        public bool Contains(Vector3 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
    }
}
