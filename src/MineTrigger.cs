/*
 * Forwards each trigger entry by a living, non-player BeastAvatar to the one callback set by
 * SetTriggerCallBack, and a later call replaces that callback.
 */
using System;
using UnityEngine;

public class MineTrigger : MonoBehaviour
{
    private Action<Transform> TriggerCallBack;

    internal void SetTriggerCallBack(Action<Transform> triggerCallBack)
    {
        TriggerCallBack = triggerCallBack;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only a BeastAvatar on the entering collider's own GameObject counts, not one on a
        // parent.
        var avatar = other.GetComponent<BeastAvatar>();
        if (avatar && !avatar.Dead && avatar.GetMoveType() != MoveType.Player && TriggerCallBack != null)
        {
            TriggerCallBack(avatar.transform);
        }
    }
}
