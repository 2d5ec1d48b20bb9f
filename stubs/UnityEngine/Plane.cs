// Stand-in for the Unity engine: Plane, a normal and a distance from the origin.
namespace UnityEngine
{
    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, float d)
        {
            normal = inNormal;
            distance = d;
        }
    }
}
