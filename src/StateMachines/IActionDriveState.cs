namespace StateMachines
{
    /// <summary>
    /// A state of an AActionDriveStateMachine: the machine passes what hits it to the current state.
    /// </summary>
    internal interface IActionDriveState
    {
        IInfo Reaction(IInfo info);
    }
}
