/*
 * Drives the ice-cube overlay. Frozen records the state and plays the show or hide animation.
 * UnFreeze runs the callback last set through SetUnFrozenCallBack, which replaces any earlier one.
 */
using System;
using UnityEngine;
public class FrozenScrip : MonoBehaviour
{
    private bool isFrozen;
    internal Action UnFreezeCallBack;

    public FrozenScrip()
    {
    }
    public bool IsFrozen
    {
        get
        {
            return this.isFrozen;
        }
    }
    public Animation Animation
    {
        get
        {
            return GetComponent<Animation>();
        }
    }
    /// <summary>
    /// Freezing also activates the Ice child; thawing only plays the hide clip and leaves Ice
    /// active.
    /// </summary>
    internal void Frozen(bool frozen)
    {
        this.isFrozen = frozen;
        this.Animation.Stop();
        if (this.isFrozen)
        {
            this.transform.Find("Ice").gameObject.SetActive(true);
            this.Animation.Play("Debuff_Frozen");
        }
        else
        {
            this.Animation.Play("Debuff_FrozenHide");
        }
    }
    internal void SetUnFrozenCallBack(Action callBack)
    {
        this.UnFreezeCallBack = callBack;
    }
    internal void UnFreeze()
    {
        if (this.UnFreezeCallBack != null)
        {
            this.UnFreezeCallBack();
        }
    }
}
