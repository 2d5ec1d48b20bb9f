using UnityEngine;
using com.selredor.salvation.fsm;
using com.selredor.salvation.scene.gamescene;

namespace com.selredor.salvation.scene.gamescene.states
{
    /// <summary>
    /// 站立状态,水平方向不移动
    /// </summary>
    public class IdleState : IState
    {
        private WaterdropMan _WaterdropMan;

        public IdleState(WaterdropMan waterdropMan)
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
            _WaterdropMan.Rigid.velocity = new Vector2(0, _WaterdropMan.Rigid.velocity.y);
        }
    }
}
