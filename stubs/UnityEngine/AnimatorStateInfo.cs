// Stand-in for the Unity engine: AnimatorStateInfo.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public readonly float normalizedTime;

        internal AnimatorStateInfo(float normalizedTime)
        {
            this.normalizedTime = normalizedTime;
        }
    }
}
