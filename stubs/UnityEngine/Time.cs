// Stand-in for the Unity engine: Time, each frame lasting 0.02 s of real time.
namespace UnityEngine
{
    /// <summary>
    /// Frame time: deltaTime is 0.02 scaled by timeScale; time counts scaled time, unscaledTime
    /// real time.
    /// </summary>
    public static class Time
    {
        internal const float FRAME = 0.02f;

        public static float timeScale = 1;

        public static float deltaTime
        {
            get { return FRAME * timeScale; }
        }

        public static float time { get; internal set; }

        public static float unscaledTime { get; internal set; }
    }
}
