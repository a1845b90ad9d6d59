// Stands in for UnityEngine.Rect: a 2D rectangle by position and size.
namespace UnityEngine
{
    public partial struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        /// <summary>Moving an edge keeps the opposite edge where it was.</summary>
        public float xMin { get { return x; } set { width += x - value; x = value; } }
        public float xMax { get { return x + width; } set { width = value - x; } }
        public float yMin { get { return y; } set { height += y - value; y = value; } }
        public float yMax { get { return y + height; } set { height = value - y; } }
    }
}
