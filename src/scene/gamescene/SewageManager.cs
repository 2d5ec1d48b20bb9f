/*
 * Drives the rising sewage: every RaiseInterval seconds the water part moves up by
 * RaiseDistancePerTime, unless a stopwatch pause is running or the level has been passed. The sun
 * item calls Drop to lower it and play a drop animation, and Timer calls Pause to stop the rise
 * for a time. Each frame it also switches between the falling-water and bubble effects, depending
 * on whether the sewage top has reached the pipe outlet. It also keeps End at a fixed height above
 * the water and follows the camera on x.
 */
using UnityEngine;

namespace com.selredor.salvation.scene.gamescene
{
    /// <summary>
    /// 污水管理器
    /// </summary>
    public class SewageManager : MonoBehaviour
    {

        [Header("污水部分:")]
        public Transform SweagePart;

        [Header("污水下降动画部分:")]
        public Transform SweageDropAni;

        [Header("流水部分:")]
        public Transform FallPart;

        [Header("泡泡部分:")]
        public Transform Bubbles;

        [Header("排污管顶部位置:")]
        public Transform OutTop;

        [Header("污水顶部位置:")]
        public Transform SewageTop;

        [Header("终点对象:")]
        public Transform End;

        [Header("摄像机对象:")]
        public Transform Cam;

        private float _CamOffset;
        private float _DelayTime;
        private float _Offset;          //污水顶端与终点高度偏移值


        private bool _IsPause;          //当前是否暂停
        private float _PauseTime;       //当前暂停的时间


        [Header("每次上涨距离:")]
        public float RaiseDistancePerTime = 0.1f;

        [Header("上涨间隔时间:")]
        public float RaiseInterval = 2f;

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        void Awake()
        {
            // Places this object at the bottom-left corner of the main camera's view, at a depth
            // equal to the camera's distance from z = 0.
            Vector3 worldPosition = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, Mathf.Abs(-Camera.main.transform.position.z)));
            transform.position = worldPosition;
        }

        // Use this for initialization
        void Start()
        {
            _DelayTime = RaiseInterval;
            // Captured once, so MoveEnd can keep End this far above the sewage as it rises and
            // falls.
            _Offset = End.position.y - SweagePart.position.y;
            // Lets Update keep this object's x offset from the camera constant.
            _CamOffset = Cam.position.x - transform.position.x;
            _IsPause = false;
        }

        // Update is called once per frame
        void Update()
        {
            //当前没暂停的情况下
            if (!_IsPause)
            {
                //如果倒数记时没到零
                if (_DelayTime > 0)
                {
                    // With RaiseInterval 2 and RaiseDistancePerTime 0.1, the sewage climbs about
                    // 0.05 units a second; each raise fires on the first frame the countdown is at
                    // or below zero.
                    _DelayTime -= Time.deltaTime;
                }
                //进行移动一次
                else
                {
                    Raise();
                    _DelayTime = RaiseInterval;
                }
            }
            else //当前处于暂停状态,倒数计时
            {
                // While paused, the raise countdown is frozen and later resumes from the value it
                // had.
                _PauseTime -= Time.deltaTime;

                //当时间到结束暂停
                if (_PauseTime <= 0)
                {
                    _IsPause = false;
                }
            }

            //如果动画激活，并且执行完毕
            if (SweageDropAni.gameObject.activeSelf)
            {
                var animator = SweageDropAni.GetComponent<Animator>();
                // normalizedTime reaches 1 when the first loop of layer 0's current state has
                // finished; the drop animation object is then hidden until the next Drop.
                if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
                {
                    SweageDropAni.gameObject.SetActive(false);
                }
            }

            // Checked every frame, but the two methods only switch objects when the state actually
            // changes.
            if (SewageTop.position.y >= OutTop.position.y)
            {
                ChangeToBubbles();
            }
            else
            {
                ChangeToFall();
            }

            MoveEnd();

            //跟随摄像机
            transform.position = new Vector3(Cam.position.x - _CamOffset, transform.position.y, transform.position.z);
        }

        /// <summary>
        /// 污水上涨
        /// </summary>
        public void Raise()
        {
            if (!Manager.Instance().IsPass)
            {
                Vector3 target = SweagePart.position + new Vector3(0, RaiseDistancePerTime, 0);
                // A zero-time tween; it is skipped once Manager reports the level passed, so the
                // water stops rising at the end.
                iTween.MoveTo(SweagePart.gameObject, target, 0);
            }
        }


        /// <summary>
        /// 污水下降
        /// </summary>
        /// <param name="dropDistance">下降高度</param>
        public void Drop(float dropDistance)
        {
            SweageDropAni.gameObject.SetActive(true);
            // Unlike Raise, this runs whether or not the level has been passed.
            Vector3 target = SweagePart.position - new Vector3(0, dropDistance, 0);
            iTween.MoveTo(SweagePart.gameObject, target, 0);
        }

        /// <summary>
        /// 改变为泡泡效果
        /// </summary>
        public void ChangeToBubbles()
        {
            if (!Bubbles.gameObject.activeSelf)
            {
                FallPart.gameObject.SetActive(false);
                Bubbles.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 改变为流水效果
        /// </summary>
        public void ChangeToFall()
        {
            if (Bubbles.gameObject.activeSelf)
            {
                FallPart.gameObject.SetActive(true);
                Bubbles.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// 移动终点高度,应该始终保持在污水左上角
        /// </summary>
        private void MoveEnd()
        {
            End.position = new Vector3(End.position.x, SweagePart.position.y + _Offset, End.position.z);
        }

        /// <summary>
        /// 暂停
        /// </summary>
        /// <param name="pauseTime">暂停时间(当有多个道具暂停使用，时间累加)</param>
        public void Pause(float pauseTime)
        {
            _IsPause = true;
            // Adds to whatever pause time remains, so two 5 s pauses taken back to back give about
            // 10 s.
            _PauseTime += pauseTime;
        }

    }
}
