/*
 * Runs a fan that cycles on and off: it waits SleepTime, turns on the wind column and the rotor
 * animation for ShowTime, then turns them off and waits again. Excute, when called, launches the
 * water-drop character straight up; Start fetches the character from Manager.
 */
using com.selredor.salvation.scene.gamescene;
using UnityEngine;

namespace com.selredor.salvation.scene.gamescene.tools
{
    /// <summary>
    /// 吹风机
    /// </summary>
    public class Blower : BaseTool
    {

        [Header("风柱:")]
        public Transform Wind;

        [Header("风力大小:")]
        public float WindPower = 8;

        [Header("转轮:")]
        public Transform Roll;

        [Header("暂停转动时间:")]
        public float SleepTime = 2;

        [Header("转动时间:")]
        public float ShowTime = 2;

        private Transform _Target;
        private float _ShowTime;
        private float _SleepTime;

        /// <summary>
        /// 执行道具效果
        /// </summary>
        public override void Excute()
        {
            // Replaces the whole velocity, so any horizontal speed becomes 0 and the vertical
            // speed becomes WindPower.
            _Target.GetComponent<Rigidbody2D>().velocity = new Vector2(0, WindPower);
        }

        // Use this for initialization
        void Start()
        {
            _SleepTime = SleepTime;
            // Starting at 0 puts the fan in its off phase first; with SleepTime 2 and ShowTime 2
            // it is on from 2 to 4 s, from 6 to 8 s, and so on.
            _ShowTime = 0;
            _Target = Manager.Instance().WaterMan;
        }

        // Update is called once per frame
        void Update()
        {
            //当值大于0时说明需要倒数
            if (_SleepTime > 0)
            {
                _SleepTime -= Time.deltaTime;
                //小于等于0时说明时间到，需要显示风柱
                if (_SleepTime <= 0)
                {
                    // StartupBlower plays the wind sound only if the collider's bounds meet the
                    // main camera's view, but it turns on the wind and the rotor either way.
                    StartupBlower();
                }
            }

            if (_ShowTime > 0)
            {
                _ShowTime -= Time.deltaTime;
                //小于等于0时说明时间到，需要隐藏风柱
                if (_ShowTime <= 0)
                {
                    ShutdownBlower();
                }
            }
        }

        /// <summary>
        /// 启动风机
        /// </summary>
        private void StartupBlower()
        {
            //如果当前道具在相机内
            if (IsInCamera(GetComponent<Collider2D>().bounds))
            {
                //播放音效
                SoundPlayer.Instance().Play(SoundPlayer.SOUND.Wave);
            }
            //播放拨片动画
            Roll.GetComponent<Animator>().enabled = true;
            //激活风柱
            Wind.gameObject.SetActive(true);
            _ShowTime = ShowTime;
        }

        /// <summary>
        /// 关闭风柱与动画
        /// </summary>
        private void ShutdownBlower()
        {
            Roll.GetComponent<Animator>().enabled = false;
            Wind.gameObject.SetActive(false);
            // Restarting the off countdown hands control back to the first branch of Update,
            // closing the loop.
            _SleepTime = SleepTime;
        }
    }
}
