/*
 * Scene lighting toggle. The first instance to run Awake becomes the static Instance.
 * SwitchLightState plays the night-to-day or day-to-night clip only when the requested DayType
 * differs from the stored one.
 */
using UnityEngine;

public class LightSwitch : MonoBehaviour
{
    [SerializeField]
    private Animation animation;

    [SerializeField]
    private DayType dayType;

    internal DayType DayType { get => dayType; }

    private static LightSwitch instance;
    public static LightSwitch Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void SwitchLightState(DayType dayType)
    {
        // An equal state is ignored, so repeating a call never restarts a clip; a type other than
        // Day or Night is stored but plays nothing.
        if (DayType != dayType)
        {
            this.dayType = dayType;
            switch (DayType)
            {
                case DayType.Day:
                    animation.Play("Scene_NightToDay");
                    break;
                case DayType.Night:
                    animation.Play("Scene_DayToNight");
                    break;
                default:
                    break;
            }
        }
    }
}
