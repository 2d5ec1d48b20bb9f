/*
 * Keeps a single background-music player alive across scene loads and plays at most one of three
 * AudioSources at a time, recording which one in _CurrentMusic. Play stops the current track
 * before starting a new one and ignores repeat requests for the same track. Stop and ChangeVolume
 * act only on the recorded current track. GlobalManager sets IsStopMusic from the saved music
 * setting, and while it is true Play does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.selredor.salvation.common
{
    public class MusicPlayer : MonoBehaviour
    {
        public enum MUSIC
        {
            /// <summary>
            /// Null means no track is recorded as playing.
            /// </summary>
            Null = 0,
            UIMusic = 1,
            GameSceneMusic = 2,
            Chapter_1_TitleFilmMusic = 3
        }

        [Header("UI界面背景音乐")]
        public AudioSource UIMusic;
        [Header("章节一片头动画背景音乐")]
        public AudioSource Chapter_1_TitleFilmMusic;
        [Header("游戏场景背景音乐")]
        public AudioSource GameSceneMusic;

        /// <summary>
        /// Runtime-only flag that is not saved with the scene. GameInit sets it from the save file.
        /// </summary>
        [System.NonSerialized]
        public bool IsStopMusic;//是否静止播放音乐

        /// <summary>
        /// The track Play last started. Stop resets it to Null, and the other methods use it to
        /// pick which AudioSource to act on.
        /// </summary>
        private MUSIC _CurrentMusic;

        private static MusicPlayer _Instance;
        /// <summary>
        /// Looks for an existing player in the scene first. If there is none, it adds the component
        /// to a new empty GameObject, whose Awake then registers it and keeps it across scene
        /// loads.
        /// </summary>
        public static MusicPlayer Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = FindObjectOfType(typeof(MusicPlayer)) as MusicPlayer;
                    if (_Instance == null)
                    {
                        GameObject go = new GameObject();
                        _Instance = go.AddComponent(typeof(MusicPlayer)) as MusicPlayer;
                    }
                }
                return _Instance;
            }
        }



        public void Awake()
        {
            // Called before the duplicate check, so the object that stays is the one kept across
            // scene loads.
            DontDestroyOnLoad(gameObject);

            // The first instance wins (also when Instance already looked it up); copies placed in
            // later scenes destroy themselves.
            if (_Instance == null)
            {
                this._CurrentMusic = MUSIC.Null;
                _Instance = this;
            }
            else if (_Instance != this)
            {
                DestroyObject(gameObject);
            }
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void Play(MUSIC music)
        {
            Debug.Log("播放音乐:" + music);

            // While muted, the request is neither played nor recorded, and any track already
            // playing keeps playing.
            if (IsStopMusic)
            {
                return;
            }


            // Asking for the track already playing leaves it running instead of restarting it from
            // the beginning.
            if (_CurrentMusic == music)
            {
                return;
            }

            Stop();

            // Recorded even when the matching AudioSource is unassigned, so a repeat request for
            // it is ignored until another track or Stop changes this.
            _CurrentMusic = music;

            switch (music)
            {
                case MUSIC.UIMusic:
                    if (UIMusic != null)
                    {
                        UIMusic.Play();
                    }
                    break;
                case MUSIC.GameSceneMusic:
                    if (GameSceneMusic != null)
                    {
                        Debug.Log("播放游戏场景音乐，音量" + GameSceneMusic.volume);
                        GameSceneMusic.Play();
                    }
                    break;
                case MUSIC.Chapter_1_TitleFilmMusic:
                    if (Chapter_1_TitleFilmMusic != null)
                    {
                        Debug.Log("播放章节1片头音乐");
                        this.Chapter_1_TitleFilmMusic.Play();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 停止当前正在播放的音乐
        /// </summary>
        public void Stop()
        {
            // Resetting to Null afterwards lets the next Play of any track start it.
            switch (this._CurrentMusic)
            {
                case MUSIC.UIMusic:
                    this.UIMusic.Stop();
                    break;
                case MUSIC.GameSceneMusic:
                    this.GameSceneMusic.Stop();
                    break;
                case MUSIC.Chapter_1_TitleFilmMusic:
                    this.Chapter_1_TitleFilmMusic.Stop();
                    break;
                default:
                    break;
            }
            this._CurrentMusic = MUSIC.Null;
        }

        /// <summary>
        /// 改变播放音乐的音量
        /// </summary>
        /// <param name="volume"></param>
        public void ChangeVolume(float volume)
        {
            // Only the current track's volume changes. Tracks started later keep their own volume.
            switch (this._CurrentMusic)
            {
                case MUSIC.UIMusic:
                    if (UIMusic != null)
                    {
                        this.UIMusic.volume = volume;
                    }
                    break;
                case MUSIC.GameSceneMusic:
                    if (GameSceneMusic != null)
                    {
                        this.GameSceneMusic.volume = volume;
                    }
                    break;
                case MUSIC.Chapter_1_TitleFilmMusic:
                    if(Chapter_1_TitleFilmMusic != null)
                    {
                        this.Chapter_1_TitleFilmMusic.volume = volume;
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
