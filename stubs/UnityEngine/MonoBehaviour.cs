// Stand-in for the Unity engine: MonoBehaviour, the base of the game's scripts.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A script: the host calls its messages (Awake, Start, Update, ...) by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool _Awoken;
        internal bool _Started;

        /// <summary>
        /// Runs the routine at once up to its first yield; the host resumes it each frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Advance()) Host.Coroutines.Add(coroutine);
        }
    }
}
