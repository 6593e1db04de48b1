// Stand-in for Unity's Camera: nothing is rendered, but it projects between world, viewport and
// screen space from its transform, field of view (or orthographic size), clip planes and the
// Screen size, as Unity does. Camera.main is the first enabled camera tagged "MainCamera".
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        float? m_Aspect;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }
        /// <summary>
        /// Once set, this value stays for good here, as there is no ResetAspect, which in Unity
        /// goes back to the ratio of the pixel rect.
        /// </summary>
        public float aspect
        {
            get { return m_Aspect ?? (pixelHeight == 0 ? 1f : pixelRect.width / pixelRect.height); }
            set { m_Aspect = value; }
        }

        public static Camera main
        {
            get
            {
                return Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        // Camera space looks down -z, as in OpenGL: the transform's forward is flipped.
        public Matrix4x4 worldToCameraMatrix
        {
            // Always computed from the transform here; Unity's worldToCameraMatrix can also be
            // assigned, and keeps that matrix until ResetWorldToCameraMatrix.
            get
            {
                Matrix4x4 flip = Matrix4x4.identity;
                flip.m22 = -1f;
                return flip * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
            }
        }
        public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }
        /// <summary>
        /// Always rebuilt from the camera's settings here; in Unity this matrix can also be
        /// assigned and stays until ResetProjectionMatrix is called.
        /// </summary>
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (!orthographic) return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
                float h = orthographicSize, w = h * aspect, n = nearClipPlane, f = farClipPlane;
                Matrix4x4 m = Matrix4x4.identity;
                m.m00 = 1f / w; m.m11 = 1f / h; m.m22 = -2f / (f - n); m.m23 = -(f + n) / (f - n);
                return m;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = worldToCameraMatrix.MultiplyPoint3x4(position);
            Vector3 ndc = projectionMatrix.MultiplyPoint(v);
            return new Vector3((ndc.x + 1f) * 0.5f, (ndc.y + 1f) * 0.5f, -v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            // A point of the viewport's line of sight, in camera space, scaled to depth z.
            Vector3 onNear = projectionMatrix.inverse.MultiplyPoint(new Vector3(position.x * 2f - 1f, position.y * 2f - 1f, -1f));
            Vector3 v = orthographic ? new Vector3(onNear.x, onNear.y, -position.z) : onNear * (position.z / -onNear.z);
            return cameraToWorldMatrix.MultiplyPoint3x4(v);
        }
        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
    }
}
