// Stand-in for Unity's Camera: an orthographic projection from its transform, viewport rect, Camera.main.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        /// <summary>
        /// Read-only and always from screen and viewport size; Unity also lets code set it.
        /// </summary>
        public float aspect
        {
            get { return Screen.width * rect.width / (Screen.height * rect.height); }
        }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Object found in FindObjectsOfType(typeof(Camera)))
                {
                    Camera camera = (Camera)found;
                    if (camera.enabled && camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Always treats the camera as orthographic; Unity projects with perspective unless the
        /// camera is orthographic.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var local = new Vector3((position.x - 0.5f) * 2f * orthographicSize * aspect, (position.y - 0.5f) * 2f * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * Screen.width * rect.width + rect.x * Screen.width,
                position.y * Screen.height * rect.height + rect.y * Screen.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3((position.x - rect.x * Screen.width) / (Screen.width * rect.width),
                (position.y - rect.y * Screen.height) / (Screen.height * rect.height), position.z);
        }
    }
}
