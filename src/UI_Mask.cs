/*
 * Declares a UI layer with a fixed index of 50001 and no behavior of its own when its animation
 * ends.
 */
using UnityEngine;

class UI_Mask : AUIBase
{

    internal override int GetIndex()
    {
        return 50001;
    }

    internal override void OnAnimationExit()
    {
    }
}
