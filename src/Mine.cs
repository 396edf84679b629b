/*
 * A mine projectile. Launch(Transform, float) flies it along a MovePath from its current position
 * to a mine point; at the end it enables its trigger collider and plays its arming animation.
 * MineTrigger reports each living non-player beast that enters, which starts a one-second fuse.
 * When the fuse runs out, a radius-5 sphere check decides whether the mine detonates. Detect then
 * plays the explosion, applies DoAction to each distinct living non-player beast in range and
 * removes the mine. OnDestroyed releases the mine point and resets the collider and position.
 */
using System.Collections.Generic;
using UnityEngine;
internal class Mine : AMissile
{
    private PointMine pointGroup;

    private MovePath movePath;

    [SerializeField]
    private Collider NeedOpen;

    [SerializeField]
    private Animation ani;

    [SerializeField]
    private MineTrigger Trigger;

    private Vector3 location;

    [SerializeField]
    private bool Available;

    private float time;

    private float during;

    List<AAvatar> aAvatars = new List<AAvatar>();

    public Mine()
    {
    }

    public override void Launch(Vector3 velocity)
    {
    }

    /// <summary>
    /// SetMovePath must come first, since movePath is used here; the time argument is stored but
    /// not read by this method.
    /// </summary>
    public override void Launch(Transform location, float time)
    {
        this.pointGroup = location.GetComponent<PointMine>();
        this.location = location.position;
        this.time = time;
        this.movePath.SetTarget(transform);
        this.movePath.SetOnFinished(TweenPosOver);
        // Passes an offset of half the throw plus 6 units up, e.g. a throw from (0,0,0) to
        // (10,0,0) gives (5,6,0); the flight then lasts 0.5 s with no delay.
        this.movePath.SetSecondPointOffSet((location.position - transform.position) / 2 + Vector3.up * 6f);
        movePath.SetFromPointAndEndPoint(transform.position, location.position);
        this.movePath.During = 0.5f;
        this.movePath.SetDelay(0);
        this.movePath.Play();
    }

    public override void SetMovePath(MovePath movePath)
    {
        base.SetMovePath(movePath);
        this.movePath = movePath;
    }

    public void TweenPosOver()
    {
        NeedOpen.enabled = true;
        aAvatars.Clear();
        ani.Play("Mine_anim");
    }

    public override void Launch(Transform targer)
    {
    }
    public override void Init()
    {
        Available = true;
        this.Trigger.SetTriggerCallBack(StartBoom);
    }

    /// <summary>
    /// The transform argument is ignored, and each trigger resets the fuse to one second, so beasts
    /// that keep entering keep postponing the check.
    /// </summary>
    public void StartBoom(Transform transform)
    {
        this.during = 1f;
        ani.Play("Mine_flicker");
    }

    private void Update()
    {
        if (this.during > 0)
        {
            this.during -= GameData.Instance().DeltaTime;

            if (this.during <= 0)
            {
                // A zero-length cast of radius 5 around the mine gathers the colliders to check.
                var hits = Physics.SphereCastAll(this.transform.position, 5f, Vector3.up, 0f);

                List<BeastAvatar> avatars = new List<BeastAvatar>();

                foreach (var item in hits)
                {
                    var avatar = item.collider.GetComponentInParent<BeastAvatar>();
                    if (avatar)
                    {
                        avatars.Add(avatar);
                    }
                }
                // Samples the flicker clip at time 0 and stops it, which leaves the mine at the
                // clip's first frame whether or not it explodes.
                AnimationState flicker = this.ani["Mine_flicker"];
                this.ani.Play("Mine_flicker");
                flicker.time = 0;
                flicker.enabled = true;
                this.ani.Sample();
                flicker.enabled = false;
                this.ani.Stop();
                // With no beast in range the mine stays armed for the next trigger; this count
                // includes dead and player beasts, which Detect later filters out.
                if (avatars.Count > 0)
                {
                    // Passing the mine's own transform centres the damage sphere on the mine.
                    Detect(transform);

                }
            }
        }
    }

    public override void Detect(Transform target)
    {
        Available = false;
        var boomShit = (EffectGameObjectOnce)EffectManager.Instance().Creat(EffectType.MineBoom, transform.position, Vector3.zero);
        SoundManager.Instance.PlaySound(SFXEnum.Explode, transform.position);
        boomShit.Play();

        var hits = Physics.SphereCastAll(target.position, 5f, Vector3.up, 0f);

        List<BeastAvatar> avatars = new List<BeastAvatar>();

        foreach (var item in hits)
        {
            var avatar = item.collider.GetComponentInParent<BeastAvatar>();
            // The Contains check keeps a beast with several colliders from being hit twice; a
            // player-type beast is added to the list but receives no action.
            if (avatar != null && !avatar.Dead && !avatars.Contains(avatar))
            {
                avatars.Add(avatar);
                if (avatar.GetMoveType() != MoveType.Player)
                {
                    DoAction(avatar);
                }
            }
        }
        DestroyEntity();
    }

    public override void OnDestroyed()
    {

        aAvatars.Clear();
        // Hands the launch point back through UnUse and clears the field, so a reused mine holds
        // no earlier point.
        this.pointGroup.UnUse();
        this.pointGroup = null;
        NeedOpen.enabled = false;
        transform.position = Vector3.zero;
    }

    public override void Launch(Transform from, Transform targer)
    {
    }
}
