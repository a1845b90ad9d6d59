// Stands in for UnityEngine.GUISkin: the set of styles a control draws with.
namespace UnityEngine
{
    public class GUISkin : Object
    {
    }
}
