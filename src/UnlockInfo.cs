/// <summary>
/// The state of one skill unlock, as SkillManager.UnlockUpdate reports it.
/// </summary>
internal class UnlockInfo
{
    internal UnlockStateType unlockStateType;

    /// <summary>
    /// Seconds left until the unlock completes.
    /// </summary>
    internal float RemainTime;
}
