// Stand-in for the Unity engine: BoxCollider2D.
namespace UnityEngine
{
    /// <summary>
    /// A box centred at the position plus offset, of its size.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds
        {
            get { return new Bounds(transform.position + (Vector3)offset, size); }
        }
    }
}
