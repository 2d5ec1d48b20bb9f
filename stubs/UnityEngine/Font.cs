// Stand-in for the Unity engine: Font, known by its name only.
namespace UnityEngine
{
    public class Font : Object
    {
    }
}
