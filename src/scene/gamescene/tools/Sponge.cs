/*
 * Moves the sponge along its local up axis in a loop: hidden for HideTime, rising by RaiseDistance
 * at a constant speed, holding at the top for ShowTime, then sinking back. Update drives the two
 * phases with countdowns and the flags _IsUpFinished and _IsDownFinished. Each phase ends when the
 * world y passes its target height. The rise sound plays once per rise, and only when the sponge
 * is in view.
 */
using com.selredor.salvation.scene.gamescene;
using UnityEngine;

namespace com.selredor.salvation.scene.gamescene.tools
{
    /// <summary>
    /// 海绵道具
    /// 上下往复运动,并且保持始终朝向正面
    /// </summary>
    public class Sponge :  BaseTool
    {
        [Header("显示时间:")]
        public float ShowTime = 2;

        [Header("隐藏时间:")]
        public float HideTime = 2;

        [Header("移动至终点的时间:")]
        public float RaiseTime=0.5f;

        [Header("移动至终点的距离:")]
        public float RaiseDistance=0.5f;

        private float _ShowTime;
        private float _HideTime;
        private Vector2 _HidePosition;
        private Vector2 _ShowPosition;

        private bool _IsUpFinished;                     //移动到高点是否已完成
        private bool _IsDownFinished;                   //移动到低点是否已完成
        private bool _IsShowSoundPlayed;                //本次上升的音效是否已播放

        /// <summary>
        /// 执行道具效果
        /// </summary>
        public override void Excute()
        {
        }
        // Use this for initialization
        void Start()
        {
            _HideTime = HideTime;
            _ShowTime = 0;
            _HidePosition = transform.position;
            // Top of the travel, e.g. a start y of 1 and RaiseDistance 0.5 give a top at y 1.5.
            _ShowPosition = _HidePosition + new Vector2(0, RaiseDistance);
        }

        // Update is called once per frame
        void Update()
        {
            if (_HideTime > 0)
            {
                _HideTime -= Time.deltaTime;
            }
            // Show runs every frame until the top is reached; its sound plays once a rise.
            if (_HideTime <= 0&&!_IsUpFinished)
            {
                // Show moves RaiseDistance / RaiseTime units a second, 1 with the defaults, so a
                // rise takes about RaiseTime.
                Show();
                // Reaching the top flips the flags, so only the sinking branch can run next, and
                // starts the top-hold countdown.
                if (transform.position.y >= _ShowPosition.y)
                {
                    _IsUpFinished=true;
                    _IsDownFinished=false;
                    _ShowTime=ShowTime;
                }
            }

            if (_ShowTime > 0)
            {
                _ShowTime -= Time.deltaTime;
            }
            // On the first frame _ShowTime is 0 and _IsDownFinished is false, so this branch runs
            // and at once marks the sponge as down, which starts the first hidden countdown.
            if (_ShowTime <= 0&&!_IsDownFinished)
            {
                Hide();
                if (transform.position.y <= _HidePosition.y)
                {
                    _IsDownFinished=true;
                    _IsUpFinished=false;
                    // Clearing this lets the next rise play its sound again.
                    _IsShowSoundPlayed=false;
                    _HideTime = HideTime;
                }
            }
        }

        /// <summary>
        /// 显示出来
        /// </summary>
        private void Show()
        {
            //如果当前道具在相机内
            if (!_IsShowSoundPlayed && IsInCamera(GetComponent<Collider2D>().bounds))
            {
                //播放音效
                SoundPlayer.Instance().Play(SoundPlayer.SOUND.SpongeShow);
                _IsShowSoundPlayed = true;
            }

            //这里不需要考虑重力的方向了，因为某些场景中重力已经反向了
            transform.Translate(Vector2.up * RaiseDistance / RaiseTime * Time.deltaTime);
        }

        /// <summary>
        /// 隐藏起来
        /// </summary>
        private void Hide()
        {
            //这里不需要考虑重力的方向了，因为某些场景中重力已经反向了
            transform.Translate(Vector2.down * RaiseDistance / RaiseTime * Time.deltaTime);
        }

    }
}
