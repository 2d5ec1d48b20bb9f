// Stand-in for the Unity engine: Collider2D.
namespace UnityEngine
{
    /// <summary>
    /// A 2D collider: solid, or a trigger that only reports touches.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); }
        }
    }
}
