// Stand-in for the Unity engine: RectTransformUtility, for a screen-space canvas.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>
        /// A screen point in the rectangle's own space, for a rectangle centred on the screen.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - new Vector2(Screen.width / 2f, Screen.height / 2f);
            return true;
        }
    }
}
