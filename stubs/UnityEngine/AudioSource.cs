// Stand-in for the Unity engine: AudioSource, playing a clip in real time (nothing is heard).
namespace UnityEngine
{
    /// <summary>
    /// A source plays its clip; one that does not loop stops when the clip's length has passed.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        private bool _Playing;
        private float _StartTime;

        public bool isPlaying
        {
            get { return _Playing && clip != null && (loop || Time.unscaledTime - _StartTime < clip.length); }
        }

        public void Play()
        {
            _Playing = true;
            _StartTime = Time.unscaledTime;
        }

        public void Stop()
        {
            _Playing = false;
        }
    }
}
