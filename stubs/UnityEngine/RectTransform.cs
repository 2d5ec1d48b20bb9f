// Stand-in for the Unity engine: RectTransform, the transform of a UI object.
namespace UnityEngine
{
    /// <summary>
    /// A UI transform; anchoredPosition is its place from the parent's centre.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
