/*
 * Box applies its damage at once on Detect to the PlayerAvatar found on the target and then
 * destroys itself. Launch(Transform) only forwards to Detect, and the other overloads do nothing.
 */
using UnityEngine;

internal class Box : AMissile
{
    DamageInfo info;
    public override void Detect(Transform target)
    {
        AAvatar aAvatar = target.GetComponent<PlayerAvatar>();
        DoAction(aAvatar);
        DestroyEntity();
    }

    public override void Launch(Vector3 velocity)
    {
    }

    public override void Launch(Transform location, float time)
    {
    }

    public override void Launch(Transform targer)
    {
        Detect(targer);
    }


    public override void Init()
    {

    }

    public override void OnDestroyed()
    {

    }
    public override void Launch(Transform from, Transform targer)
    {
    }
}
