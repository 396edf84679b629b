/*
 * An entity that plays its AudioSource at a given position, now or after a delay, and destroys
 * itself through its manager once the sound stops.
 */
using UnityEngine;

internal class AudioSourceEntity : AMonoEntity
{
    private AudioSource source;
    private bool play = false;

    public AudioSourceEntity()
    {
    }

    public AudioSource Source
    {
        get
        {
            // Unity's bool check is false for both null and destroyed components, so either case
            // fetches the component again.
            if (!source)
            {
                source = GetComponent<AudioSource>();
            }
            return source;
        }
    }

    public override void Init()
    {
    }

    internal void Play(Vector3 position)
    {
        transform.position = position;
        Source.Play();
        play = true;
    }

    public override void OnDestroyed()
    {
        play = false;
    }

    private void Update()
    {
        // The play flag stops an entity that was never started from being destroyed, and
        // OnDestroyed clears it so later frames don't destroy it again.
        if (play && !Source.isPlaying)
        {
            DestroyEntity();
        }
    }

    internal void Play(Vector3 position, float delay)
    {
        transform.position = position;
        Source.PlayDelayed(delay);
        play = true;
    }
}
