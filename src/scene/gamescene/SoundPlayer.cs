/*
 * Plays the level's sound effects from one scene object that other scripts reach through
 * Instance(). Play first checks the "sound" flag in the save data and does nothing when it is
 * false; otherwise it picks the AudioSource that matches the SOUND value. The landing sound is
 * rate-limited by a 0.3 s countdown kept in Update. The win sound starts a coroutine that sets the
 * music volume to 0.5 once the clip has ended.
 */
using com.selredor.salvation.common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.selredor.salvation.scene.gamescene
{
    /// <summary>
    /// 音效播放器
    /// </summary>
    public class SoundPlayer : MonoBehaviour
    {

        private static SoundPlayer _Instance;

        [Header("落地声")]
        public AudioSource FallDown;

        [Header("捡道具声")]
        public AudioSource Pick;

        [Header("污水下降声")]
        public AudioSource SewageFall;

        [Header("暂停道具效果声")]
        public AudioSource PauseEffect;

        [Header("海棉出现效果声")]
        public AudioSource SpongeShow;

        [Header("吹风机启动效果声")]
        public AudioSource Wave;

        [Header("到达终点效果声")]
        public AudioSource Win;

        [Header("失重效果声")]
        public AudioSource LostGravity;

        [Header("显示目标物品")]
        public AudioSource GetTarget;

        [Header("水珠人死亡")]
        public AudioSource Dead;

        [Header("未获取目标物品")]
        public AudioSource DontGetTarget;

        [Header("落石")]
        public AudioSource DropBox;


        /// <summary>
        /// The last sound passed to Play while sound is on; only the FallDown check reads it.
        /// </summary>
        private SOUND _CurrentSound;
        /// <summary>
        /// Countdown for the FallDown limit, decreased in Update.
        /// </summary>
        private float _DelayTime;

        /// <summary>
        /// 获得SoundPlayer的实例
        /// </summary>
        /// <returns></returns>
        public static SoundPlayer Instance()
        {
            return _Instance;
        }


        void Awake()
        {
            _Instance = this;
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (_DelayTime > 0)
            {
                _DelayTime -= Time.deltaTime;
            }
        }

        /// <summary>
        /// 播放
        /// </summary>
        /// <param name="sound"></param>
        public void Play(SOUND sound)
        {
            // The save-data entry must be a JSON boolean, or this cast throws.
            if (!(bool)GlobalManager.Instance().SaveData["sound"])
            {
                return;
            }

            switch (sound)
            {
                case SOUND.FallDown:
                    // A repeated landing within 0.3 s of the last one is dropped, e.g. two
                    // landings 0.1 s apart play once; a different sound in between lets the next
                    // landing play at once.
                    if (_CurrentSound != sound || _DelayTime <= 0)
                    {
                        FallDown.Play();
                        _DelayTime = 0.3f;
                    }
                    break;
                case SOUND.Pick:
                    Pick.Play();
                    break;
                case SOUND.SewageFall:
                    SewageFall.Play();
                    break;
                case SOUND.PauseEffect:
                    PauseEffect.Play();
                    break;

                case SOUND.SpongeShow:
                    SpongeShow.Play();
                    break;
                case SOUND.Wave:
                    Wave.Play();
                    break;
                case SOUND.Win:
                    Win.Play();
                    // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the wait
                    // does not advance.
                    StartCoroutine(Callback(Win.clip.length));
                    break;
                case SOUND.LostGravity:
                    LostGravity.Play();
                    break;
                case SOUND.GetTarget:
                    GetTarget.Play();
                    break;
                case SOUND.Dead:
                    Dead.Play();
                    break;
                case SOUND.DontGetTarget:
                    DontGetTarget.Play();
                    break;
                case SOUND.DropBox:
                    DropBox.Play();
                    break;
            }
            // Recorded for every sound, not only FallDown, which lets a landing right after
            // another sound skip the delay.
            _CurrentSound = sound;
        }

        private IEnumerator Callback(float time)
        {
            yield return new WaitForSeconds(time);
            Debug.Log("音效播放完了");
            MusicPlayer.Instance.ChangeVolume(0.5f);
        }


        /// <summary>
        /// Values start at 1, so default(SOUND), the initial value of _CurrentSound, matches no
        /// member.
        /// </summary>
        public enum SOUND
        {
            FallDown = 1,
            Pick = 2,
            SewageFall = 3,
            PauseEffect = 4,
            SpongeShow = 5,
            Wave = 6,
            Win = 7,
            LostGravity = 8,
            GetTarget = 9,
            Dead = 10,
            DontGetTarget = 11,
            DropBox = 12
          
        }
    }
}
