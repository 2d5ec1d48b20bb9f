/*
 * Moves this block back and forth between its start position and Target: after Delay seconds it
 * tweens down over DropTime, tweens back up over DropTime, then waits Delay again. Drop, Raise and
 * Finish are chained through iTween completion callbacks called by name. _IsFinished keeps Update
 * from starting a new drop while one is running. Excute does nothing.
 */
using com.selredor.salvation.scene.gamescene;
using System.Collections;
using UnityEngine;

namespace com.selredor.salvation.scene.gamescene.tools
{
    /// <summary>
    /// 落石机关
    /// 落石机关应该是由两边开始落下，需要用一个道具表示左右两个落石机关，
    /// 所以默认的水平/垂直轴线方向应该垂直于重力方向
    /// </summary>
    public class DropBox : BaseTool
    {

        [Header("下降目标位置：")]
        public Transform Target;

        [Header("延迟时间：")]
        public float Delay;

        [Header("降落时间：")]
        public float DropTime;

        private float _DelayTime;
        /// <summary>
        /// Captured in Start and used by Raise as the return point, so the block must be placed at
        /// its resting position in the scene.
        /// </summary>
        private Vector3 _SourcePosition;
        /// <summary>
        /// Starts true so the first drop can begin once the initial Delay has run out.
        /// </summary>
        private bool _IsFinished;    //当前是否完成一次落石动作

        // Use this for initialization
        void Start()
        {
            _DelayTime = Delay;
            _SourcePosition = transform.position;
            _IsFinished = true;
        }

        // Update is called once per frame
        void Update()
        {
            if (_DelayTime <= 0)
            {
                // _DelayTime stays at or below zero through the whole drop and rise, so without
                // this check Drop would start a new tween every frame.
                if (_IsFinished)
                {
                    Drop();
                }
            }
            else
            {
                _DelayTime -= Time.deltaTime;
            }
        }

        /// <summary>
        /// 降落
        /// </summary>
        private void Drop()
        {
            //如果当前道具在相机内
            if (IsInCamera(GetComponent<Collider2D>().bounds))
            {
                //播放音效
                SoundPlayer.Instance().Play(SoundPlayer.SOUND.DropBox);
            }

            _IsFinished = false;
            Hashtable hashtable = new Hashtable();
            hashtable.Add("easeType", iTween.EaseType.linear);
            hashtable.Add("time", DropTime);
            // Raise is called on arrival; e.g. Delay 1 and DropTime 0.5 give a full cycle of about
            // 2 s.
            hashtable.Add("oncomplete", "Raise");
            hashtable.Add("oncompletetarget", gameObject);
            hashtable.Add("position", Target.position);
            iTween.MoveTo(gameObject, hashtable);
        }

        /// <summary>
        /// 升起
        /// </summary>
        private void Raise()
        {
            Hashtable hashtable = new Hashtable();
            hashtable.Add("easeType", iTween.EaseType.linear);
            hashtable.Add("time", DropTime);
            hashtable.Add("oncomplete", "Finish");
            hashtable.Add("oncompletetarget", gameObject);
            hashtable.Add("position", _SourcePosition);
            iTween.MoveTo(gameObject, hashtable);
        }

        /// <summary>
        /// 结束
        /// </summary>
        private void Finish()
        {
            _IsFinished = true;
            // The wait is reset only after the block is back, so Delay counts from the end of each
            // rise.
            _DelayTime = Delay;
        }


        /// <summary>
        /// 执行道具效果
        /// </summary>
        public override void Excute()
        {
        }


    }
}
