// Stand-in for the Unity engine: the logger behind Debug.logger.
namespace UnityEngine
{
    public class Logger
    {
        public bool logEnabled = true;
    }
}
