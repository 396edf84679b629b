/*
 * Bomb acts only through Detect. When the given transform carries an AAvatar, it spawns a MineBoom
 * effect, plays the explosion sound, applies its damage and destroys itself; the other launch
 * overloads do nothing.
 */
using UnityEngine;

internal class Bomb : AMissile
{
    public override void Detect(Transform target)
    {
        AAvatar aAvatar = target.GetComponent<AAvatar>();
        if (aAvatar)
        {
            Debug.Log(aAvatar);
            // The effect appears at DamageInfo.User's position, while the sound below plays at the
            // bomb's own position.
            var effect = (EffectGameObjectOnce)EffectManager.Instance().Creat(EffectType.MineBoom, DamageInfo.User.transform.position, Vector3.zero);
            SoundManager.Instance.PlaySound(SFXEnum.Explode, transform.position);
            effect.Play();
            DoAction(aAvatar);
            DestroyEntity();
        }
    }

    public override void Launch(Vector3 velocity)
    {
    }

    public override void Launch(Transform location, float time)
    {
    }

    /// <summary>
    /// Launching at a target is an immediate hit check, with no travel.
    /// </summary>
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
