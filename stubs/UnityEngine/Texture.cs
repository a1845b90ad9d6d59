// Stands in for UnityEngine.Texture: an image asset, known here by its name only.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
