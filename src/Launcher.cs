/*
 * Fires rounds from a muzzle while Activated. FixedUpdate counts down the gap between shots and
 * calls LaunchOneRound, which takes a round from the loader, aims it with random spread and sets
 * its velocity. Each shot shows a muzzle particle effect and sets a half-second timer that Update
 * uses to stop every particle system under the muzzle.
 */
using UnityEngine;
public class Launcher : MonoBehaviour
{
    public AudioClip sfx;
    [SerializeField]
    private GameObject efx;
    public Transform muzzle;
    public ILauncherLoader loader;
    /// <summary>
    /// Seconds until another shot may fire; counted down in FixedUpdate.
    /// </summary>
    private float timeCount;
    /// <summary>
    /// Seconds the muzzle flash has left after the latest shot; counted down in Update.
    /// </summary>
    private float flashTimeCount;
    [SerializeField()]
    private bool activated;
    private Rigidbody mRigidbody;
    /// <summary>
    /// Rounds per minute; shots are 60 / rpm seconds apart, so 1000 gives 0.06 s.
    /// </summary>
    public float rpm = 1000f;
    public float muzzleVelocity = 500f;
    /// <summary>
    /// Largest random offset in degrees, applied separately to pitch and yaw.
    /// </summary>
    public float accuracy = 3f;

    public bool Activated
    {
        get { return activated; }
        set { activated = value; }
    }

    private void Awake()
    {
    }

    /// <summary>
    /// Replays idle particle systems already under the muzzle. Within a child, hitting one that is
    /// still playing stops that child's loop, but later children are still checked. A new efx
    /// instance is spawned only when nothing was playing or could be started.
    /// </summary>
    private void ShowMuzzleEffect()
    {
        bool isSuccess = false;
        for (int i = 0; i < muzzle.childCount; i++)
        {
            var mEffect = muzzle.GetChild(i).GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem pa in mEffect)
            {
                if (pa.isPlaying)
                {
                    isSuccess = true;
                    break;
                }
                else
                {
                    pa.Play();
                    isSuccess = true;
                }
            }
        }

        if (!isSuccess)
        {
            GameObject effect = Instantiate(efx, muzzle);  //展示效果
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localEulerAngles = Vector3.zero;
            ParticleSystem[] mEffect = effect.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem pa in mEffect)
            {
                pa.Play();
                isSuccess = true;
            }
        }
    }

    private void OnEnable()
    {
        // Firing always starts off when enabled. The Rigidbody on this object or a parent supplies
        // the launcher's own motion for the round velocity.
        Activated = false;
        mRigidbody = GetComponentInParent<Rigidbody>();
    }

    void FixedUpdate()
    {
        // Countdown and firing are exclusive branches, so a shot fires on the step after the timer
        // reaches zero or below, not in the same step.
        if (timeCount > 0)
        {
            timeCount -= Time.fixedDeltaTime;
        }
        else if (Activated)
        {
            LaunchOneRound();
        }
    }

    private void Update()
    {
        if (flashTimeCount > 0)
        {
            flashTimeCount -= Time.deltaTime;
            // Stops all particle systems under the muzzle, including any efx instances spawned
            // there.
            if (flashTimeCount <= 0)
            {
                var effs = muzzle.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem ps in effs)
                {
                    ps.Stop();
                }
            }
        }
    }

    void LaunchOneRound()
    {
        Rigidbody mRound = loader.GetLoadRound(this);
        // With no round, timeCount is not reset, so the loader is asked again on the next physics
        // step.
        if (mRound)
        {
            ShowMuzzleEffect();

            mRound.transform.position = muzzle.position;
            // Random pitch and yaw in [-accuracy, accuracy] rotate the launcher's forward; with
            // accuracy 3, each axis is off by up to 3 degrees.
            Vector3 direction = Quaternion.Euler(Random.Range(-accuracy, accuracy), Random.Range(-accuracy, accuracy), 0) * this.transform.forward;
            mRound.transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
            // Adds the carrier's velocity at the muzzle point, rotation included, so rounds
            // inherit the platform's motion.
            mRound.velocity = mRigidbody.GetPointVelocity(muzzle.position) + mRound.transform.forward * muzzleVelocity;

            flashTimeCount = 0.5f;
            timeCount = 60f / rpm;
        }
    }

}
