/*
 * Turns the clock's second hand clockwise at 6 degrees a second until Pause adds time. Pauses add
 * up, and when the countdown runs out, the hand hides the "Stop" sibling under its parent and
 * turns again from the next frame.
 */
using UnityEngine;

namespace com.selredor.salvation.scene.gamescene
{
    /// <summary>
    /// 钟表秒针,每秒顺时针转6度,可被停表道具暂停
    /// </summary>
    public class SecondHand : MonoBehaviour
    {
        private float _PauseTime;       //剩余的暂停时间

        // Update is called once per frame
        void Update()
        {
            //暂停中,倒数计时
            if (_PauseTime > 0)
            {
                _PauseTime -= Time.deltaTime;
                //暂停结束,隐藏钟表的暂停标记
                if (_PauseTime <= 0)
                {
                    // Zeroing the countdown drops the negative leftover, so the next Pause counts
                    // its full time.
                    _PauseTime = 0;
                    transform.parent.FindChild("Stop").gameObject.SetActive(false);
                }
            }
            else
            {
                transform.Rotate(0, 0, -6 * Time.deltaTime);
            }
        }

        /// <summary>
        /// 暂停
        /// </summary>
        /// <param name="time">暂停时间(当有多个道具暂停使用，时间累加)</param>
        public void Pause(float time)
        {
            _PauseTime += time;
        }
    }
}
