// Stand-in for the Unity engine: GeometryUtility, the camera's view box as planes.
namespace UnityEngine
{
    public static class GeometryUtility
    {
        /// <summary>
        /// The left, right, bottom and top sides of the camera's view, facing inwards.
        /// </summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Vector3 c = camera.transform.position;
            Vector2 half = camera.HalfSize;
            return new Plane[]
            {
                new Plane(new Vector3(1, 0, 0), half.x - c.x),
                new Plane(new Vector3(-1, 0, 0), half.x + c.x),
                new Plane(new Vector3(0, 1, 0), half.y - c.y),
                new Plane(new Vector3(0, -1, 0), half.y + c.y)
            };
        }

        /// <summary>
        /// True unless the box lies wholly behind one of the planes.
        /// </summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane plane in planes)
            {
                Vector3 n = plane.normal;
                Vector3 far = bounds.center + new Vector3(n.x >= 0 ? bounds.extents.x : -bounds.extents.x,
                                                          n.y >= 0 ? bounds.extents.y : -bounds.extents.y,
                                                          n.z >= 0 ? bounds.extents.z : -bounds.extents.z);
                if (n.x * far.x + n.y * far.y + n.z * far.z + plane.distance < 0) return false;
            }
            return true;
        }
    }
}
