// Stand-in for the Unity engine: SpriteRenderer, which shows a sprite.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
