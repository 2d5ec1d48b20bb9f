// Stand-in for the Unity engine: Camera, an orthographic view box.
namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking down z, orthographicSize high on each side of its centre.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The active camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    if (go.GetComponent<Camera>() is Camera camera && camera.enabled) return camera;
                }
                return null;
            }
        }

        internal Vector2 HalfSize
        {
            get { return new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize); }
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - 0.5f) * 2 * HalfSize.x, centre.y + (position.y - 0.5f) * 2 * HalfSize.y, centre.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(((position.x - centre.x) / (2 * HalfSize.x) + 0.5f) * Screen.width,
                               ((position.y - centre.y) / (2 * HalfSize.y) + 0.5f) * Screen.height, position.z - centre.z);
        }
    }
}
