// Stand-in for the Unity engine: Collision2D, what an OnCollision message tells of the other side.
namespace UnityEngine
{
    public class Collision2D
    {
        public Collider2D collider { get; private set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }

        internal Collision2D(Collider2D other)
        {
            collider = other;
        }
    }
}
