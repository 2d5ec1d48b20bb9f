using System;
using System.Collections.Generic;
using UnityEngine;
using com.selredor.salvation.fsm;
using com.selredor.salvation.scene.gamescene.states;
using com.selredor.salvation.scene.gamescene.tools;

namespace com.selredor.salvation.scene.gamescene
{
    /// <summary>
    /// 水珠人,按键状态决定FSM的状态,每个固定更新执行当前状态
    /// </summary>
    public class WaterdropMan : MonoBehaviour
    {
        [Header("奔跑速度:")]
        public float RunSpeed = 3;

        [Header("跳跃力度:")]
        public float JumpPower = 6;

        [NonSerialized]
        public List<string> CurrentState = new List<string>();     //当前状态名(FSM.Act填写)

        [NonSerialized]
        public bool IsNotControll;              //是否不受控制

        private FSM _FSM;
        private CharacterControl _Controller;
        private Rigidbody2D _Rigid;

        /// <summary>
        /// Solid colliders now touched whose top is at or below the hero's bottom.
        /// </summary>
        private HashSet<Collider2D> _Grounds = new HashSet<Collider2D>();   //脚下的地面

        /// <summary>
        /// 是否站在地面上
        /// </summary>
        public bool IsOnGround
        {
            get { return _Grounds.Count > 0; }
        }

        public CharacterControl Controller
        {
            get { return _Controller; }
        }

        public Rigidbody2D Rigid
        {
            get { return _Rigid; }
        }

        // Use this for initialization
        void Start()
        {
            _Controller = GetComponent<CharacterControl>();
            _Rigid = GetComponent<Rigidbody2D>();
            _FSM = new FSM(this);
            _FSM.AddState("Idle", new IdleState(this));
            _FSM.AddState("Run", new RunState(this));
            _FSM.AddState("Jump", new JumpState(this));
            _FSM.Init("Idle");
        }

        //固定更新
        void FixedUpdate()
        {
            if (!IsNotControll)
            {
                // KeyInput keeps only the later of left and right, so at most one is held.
                if ((_Controller.IsLeftBtnPress || _Controller.IsRightBtnPress) && !_FSM.ContainsState("Run"))
                {
                    _FSM.ChangeState("Run");
                }
                if (!_Controller.IsLeftBtnPress && !_Controller.IsRightBtnPress && !_FSM.ContainsState("Idle"))
                {
                    _FSM.ChangeState("Idle");
                }
                //在地面上才能起跳
                if (_Controller.IsJumpBtnPress && IsOnGround && !_FSM.ContainsState("Jump"))
                {
                    _FSM.PutState("Jump");
                }
            }
            //落地后结束跳跃
            if (_FSM.ContainsState("Jump") && IsOnGround && _Rigid.velocity.y <= 0)
            {
                _FSM.RemoveState("Jump");
            }
            _FSM.Act();
        }

        /// <summary>
        /// 碰到实体:道具生效,脚下的记为地面
        /// </summary>
        /// <param name="collision"></param>
        private void OnCollisionEnter2D(Collision2D collision)
        {
            ExcuteTool(collision.collider);
            // Checked after the tool runs, since a used tool (the Sun) turns into a trigger.
            if (!collision.collider.isTrigger
                && collision.collider.bounds.max.y <= GetComponent<Collider2D>().bounds.min.y + 0.01f
                && _Grounds.Add(collision.collider))
            {
                SoundPlayer.Instance().Play(SoundPlayer.SOUND.FallDown);
            }
        }

        /// <summary>
        /// 离开实体
        /// </summary>
        /// <param name="collision"></param>
        private void OnCollisionExit2D(Collision2D collision)
        {
            _Grounds.Remove(collision.collider);
        }

        /// <summary>
        /// 碰到触发器:道具生效,到达终点则过关
        /// </summary>
        /// <param name="other"></param>
        private void OnTriggerEnter2D(Collider2D other)
        {
            ExcuteTool(other);
            if (other.CompareTag("End"))
            {
                Manager.Instance().IsPass = true;
            }
        }

        /// <summary>
        /// 执行碰到的道具(碰撞体所在物体或其父物体上的BaseTool)
        /// </summary>
        /// <param name="other"></param>
        private void ExcuteTool(Collider2D other)
        {
            BaseTool tool = other.GetComponentInParent<BaseTool>();
            if (tool != null)
            {
                tool.Excute();
            }
        }
    }
}
