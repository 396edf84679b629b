/*
 * Particle effect entity tagged with a serialized EffectType; Init refills the particle array from
 * all children, inactive ones included, and Clear hands the object to DestroyEntity.
 */
using UnityEngine;

internal class EffectGameObjectAllTime : AMonoEntity, IEffect
{
    [SerializeField]
    private ParticleSystem[] particleSystems;

    public EffectType EffectType
    {
        get
        {
            return effectType;
        }
    }

    [SerializeField]
    private EffectType effectType;

    public void Clear()
    {
        DestroyEntity();
    }

    public override void Init()
    {
        particleSystems = GetComponentsInChildren<ParticleSystem>(true);
    }

    public override void OnDestroyed()
    {

    }
}
