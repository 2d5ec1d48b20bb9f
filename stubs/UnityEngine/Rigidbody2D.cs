// Stand-in for the Unity engine: Rigidbody2D, a body that the small physics step moves.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }
}
