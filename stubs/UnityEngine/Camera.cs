// Stand-in for Unity's Camera (engine: not rebuilt): nothing is rendered; it maps screen points to rays and back
// through a perspective view from its transform. Screen (0,0) is the bottom-left corner.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        // The host may set the screen size.
        public int pixelWidth { get; set; } = 1080;
        public int pixelHeight { get; set; } = 1920;
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        // The first enabled camera on an active object.
        public static Camera main
        {
            get
            {
                foreach (var go in EngineHost.AllObjects)
                {
                    var cam = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        private float TanHalf { get { return (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0); } }

        // Screen point to the camera's own space at depth z.
        private Vector3 ToView(Vector3 p, float z)
        {
            return new Vector3((2f * p.x / pixelWidth - 1f) * TanHalf * aspect * z, (2f * p.y / pixelHeight - 1f) * TanHalf * z, z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ToView(position, 1f);
            return new Ray(transform.position + transform.rotation * (v * nearClipPlane), transform.rotation * v);
        }

        // x, y in pixels; z = depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Quaternion r = transform.rotation;
            Vector3 d = position - transform.position;
            float x = Vector3.Dot(d, r * Vector3.right), y = Vector3.Dot(d, r * Vector3.up), z = Vector3.Dot(d, r * Vector3.forward);
            return new Vector3((x / (z * TanHalf * aspect) + 1f) * 0.5f * pixelWidth, (y / (z * TanHalf) + 1f) * 0.5f * pixelHeight, z);
        }
    }
}
