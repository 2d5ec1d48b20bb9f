/*
 * A one-use stopwatch item. It bobs in place from Start, and Excute stops every clock's second
 * hand and the sewage rise for PauseTime seconds, then destroys itself.
 */
using com.selredor.salvation.scene.gamescene;
using System.Collections;
using UnityEngine;

namespace com.selredor.salvation.scene.gamescene.tools
{
    /// <summary>
    /// 停表
    /// </summary>
    public class Timer : BaseTool
    {

        [Header("震动幅度:")]
        public float ShakeAmount = 0.1f;

        [Header("震动时间:")]
        public float ShakeTime = 0.3f;

        [Header("暂停的时间:")]
        public float PauseTime = 5.0f;

        /// <summary>
        /// 执行道具效果
        /// </summary>
        public override void Excute()
        {
            SoundPlayer.Instance().Play(SoundPlayer.SOUND.PauseEffect);
            for (int i = 0; i < Manager.Instance().Clocks.Count; i++)
            {
                // Each clock needs a child named "Clock_Sechand" holding a SecondHand and a child
                // named "Stop", which is shown as the paused mark.
                Manager.Instance().Clocks[i].FindChild("Clock_Sechand").GetComponent<SecondHand>().Pause(PauseTime);
                //标记秒针为已暂停
                Manager.Instance().Clocks[i].FindChild("Stop").gameObject.SetActive(true);
            }
            // SewageManager adds this time to any pause still running.
            Manager.Instance().Sewage.GetComponent<SewageManager>().Pause(PauseTime);
            Destroy(gameObject);
        }

        // Use this for initialization
        void Start()
        {
            Shake();
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// 震动
        /// </summary>
        private void Shake()
        {
            Hashtable hashtable = new Hashtable();
            hashtable.Add("easeType", iTween.EaseType.linear);
            hashtable.Add("time", ShakeTime);
            hashtable.Add("loopType", "pingPong");
            // Uses world position here, unlike TheEnd, which bobs in local space.
            hashtable.Add("position", transform.position + new Vector3(0, ShakeAmount, 0));
            iTween.MoveTo(gameObject, hashtable);
        }
    }
}
