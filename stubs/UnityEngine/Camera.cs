// Stands in for UnityEngine.Camera: a perspective (60 degrees high unless set) or orthographic view over the whole Screen; nothing is rendered.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; }

        /// <summary>The first enabled camera tagged "MainCamera" on an active object, or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                    if (((Camera)o).enabled && ((Camera)o).tag == "MainCamera") return (Camera)o;
                return null;
            }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        /// <summary>The ray from the camera through a screen pixel (origin bottom-left).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 viewport = new Vector3(position.x / pixelWidth, position.y / pixelHeight, 0f);
            if (orthographic) return new Ray(ViewportToWorldPoint(viewport), transform.forward);
            return new Ray(transform.position, transform.rotation * ViewDirection(viewport));
        }

        /// <summary>The world point at depth position.z in front of the camera under a screen pixel.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }

        /// <summary>Viewport (0..1 from the bottom-left) to screen pixels; z is kept.</summary>
        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
        }

        /// <summary>The world point at depth position.z in front of the camera under a viewport point.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 local = orthographic
                ? new Vector3((2f * position.x - 1f) * orthographicSize * aspect, (2f * position.y - 1f) * orthographicSize, position.z)
                : ViewDirection(position) * position.z;
            return transform.position + transform.rotation * local;
        }

        /// <summary>Where a world point lies on the screen in pixels; z is its depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        /// <summary>Where a world point lies in the viewport; z is its depth in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = orthographic ? orthographicSize : HalfHeight() * local.z;
            if (halfHeight == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3((local.x / (halfHeight * aspect) + 1f) * 0.5f, (local.y / halfHeight + 1f) * 0.5f, local.z);
        }

        /// <summary>In camera space, the perspective direction through a viewport point, one unit forward.</summary>
        private Vector3 ViewDirection(Vector3 viewport)
        {
            float h = HalfHeight();
            return new Vector3((2f * viewport.x - 1f) * h * aspect, (2f * viewport.y - 1f) * h, 1f);
        }

        /// <summary>Half the view's height one unit in front of a perspective camera.</summary>
        private float HalfHeight() { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); }
    }

    public static class Screen
    {
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
    }
}
