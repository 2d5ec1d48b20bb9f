namespace com.selredor.salvation.fsm
{
    /// <summary>
    /// 状态接口,FSM通过它进入、退出和执行一个状态
    /// </summary>
    public interface IState
    {
        /// <summary>
        /// 进入状态
        /// </summary>
        void Enter();

        /// <summary>
        /// 退出状态
        /// </summary>
        void Exit();

        /// <summary>
        /// 执行状态,FSM.Act每次调用一次
        /// </summary>
        void Excute();
    }
}
