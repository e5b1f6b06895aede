// Stands in for the engine's Camera: holds its settings and converts points with a plain perspective
// projection from its transform; nothing is rendered.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float m_Aspect = -1f;

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        // Width over height of the camera's part of the screen, unless set.
        public float aspect
        {
            get
            {
                if (m_Aspect > 0f)
                    return m_Aspect;
                float h = Screen.height * rect.height;
                return h > 0f ? Screen.width * rect.width / h : 1f;
            }
            set { m_Aspect = value; }
        }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled)
                        return cam;
                }
                return null;
            }
        }

        // The camera being rendered with; there is no rendering, so none.
        public static Camera current { get { return null; } }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            float w = Screen.width * rect.width, h = Screen.height * rect.height;
            return new Vector3((position.x - Screen.width * rect.x) / w, (position.y - Screen.height * rect.y) / h, position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float depth = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            return new Vector3(0.5f + 0.5f * local.x / (depth * tan * aspect), 0.5f + 0.5f * local.y / (depth * tan), local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ScreenToViewportPoint(position);
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 dir = transform.rotation * new Vector3((v.x * 2f - 1f) * tan * aspect, (v.y * 2f - 1f) * tan, 1f);
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }
    }
}
