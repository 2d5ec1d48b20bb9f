// Stand-in for the Unity engine: Canvas, a screen-space UI root.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}
