using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sound effects from a pool of AudioSourceEntity, each returning when its clip ends, and
/// switches sound effects and music (the screens' own AudioSources) on and off. Lives for the
/// whole run.
/// </summary>
internal class SoundManager : MonoBehaviour
{
    [Serializable]
    internal class Sound
    {
        public SFXEnum sfx;
        public AudioClip clip;
    }

    private static SoundManager instance;
    public static SoundManager Instance
    {
        get { return instance; }
    }

    [SerializeField]
    private AudioSourceEntity audioSourceEntity;

    [SerializeField]
    private Sound[] sounds;

    private MonoEntityManager manager;
    private bool gameVoice = true;
    private bool gameMusic = true;

    /// <summary>
    /// Sound effects on or off; off plays no new sound.
    /// </summary>
    internal bool GameVoice
    {
        get { return gameVoice; }
        set { gameVoice = value; }
    }

    /// <summary>
    /// Music on or off: mutes or unmutes every AudioSource under the UI canvas (the screens' music).
    /// </summary>
    internal bool GameMusic
    {
        get { return gameMusic; }
        set
        {
            gameMusic = value;
            foreach (AudioSource source in UIManager.Instance.GetComponentsInChildren<AudioSource>(true))
            {
                source.mute = !value;
            }
        }
    }

    private MonoEntityManager Manager
    {
        get
        {
            if (manager == null)
            {
                manager = new MonoEntityManager(audioSourceEntity);
                manager.TrashCan.parent = transform;
            }
            return manager;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    internal void PlaySound(SFXEnum sfx, Vector3 position)
    {
        AudioSourceEntity entity = Creat(sfx);
        if (entity != null)
        {
            entity.Play(position);
        }
    }

    internal void PlaySound(SFXEnum sfx, float delay, Vector3 position)
    {
        AudioSourceEntity entity = Creat(sfx);
        if (entity != null)
        {
            entity.Play(position, delay);
        }
    }

    /// <summary>
    /// Stops every sound still playing or waiting for its delay.
    /// </summary>
    internal void Clear()
    {
        Manager.DestroyAllEntity();
    }

    /// <summary>
    /// Null while sound effects are off or the effect has no clip.
    /// </summary>
    private AudioSourceEntity Creat(SFXEnum sfx)
    {
        if (!gameVoice)
        {
            return null;
        }
        foreach (Sound sound in sounds)
        {
            if (sound.sfx == sfx && sound.clip != null)
            {
                AudioSourceEntity entity = (AudioSourceEntity)Manager.Creat();
                entity.Source.clip = sound.clip;
                return entity;
            }
        }
        return null;
    }
}
