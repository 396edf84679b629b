/*
 * A state machine that is also an action target: Reaction forwards the info to the current state
 * and returns its reply, or null when no state runs.
 */
namespace StateMachines
{
    internal abstract class AActionDriveStateMachine : StateMachine, IActionTarget
    {       
        protected AActionDriveStateMachine()
        {
        }

        protected IActionDriveState CurrentState
        {
            get
            {
                // States run by this machine must implement IActionDriveState, or this cast
                // throws.
                return (IActionDriveState)mCurrentState;
            }
        }

        public virtual IInfo Reaction(IInfo value)
        {
            if(CurrentState!=null) return CurrentState.Reaction(value);
            return null;
        }

        public virtual void StopStateMachine()
        {
            CloseStateMachine();
        }
    }
}
