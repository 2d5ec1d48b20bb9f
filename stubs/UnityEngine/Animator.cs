// Stand-in for the Unity engine: Animator, playing a one-second clip from its object's activation.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private float _ActiveSince;

        /// <summary>
        /// normalizedTime is the scaled time since the object last became active, over a one-second
        /// clip.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(Time.time - _ActiveSince);
        }

        internal override void OnActivated()
        {
            _ActiveSince = Time.time;
        }
    }
}
