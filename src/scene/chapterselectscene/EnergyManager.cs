/*
 * Drives the stamina display on the chapter select screen from EnergySystem. It shows one of five
 * bar images, an awake or asleep character, and a countdown with an ad button while stamina is not
 * full. Each frame while not full it redraws the bar. Once a second it recalculates the countdown
 * from NextReplenishTime, and when the countdown reaches 0 it calls ReplenishEnergy with a due
 * time one interval ahead. When the app regains focus, EnergySystem.Init is run again from the
 * save data to credit time spent away.
 */
using com.selredor.salvation.common;
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;
using com.selredor.utils;

namespace com.selredor.salvation.scene.chapterselectscene
{
    public class EnergyManager : MonoBehaviour
    {
        [Header("1-5格体力的图片:")]
        public Transform Energy_1;
        public Transform Energy_2;
        public Transform Energy_3;
        public Transform Energy_4;
        public Transform Energy_5;

        [Header("水珠人清醒状态:")]
        public Transform WakeUpState;

        [Header("水珠人睡着状态:")]
        public Transform SleepState;

        [Header("倒计时:")]
        public Transform CountDown;

        [Header("播放广告按钮:")]
        public Transform PlayAD;

        //倒计时时间，以秒为单位
        private int _CountDownTime;

        //1秒时间间隔，1秒执行一次UpdateCountDown()方法
        private float _ExcuteCountDownInterval = 1;

        public EnergyManager()
        {
        }

        // Use this for initialization
        void Start()
        {
            // Starts at a full interval. The first once-a-second tick replaces it with the real
            // remaining time whenever a refill is pending.
            this._CountDownTime = EnergySystem.Instance().ReplenishInterval;
            this.UpdateUI(EnergySystem.Instance().Energy);
        }

        // Update is called once per frame
        void Update()
        {
            if (!EnergySystem.Instance().IsEnergyFull())
            {
                UpdateUI(EnergySystem.Instance().Energy);
                // A float timer counts down by frame time, and when it drops below 0 a tick runs
                // and resets it to 1. At 60 fps that is roughly every 61 frames.
                if (this._ExcuteCountDownInterval >= 0)
                {
                    this._ExcuteCountDownInterval -= Time.deltaTime;
                }
                else
                {
                    // With no due time recorded, the local counter just counts down by one per
                    // tick.
                    if (EnergySystem.Instance().NextReplenishTime == 0)
                    {
                        _CountDownTime--;
                    }
                    else
                    {
                        // Example: if the next refill is due 125.7 s from now, the cast gives 125,
                        // shown as 0:2:5.
                        _CountDownTime =
                            (int)(EnergySystem.Instance().NextReplenishTime - TimeUtil.GetTimeSpanForSecond(DateTime.Now));
                    }
                    this.UpdateCountDownTime();
                    this._ExcuteCountDownInterval = 1;
                }
                
                // Checked every frame, not only on ticks, so the refill runs on the first frame
                // the count is 0 or below.
                if (_CountDownTime <= 0)
                {
                    //添加体力并保存信息
                    EnergySystem.Instance().ReplenishEnergy(TimeUtil.GetTimeSpanForSecond(DateTime.Now) + EnergySystem.Instance().ReplenishInterval);

                    //_CountDownTime重置为补充间隔
                    this._CountDownTime = EnergySystem.Instance().ReplenishInterval;

                    //刷新体力UI显示
                    this.UpdateUI(EnergySystem.Instance().Energy);
                }
            }
            else if(this.CountDown.gameObject.activeSelf)
            {
                //如果体力满时界面就刷新一次
                UpdateUI(EnergySystem.Instance().Energy);
            }
        }

