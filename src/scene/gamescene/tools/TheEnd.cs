/*
 * Bobs the finish object up and down for as long as it exists, using a ping-pong iTween loop
 * started in Start and sized by ShakeAmount and ShakeTime.
 */
using System.Collections;
using UnityEngine;

namespace com.selredor.salvation.scene.gamescene.tools
{
    /// <summary>
    /// 终点,具有晃动效果,应该保持静止
    /// </summary>
    public class TheEnd : MonoBehaviour
    {
        [Header("震动幅度:")]
        public float ShakeAmount = 0.1f;

        [Header("震动时间:")]
        public float ShakeTime = 0.3f;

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
        /// 震动,Y轴两侧往返震动
        /// </summary>
        private void Shake()
        {
            Hashtable hashtable = new Hashtable();
            hashtable.Add("easeType", iTween.EaseType.linear);
            hashtable.Add("time", ShakeTime);
            hashtable.Add("loopType", "pingPong");
            // Local coordinates, so the bob is relative to the parent: e.g. 0.1 up from the start
            // over 0.3 s, then 0.1 back down over 0.3 s.
            hashtable.Add("islocal", true);
            hashtable.Add("position", transform.localPosition + new Vector3(0, ShakeAmount, 0));
            iTween.MoveTo(gameObject, hashtable);
        }
    }
}
