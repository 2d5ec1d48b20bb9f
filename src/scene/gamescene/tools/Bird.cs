/*
 * Flies the bird in a straight line to Target at FlyVelocity after a 0.1 s delay, then destroys
 * it; Show starts the flight.
 */
using System.Collections;
using UnityEngine;

namespace com.selredor.salvation.scene.gamescene.tools
{
    /// <summary>
    /// 小鸟
    /// </summary>
    public class Bird : MonoBehaviour
    {

        [Header("飞行速度")]
        public float FlyVelocity;

        [Header("飞行目标")]
        public Transform Target;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// 显示小鸟动画
        /// </summary>
        public void Show()
        {
            //计算飞行距离与速度从而获得飞行所用时间
            float time = Vector2.Distance(transform.position, Target.position) / FlyVelocity;
            // Duration is distance over speed, e.g. 6 units at FlyVelocity 3 gives 2 s. Only x and
            // y count, and a FlyVelocity of 0 gives no finite time.
            Hashtable hashtable = new Hashtable();
            hashtable.Add("easeType", iTween.EaseType.linear);
            hashtable.Add("time", time);
            hashtable.Add("delay", 0.1f);
            // iTween calls DestroySelf by name on this object when the bird arrives.
            hashtable.Add("oncomplete", "DestroySelf");
            hashtable.Add("oncompletetarget", gameObject);
            hashtable.Add("position", Target.position);
            iTween.MoveTo(gameObject, hashtable);
        }

        /// <summary>
        /// 销毁自己
        /// </summary>
        private void DestroySelf()
        {
            Destroy(gameObject);
        }
    }
}
