// Stand-in for the Unity engine: Sprite, known by its name only (the art is blank).
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
