namespace StateMachines
{
    /// <summary>
    /// A state a StateMachine runs: entered, updated each frame, exited, and asked for the state after it.
    /// </summary>
    public interface IState
    {
        IState NextState { get; }

        void EnterState(StateMachine stateMachine);

        void EnterState(IState lastState, StateMachine stateMachine);

        void UpdateState(float deltaTime);

        void ExitState();
    }
}
