using UnityEngine;
using com.selredor.salvation.fsm;
using com.selredor.salvation.scene.gamescene;

namespace com.selredor.salvation.scene.gamescene.states
{
    /// <summary>
    /// 奔跑状态,按右键向右、按左键向左以奔跑速度移动
    /// </summary>
    public class RunState : IState
    {
        private WaterdropMan _WaterdropMan;

        public RunState(WaterdropMan waterdropMan)
        {
            _WaterdropMan = waterdropMan;
        }

        public void Enter()
        {
        }

        public void Exit()
        {
        }

        public void Excute()
        {
            Rigidbody2D rigid = _WaterdropMan.Rigid;
            if (_WaterdropMan.Controller.IsRightBtnPress)
            {
                rigid.velocity = new Vector2(_WaterdropMan.RunSpeed, rigid.velocity.y);
            }
            else if (_WaterdropMan.Controller.IsLeftBtnPress)
            {
                rigid.velocity = new Vector2(-_WaterdropMan.RunSpeed, rigid.velocity.y);
            }
        }
    }
}
