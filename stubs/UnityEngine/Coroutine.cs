// Stand-in for the Unity engine: a running coroutine of a MonoBehaviour.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A routine and the scaled time it still waits for.
    /// </summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour _Owner;
        private readonly IEnumerator _Routine;
        internal float _Wait;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _Owner = owner;
            _Routine = routine;
        }

        /// <summary>
        /// Runs to the next yield; false when the routine has ended.
        /// </summary>
        internal bool Advance()
        {
            if (!_Routine.MoveNext()) return false;
            _Wait = _Routine.Current is WaitForSeconds wait ? wait._Seconds : 0;
            return true;
        }
    }
}
