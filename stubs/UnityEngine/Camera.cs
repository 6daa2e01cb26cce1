// Engine stand-in: UnityEngine.Camera (a perspective camera filling the screen, looking along +z).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;

        public float aspect
        {
            get { return Screen.width / (float)Screen.height; }
        }

        /// <summary>The first live camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Host.Live<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        private float TanHalfFieldOfView
        {
            get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
        }

        /// <summary>Pixels from the bottom-left corner; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 view = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = view.z * TanHalfFieldOfView, halfWidth = halfHeight * aspect;
            return new Vector3((view.x / halfWidth + 1f) * 0.5f * Screen.width, (view.y / halfHeight + 1f) * 0.5f * Screen.height, view.z);
        }

        /// <summary>The point under the pixel (x, y) at depth z in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * TanHalfFieldOfView, halfWidth = halfHeight * aspect;
            var view = new Vector3((position.x / Screen.width * 2f - 1f) * halfWidth, (position.y / Screen.height * 2f - 1f) * halfHeight, position.z);
            return transform.position + transform.rotation * view;
        }

        /// <summary>From the near plane through the pixel.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }
    }
}
