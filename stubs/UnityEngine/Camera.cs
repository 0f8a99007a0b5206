// Stand-in for UnityEngine.Camera: an orthographic camera over the whole screen. main is the
// enabled camera on an active object tagged "MainCamera". Render draws nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.cameras)
                    if (!c.destroyed && c.enabled && c.m_gameObject.m_activeInHierarchy && c.m_gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        /// <summary>
        /// Read-only here and always width over height; Unity's aspect can also be set.
        /// </summary>
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        public void Render() { }

        Vector3 HalfView { get { return new Vector3(orthographicSize * aspect, orthographicSize, 1f); } }

        /// <summary>
        /// Private here, though Unity's Camera makes ViewportToWorldPoint public.
        /// </summary>
        Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 h = HalfView;
            Vector3 local = new Vector3((v.x * 2f - 1f) * h.x, (v.y * 2f - 1f) * h.y, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 h = HalfView;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(local.x / h.x * 0.5f + 0.5f, local.y / h.y * 0.5f + 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            return ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        // The world rectangle in view (x, y).
        internal Rect ViewRect
        {
            get
            {
                Vector3 c = transform.position, h = HalfView;
                return new Rect(c.x - h.x, c.y - h.y, 2f * h.x, 2f * h.y);
            }
        }
    }
}
