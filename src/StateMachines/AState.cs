/*
 * Base state that keeps its owning machine and, on a transition, the state it came from, then runs
 * the subclass's InitState.
 */
namespace StateMachines
{
    internal abstract class AState : IState
    {

        protected AState()
        {
        }

        private AState lastState;

        protected StateMachine stateMachine;

        public abstract IState NextState { get; }

        public abstract void InitState();

        public abstract void UpdateState(float deltaTime);

        public abstract void ExitState();

        public void EnterState(StateMachine stateMachine)
        {
            this.stateMachine = stateMachine;
            InitState();
        }

        public void EnterState(IState lastState, StateMachine stateMachine)
        {
            // A hard cast, so the previous state must derive from AState or this throws.
            this.lastState = (AState)lastState;
            EnterState(stateMachine);
        }
    }
}
