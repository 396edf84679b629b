using UnityEngine;

/// <summary>
/// A pooled projectile a firearm fires.
/// </summary>
internal interface IBullet
{
    void SetDamageInfo(DamageInfo damageInfo);

    void SetMovePath(MovePath movePath);

    void Launch(Transform targer);

    void Launch(Transform from, Transform targer);

    void Launch(Transform location, float time);
}
