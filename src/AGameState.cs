/// <summary>
/// 状态机的状态
/// </summary>
public abstract class AGameState<T> : StateMachines.IState where T : StateMachines.StateMachine
{
    private AGameState<T> lastState;

    protected T stateMachine;


    /// <summary>
    /// 进入当前状态
    /// </summary>
    /// <param name="stateMachine">状态机</param>
    public void EnterState(StateMachines.StateMachine stateMachine)
    {
        // Set before InitState so overrides can use stateMachine; the cast throws if the machine
        // is not a T.
        this.stateMachine = (T)stateMachine;
        InitState();
    }

    /// <summary>
    /// 进入当前状态
    /// </summary>
    /// <param name="lastState">上一个状态</param>
    /// <param name="stateMachine">状态机</param>
    public void EnterState(StateMachines.IState lastState, StateMachines.StateMachine stateMachine)
    {
        // The cast throws if the previous state is not an AGameState of the same machine type.
        this.lastState = (AGameState<T>)lastState;
        EnterState(stateMachine);
    }

    /// <summary>
    /// 下一个状态
    /// </summary>
    public abstract StateMachines.IState NextState { get; }

    /// <summary>
    /// 进入状态
    /// </summary>
    public abstract void InitState();

    /// <summary>
    /// 更新状态
    /// </summary>
    public abstract void UpdateState(float deltaTime);

    /// <summary>
    /// 退出状态
    /// </summary>
    public abstract void ExitState();
}
