using UnityEngine;

/// <summary>
/// Hands a Launcher the round it fires next.
/// </summary>
public interface ILauncherLoader
{
    Rigidbody GetLoadRound(Launcher launcher);
}
