// Stand-in for the Unity engine: UnityEngine.UI.Text.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Font font;
        public int fontSize = 14;
    }
}
