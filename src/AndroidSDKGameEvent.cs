/// <summary>
/// Callbacks AndroidSDK keeps for answers from the phone side.
/// </summary>
public delegate void AndroidSDKGameEvent();

public delegate void AndroidSDKGameEvent<T>(T arg);
