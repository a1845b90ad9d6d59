// Stands in for UnityEngine.Texture and Texture2D: image assets, known by name.
namespace UnityEngine
{
    public class Texture : Object
    {
        /// <summary>No image data is loaded: 0 by 0 pixels.</summary>
        public int width { get; }
        public int height { get; }
    }

    public class Texture2D : Texture
    {
    }
}
