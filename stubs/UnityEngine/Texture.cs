// Stands in for UnityEngine.Texture and Texture2D: image assets, known by name.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }
}
