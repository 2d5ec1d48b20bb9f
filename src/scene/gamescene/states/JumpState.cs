using UnityEngine;
using com.selredor.salvation.fsm;
using com.selredor.salvation.scene.gamescene;

namespace com.selredor.salvation.scene.gamescene.states
{
    /// <summary>
    /// 跳跃状态,进入时以跳跃力度向上起跳
    /// </summary>
    public class JumpState : IState
    {
        private WaterdropMan _WaterdropMan;

        public JumpState(WaterdropMan waterdropMan)
        {
            _WaterdropMan = waterdropMan;
        }

        public void Enter()
        {
            _WaterdropMan.Rigid.velocity = new Vector2(_WaterdropMan.Rigid.velocity.x, _WaterdropMan.JumpPower);
        }

        public void Exit()
        {
        }

        public void Excute()
        {
        }
    }
}
