// Stands in for UnityEngine.Camera: the view's projection settings.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
    }
}
