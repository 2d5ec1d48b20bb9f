// Stand-in for the Unity engine: WaitForSeconds, a coroutine's wait in scaled time.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float _Seconds;

        public WaitForSeconds(float seconds)
        {
            _Seconds = seconds;
        }
    }
}
