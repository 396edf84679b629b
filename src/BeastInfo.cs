/*
 * Keeps one overhead info panel bound to a single avatar. SetAvatar fills in the name, attack and
 * health. SetHp refreshes the health bar and text. UpdatePosition, which UI_BeastInfo calls every
 * frame, moves the panel to the avatar and shows its Beast child only while the avatar is inside
 * the camera viewport. OnDestroyed hides the panel and drops the avatar, so UpdatePosition does
 * nothing until SetAvatar binds a new one.
 */
using UnityEngine;
using UnityEngine.UI;

class BeastInfo : AMonoEntity
{

    AAvatar aAvatar;
    [SerializeField]
    private Image FillAmount;
    [SerializeField]
    private Text Name;
    [SerializeField]
    private Text Hp;
    [SerializeField]
    private Text ATK;
    [SerializeField]
    Transform blood;

    bool is_Appear = false;

    internal AAvatar AAvatar
    {
        get
        {
            return aAvatar;
        }
    }

    float traceAngleRate = 2;


    public override void Init()
    {

    }

    public override void OnDestroyed()
    {
        gameObject.SetActive(false);
        aAvatar = null;
    }

    internal void SetAvatar(AAvatar avatar)
    {
        aAvatar = avatar;
        Name.text = avatar.GetAvatarName();
        // The avatar's actor data must be BeastActorData, or this cast throws.
        ATK.text = PublicTools.TransNumPointIntToString(((BeastActorData)avatar.GetContents().GetActorData()).BoxAttackDamage);
        SetHp(avatar);
    }

    public bool Is_Appear
    {
        get
        {
            Vector3 size = ((RectTransform)transform).sizeDelta;
            float Width = size.x / 1920;
            float Height = size.y / 1080;
            // A point inside the view has viewport coordinates strictly between 0 and 1 on both
            // axes. For example, x of 1.2 gives 0.7 after subtracting 0.5, which is not under 0.5,
            // so the panel counts as off screen.
            is_Appear = Mathf.Abs(CameraMove.Instance.MainCamera.WorldToViewportPoint(aAvatar.transform.position).x - 0.5f) < 0.5 && Mathf.Abs(CameraMove.Instance.MainCamera.WorldToViewportPoint(aAvatar.transform.position).y - 0.5f) < 0.5;
            if (is_Appear)
            {
            }
            return is_Appear;
        }
    }

    internal void SetHp(AAvatar avatar)
    {
        // Updates for any avatar other than the bound one are ignored, so a panel never shows
        // another avatar's health.
        if (avatar == aAvatar)
        {
            float hp = avatar.HP;
            float maxHp = avatar.MaxHp;
            // A full-health Boss keeps its bar visible while other full-health avatars hide it; a
            // damaged but living avatar shows it, and one at or below zero hides it.
            if (hp == maxHp)
            {
                if (avatar.avatarClass == AvatarClass.Boss)
                {
                    blood.gameObject.SetActive(true);
                }
                else
                {
                    blood.gameObject.SetActive(false);
                }
            }
            else if (hp > 0)
            {
                blood.gameObject.SetActive(true);
            }
            else
            {
                blood.gameObject.SetActive(false);
            }
            if (hp < 0)
            {
                // Negative health is shown as 0 rather than as a negative number.
                Hp.text = 0 + string.Empty;
            }
            else
            {
                Hp.text = PublicTools.TransNumPointIntToString((int)hp);
            }
            // The fill is the health ratio; for example, 30 of 120 gives 0.25.
            FillAmount.fillAmount = hp / maxHp;
        }
    }

    internal void UpdatePosition()
    {
        if (aAvatar)
        {
            // Anchors the panel two world units above InfoUIPosition and converts that point to UI
            // space, so aAvatar must be a BeastAvatar.
            transform.position = UIManager.Instance.ObjectWorldPosToUIWorldPos(((BeastAvatar)aAvatar).InfoUIPosition.position + Vector3.up * 2, CameraMove.Instance.MainCamera);
            transform.Find("Beast").gameObject.SetActive(Is_Appear);
        }
    }
}
