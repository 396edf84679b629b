/*
 * Holds one current state and drives it. StartStateMachine enters the first state, Update passes
 * on the frame time, and ChangeState moves to the current state's NextState. CloseStateMachine
 * exits the current state and clears both references.
 */
namespace StateMachines
{
    public class StateMachine
    {
        protected IState mLastState;
        protected IState mCurrentState;

        public StateMachine()
        {
        }

        internal void StartStateMachine(IState startState)
        {
            // A null start state changes nothing; otherwise any running state is replaced without
            // its ExitState being called.
            if (startState != null)
            {
                this.mCurrentState = startState;
                this.mCurrentState.EnterState(this);
            }
        }

        internal virtual bool ChangeState(IState fromState)
        {
            // Only the running state can request a change; a request from any other state returns
            // false.
            if (fromState != null && this.mCurrentState != null && fromState.Equals(this.mCurrentState))
            {
                IState nextState = this.mCurrentState.NextState;
                // A null NextState keeps the current state and returns false.
                if (nextState != null)
                {
                    if (this.mCurrentState != null)
                    {
                        this.mCurrentState.ExitState();
                    }
                    // The old state exits before the new one enters, and the new one is given the
                    // old one as its predecessor.
                    this.mLastState = this.mCurrentState;
                    this.mCurrentState = nextState;
                    nextState.EnterState(this.mLastState, this);
                    return true;
                }
                else
                {
                    return false;
                }

            }

            return false;
        }

        internal virtual void Update(float deltaTime)
        {
            if (this.mCurrentState != null)
            {
                this.mCurrentState.UpdateState(deltaTime);
            }
        }

        protected void CloseStateMachine()
        {
            if (this.mCurrentState != null)
            {
                this.mCurrentState.ExitState();
            }
            this.mLastState = null;
            this.mCurrentState = null;
        }
    }
}