        /// <summary>
        /// Called by Unity when the app gains or loses focus. Only gaining focus after init
        /// rechecks the refill time, so points earned while away are added.
        /// </summary>
        private void OnApplicationFocus(bool focus)
        {
            //设置焦点执行方法
            if(focus && GlobalManager.Instance().IsInitFinished())
            {
                // Reads the in-memory save document, which ReplenishEnergy and UseEnergy keep in
                // step with what they save.
                JsonData jd = GlobalManager.Instance().SaveData;
                int power = int.Parse(jd["power"].ToString());
                double replenishTime = double.Parse(jd["replenishTime"].ToString());
                //power节点对应体力数量，replenish对应距离上次退出时间补偿的体力
                EnergySystem.Instance().Init(power, replenishTime);
            }
        }

        /// <summary>
        /// 刷新倒计时显示
        /// </summary>
        private void UpdateCountDownTime()
        {
            // Example: 3725 s gives 1 hour, 2 min and 5 s, shown as "1:2:5" with no zero padding.
            short hour = Convert.ToInt16(_CountDownTime / 3600);
            short min = Convert.ToInt16((_CountDownTime % 3600) / 60);
            short sec = Convert.ToInt16((_CountDownTime % 3600) % 60);

            // FindChild searches only direct children, so the countdown object needs a child named
            // "Time" with a Text component.
            CountDown.FindChild("Time").GetComponent<Text>().text = hour + ":" + min + ":" + sec;
        }

        /// <summary>
        /// 体力刷新能量棒显示
        /// </summary>
        private void UpdateUI(int energy)
        {
            // Each stamina level shows a single image, Energy_n for n points, and the full marker
            // 100 shows Energy_5 as 5 does. Any other value leaves the images as they are.
            switch (energy)
            {
                case 0:
                    Energy_1.gameObject.SetActive(false);
                    Energy_2.gameObject.SetActive(false);
                    Energy_3.gameObject.SetActive(false);
                    Energy_4.gameObject.SetActive(false);
                    Energy_5.gameObject.SetActive(false);
                    break;
                case 1:
                    Energy_1.gameObject.SetActive(true);
                    Energy_2.gameObject.SetActive(false);
                    Energy_3.gameObject.SetActive(false);
                    Energy_4.gameObject.SetActive(false);
                    Energy_5.gameObject.SetActive(false);
                    break;
                case 2:
                    Energy_1.gameObject.SetActive(false);
                    Energy_2.gameObject.SetActive(true);
                    Energy_3.gameObject.SetActive(false);
                    Energy_4.gameObject.SetActive(false);
                    Energy_5.gameObject.SetActive(false);
                    break;
                case 3:
                    Energy_1.gameObject.SetActive(false);
                    Energy_2.gameObject.SetActive(false);
                    Energy_3.gameObject.SetActive(true);
                    Energy_4.gameObject.SetActive(false);
                    Energy_5.gameObject.SetActive(false);
                    break;
                case 4:
                    Energy_1.gameObject.SetActive(false);
                    Energy_2.gameObject.SetActive(false);
                    Energy_3.gameObject.SetActive(false);
                    Energy_4.gameObject.SetActive(true);
                    Energy_5.gameObject.SetActive(false);
                    break;
                case 5:
                case 100:
                    Energy_1.gameObject.SetActive(false);
                    Energy_2.gameObject.SetActive(false);
                    Energy_3.gameObject.SetActive(false);
                    Energy_4.gameObject.SetActive(false);
                    Energy_5.gameObject.SetActive(true);
                    break;
                default:
                    break;

            }

            // Full stamina shows the awake character and hides the countdown and ad button. Any
            // other value shows the sleeping character with both.
            if (EnergySystem.Instance().IsEnergyFull())
            {
                this.CountDown.gameObject.SetActive(false);
                this.PlayAD.gameObject.SetActive(false);
                this.SleepState.gameObject.SetActive(false);
                this.WakeUpState.gameObject.SetActive(true);
            }
            else
            {
                this.CountDown.gameObject.SetActive(true);
                this.PlayAD.gameObject.SetActive(true);
                this.SleepState.gameObject.SetActive(true);
                this.WakeUpState.gameObject.SetActive(false);
            }
        }

    }
}
