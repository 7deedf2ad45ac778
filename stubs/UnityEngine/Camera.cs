// Stand-in for Unity's Camera: an orthographic or perspective projection from the camera's
// transform onto its rect of the Screen; projectionMatrix is kept as plain data.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
        public Rect rect = new Rect(0, 0, 1, 1);
        bool customProjection;
        Matrix4x4 projection;

        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        public static Camera mainCamera { get { return main; } }

        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
        public float aspect { get { Rect p = pixelRect; return p.height > 0 ? p.width / p.height : 1; } }

        // Until set, the matrix Unity would build from the projection settings.
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (customProjection) return projection;
                float h = orthographicSize, w = h * aspect;
                return orthographic ? Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane)
                    : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
            }
            set { projection = value; customProjection = true; }
        }

        // Half the view's extent at distance z from the camera, in world units.
        Vector2 HalfExtent(float z)
        {
            float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 e = HalfExtent(v.z);
            Rect p = pixelRect;
            return new Vector3(p.x + (v.x / e.x + 1) / 2 * p.width, p.y + (v.y / e.y + 1) / 2 * p.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector2 e = HalfExtent(position.z);
            Rect p = pixelRect;
            var v = new Vector3(((position.x - p.x) / p.width * 2 - 1) * e.x, ((position.y - p.y) / p.height * 2 - 1) * e.y, position.z);
            return transform.position + transform.rotation * v;
        }
    }
}
