/*
 * Shows a floating damage or heal number over the world point where it spawned and plays its
 * animation. Each DropOfBlood overload stores that point, snaps to its UI position, activates the
 * object and formats the text. Update then projects the same stored point again every frame, so
 * the number stays over it while the camera moves.
 */
using UnityEngine;
using UnityEngine.UI;

class BloodInfo : AMonoEntity
{
    [SerializeField]
    Animation Animation;
    public Vector3 oPosition;
    private bool is_Appear = false;

    public bool Is_Appear
    {
        get
        {
            // Checks local coordinates against half the screen with a 10 pixel margin; at a width
            // of 1920, x must be within 950 of the centre.
            is_Appear = Mathf.Abs(transform.localPosition.y) < Screen.height / 2 - 10 && Mathf.Abs(transform.localPosition.x) < Screen.width / 2 - 10;
            return is_Appear;
        }
    }

    internal void DropOfBlood(DamageDetails damageInfo, Vector3 WorldPostation)
    {
        Animation.Play();
        oPosition = WorldPostation;
        transform.position = UIManager.Instance.ObjectWorldPosToUIWorldPos(oPosition, CameraMove.Instance.MainCamera);
        gameObject.SetActive(true);

        // Damage is floored and then negated, so 12.7 shows as -12; critical hits use an orange
        // tint instead of white.
        bloodText.text = PublicTools.TransNumPointIntToString(-Mathf.FloorToInt(damageInfo.Damage));
        if (damageInfo.Critical)
        {
            bloodText.color = new Color(253.0f / 255.0f, 89.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
        }
        else
        {
            bloodText.color = Color.white;
        }
    }

    internal void DropOfBlood(HealInfo damageInfo, Vector3 WorldPostation)
    {
        Animation.Play();
        oPosition = WorldPostation;
        transform.position = UIManager.Instance.ObjectWorldPosToUIWorldPos(oPosition, CameraMove.Instance.MainCamera);
        gameObject.SetActive(true);

        // The heal amount is floored, so 5.9 shows as +5, always in green.
        bloodText.text = "+"+Mathf.FloorToInt(damageInfo.healPoint);
        
        bloodText.color = Color.green;
    }

    public override void Init()
    {
    }
    public override void OnDestroyed()
    {
    }

    [SerializeField]
    public Text bloodText;

    float speed = 9;

    internal void Update()
    {
        transform.position = UIManager.Instance.ObjectWorldPosToUIWorldPos(oPosition, CameraMove.Instance.MainCamera);
    }
}
