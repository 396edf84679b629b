using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Sphere trigger that gathers the beasts inside the player's attack range. PlayerAvatar sets
/// Radius every frame.
/// </summary>
public class PlayerTrigger : MonoBehaviour
{
    public float Radius
    {
        get { return Trigger.radius; }
        set { Trigger.radius = value; }
    }

    [SerializeField]
    private SphereCollider Trigger;

    [SerializeField]
    private PlayerAvatar PlayerAvatar;

    private List<BeastAvatar> PlayerTargetList = new List<BeastAvatar>();

    private List<Collider> TargetColliders = new List<Collider>();

    /// <summary>
    /// Returns a copy, so callers may iterate while enter and exit events change the list.
    /// </summary>
    internal List<BeastAvatar> GetTargetList()
    {
        return new List<BeastAvatar>(PlayerTargetList);
    }

    internal void RemoveTarget(BeastAvatar beastAvatar)
    {
        if (PlayerTargetList.Contains(beastAvatar))
        {
            PlayerTargetList.Remove(beastAvatar);
        }
    }

    internal void Clear()
    {
        PlayerTargetList.Clear();
        TargetColliders.Clear();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Searching parents lets child colliders count. Contains keeps one entry per beast even
        // when it has several colliders; each collider inside is kept for the exit check.
        BeastAvatar target = other.GetComponentInParent<BeastAvatar>();

        if (target)
        {
            TargetColliders.Add(other);
        }
        if (target && !PlayerTargetList.Contains(target))
        {
            PlayerTargetList.Add(target);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        BeastAvatar target = other.GetComponentInParent<BeastAvatar>();
        TargetColliders.Remove(other);

        // The beast stays a target while another of its colliders is still inside.
        if (target && !TargetColliders.Exists(c => c && c.GetComponentInParent<BeastAvatar>() == target))
        {
            PlayerTargetList.Remove(target);
        }
    }
}
