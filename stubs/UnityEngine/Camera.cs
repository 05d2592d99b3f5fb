// Stand-in for UnityEngine.Camera (no rendering here): its settings, Camera.main and a real perspective projection over the screen.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;
        public RenderTexture targetTexture;
        public DepthTextureMode depthTextureMode;

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                return GameObject.SceneObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        /// <summary>
        /// Aspect and the screen mapping below take the whole Screen and ignore rect and
        /// targetTexture, unlike Unity, which maps through the camera's own pixel rect.
        /// </summary>
        float Aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        // Half the view's height at distance 1 (perspective) or in units (orthographic).
        float HalfHeight(float z)
        {
            return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z);
            float sx = h == 0f ? 0f : local.x / (h * Aspect);
            float sy = h == 0f ? 0f : local.y / h;
            return new Vector3((sx * 0.5f + 0.5f) * Screen.width, (sy * 0.5f + 0.5f) * Screen.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            float sx = position.x / Screen.width * 2f - 1f;
            float sy = position.y / Screen.height * 2f - 1f;
            Vector3 local = new Vector3(sx * h * Aspect, sy * h, position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
