/*
 * Plays a one-shot particle effect taken from a pool. Play switches on every child particle
 * system, and Update polls each frame until all of them have stopped, then runs the registered
 * callbacks and hands the object back through DestroyEntity. Init gathers the systems, and
 * OnDestroyed switches them off and drops the callbacks, so a reused instance starts clean.
 */
using System;
using UnityEngine;


internal class EffectGameObjectOnce : AMonoEntity, IEffect
{
    [SerializeField]
    private ParticleSystem[] particleSystems;
    [SerializeField]
    private EffectType effectType;
    private Action ParticleCallBack;

    private bool isPlaying;

    public EffectType EffectType
    {
        get
        {
            return effectType;
        }
    }

    public void AddParticleCallBack(Action particleCallBack)
    {
        // Callbacks are combined, so each one added since the last OnDestroyed runs once when the
        // effect finishes.
        ParticleCallBack += particleCallBack;
    }

    [ContextMenu("Play")]
    public void Play()
    {
        foreach (var item in particleSystems)
        {
            item.gameObject.SetActive(true);
        }
        isPlaying = true;
    }

    public void Play(float speedpercentage)
    {
        // Scales uniformly by the factor, so 1.5 gives (1.5, 1.5, 1.5); Play() leaves whatever
        // scale was set here.
        transform.localScale = Vector3.one* speedpercentage;
      
        foreach (var item in particleSystems)
        {
            item.gameObject.SetActive(true);
        }
        isPlaying = true;
    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        // With no particle systems the loop does nothing, and the effect finishes on the first
        // frame after Play.
        foreach (var item in particleSystems)
        {
            if (!item.isStopped)
            {
                return;
            }
        }
        if (ParticleCallBack != null)
        {
            ParticleCallBack();
        }
        DestroyEntity();
    }

    public override void Init()
    {
        isPlaying = false;
        // Passing true also finds inactive children, which matters because OnDestroyed deactivates
        // them; the result replaces the serialized array.
        particleSystems = GetComponentsInChildren<ParticleSystem>(true);
    }

    public override void OnDestroyed()
    {
        foreach (var item in particleSystems)
        {
            item.gameObject.SetActive(false);
        }
        isPlaying = false;
        ParticleCallBack = null;
    }

    public void Clear()
    {
        foreach (var item in particleSystems)
        {
            item.Clear();
        }
    }

}
