// Stand-in for Unity's Camera: a perspective camera looking along its transform's forward (engine stand-in; see README).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Projection uses only fieldOfView, the viewport and the transform; there is no orthographic
    /// mode, far plane, projection matrix or drawing.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float depth;
        public int cullingMask = -1;
        public int eventMask = -1;
        private Rect m_Rect = new Rect(0, 0, 1, 1);

        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras) if (c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled) list.Add(c);
                return list.ToArray();
            }
        }

        /// <summary>The viewport in normalized screen coordinates, kept in step with pixelRect.</summary>
        public Rect rect { get { return m_Rect; } set { m_Rect = value; } }

        public Rect pixelRect
        {
            get { return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height); }
            set { m_Rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }

        /// <summary>
        /// Read-only here and always taken from pixelRect, whereas Unity also lets a script set the
        /// aspect.
        /// </summary>
        public float aspect { get { Rect r = pixelRect; return r.width / r.height; } }

        private float HalfHeight(float depth) { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth; }

        /// <summary>z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return ViewportToWorldPoint(new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            var local = new Vector3((position.x * 2f - 1f) * h * aspect, (position.y * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z);
            Rect r = pixelRect;
            return new Vector3(r.x + (local.x / (h * aspect) + 1f) * 0.5f * r.width, r.y + (local.y / h + 1f) * 0.5f * r.height, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }

        public override string ToString()
        {
            return "Camera depth=" + depth + " fov=" + fieldOfView + " rect=" + m_Rect + (enabled ? "" : " disabled");
        }
    }
}
