// Stand-in for Unity's UnityEngine.Camera (engine API), headless: projection math only.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A camera looking along +Z of its transform. Viewport (0,0) is bottom-left, (1,1) top-right;
    /// a viewport point's z is the distance along the camera's forward.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public bool orthographic;
        public float orthographicSize = 5f;

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var c in Engine.FindAll<Camera>())
                {
                    if (c.enabled && c.gameObject.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        // Half extents of the view at distance 1 (perspective) or of the view box (orthographic).
        void HalfExtents(out float hx, out float hy)
        {
            hy = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            hx = hy * aspect;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hx;
            float hy;
            HalfExtents(out hx, out hy);
            float depth = orthographic || local.z == 0f ? 1f : local.z;
            return new Vector3(local.x / (depth * hx) * 0.5f + 0.5f, local.y / (depth * hy) * 0.5f + 0.5f, local.z);
        }

        /// <summary>The ray from the near plane through a screen point (pixels, z ignored).</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float hx;
            float hy;
            HalfExtents(out hx, out hy);
            float sx = (pos.x / Screen.width) * 2f - 1f;
            float sy = (pos.y / Screen.height) * 2f - 1f;
            Quaternion rot = transform.rotation;
            if (orthographic)
            {
                Vector3 start = new Vector3(sx * hx, sy * hy, nearClipPlane);
                return new Ray(transform.position + rot * start, rot * Vector3.forward);
            }
            Vector3 dir = new Vector3(sx * hx, sy * hy, 1f);
            return new Ray(transform.position + rot * (dir * nearClipPlane), rot * dir);
        }
    }
}
