/*
 * Manages the on-screen info panels for avatars and the floating damage numbers above them.
 * AddBeastInfo makes this object the avatar's display and binds a panel from BeastInfoManager,
 * storing it in avatarList keyed by avatar. Update moves every panel each frame and removes those
 * whose avatar died or was disabled. ShowDamage spawns a number from BloodInfoManager, and
 * ShowInfo pushes new health to an existing panel. Awake creates both managers, so it must run
 * before any add.
 */
using System.Collections.Generic;
using UnityEngine;

class UI_BeastInfo : AUIBase, IPlayerInfoDisplay
{
    #region

    static UI_BeastInfo current;
    [SerializeField]
    BeastInfo beastInfo;
    [SerializeField]
    BloodInfo beastBloodInfo;

    MonoEntityManager BeastInfoManager;
    MonoEntityManager BloodInfoManager;
    Dictionary<AAvatar, BeastInfo> avatarList = new Dictionary<AAvatar, BeastInfo>();

    /// <summary>
    /// Fetches the instance through UIManager on first use and reactivates it if hidden, so callers
    /// always get an active object.
    /// </summary>
    public static UI_BeastInfo Current
    {
        get
        {
            if (!current)
            {
                current = UIManager.Instance.GetUI<UI_BeastInfo>("UI_BeastInfo");
            }
            if (!current.gameObject.activeInHierarchy)
            {
                current.gameObject.SetActive(true);
            }
            return current;
        }
    }

    private void OnEnable()
    {

    }

    private void Awake()
    {
        current = this;
        BeastInfoManager = new MonoEntityManager(beastInfo);
        BeastInfoManager.TrashCan.parent = transform;
        BloodInfoManager = new MonoEntityManager(beastBloodInfo);
        BloodInfoManager.TrashCan.parent = transform;
    }

    internal void AddBeastInfo(AAvatar avatar)
    {
        // A duplicate add is ignored, so each avatar keeps a single panel.
        if (avatarList.ContainsKey(avatar))
        {
            return;
        }
        avatar.SetPlayerInfoDisplay(this);
        BeastInfo info = GetBeastInfo(avatar);
        avatarList.Add(avatar, info);
    }

    public void Remove(AAvatar avatar)
    {
        if (avatarList.ContainsKey(avatar))
        {
            // The panel is destroyed before its key is removed, so it is not left behind in the
            // scene.
            avatarList[avatar].DestroyEntity();
            avatarList.Remove(avatar);
        }
    }

    public BeastInfo GetBeastInfo(AAvatar avatar)
    {
        BeastInfo info = null;
        if (avatarList.ContainsKey(avatar))
        {
            info = avatarList[avatar];
        }
        else
        {
            // New panels are created beside the serialized template, under the template's parent.
            info = (BeastInfo)BeastInfoManager.Creat(beastInfo.transform.parent, Vector3.zero, Vector3.zero);
        }
        info.SetAvatar(avatar);
        // Moves this UI to the first sibling slot, so it is drawn beneath its siblings.
        transform.SetAsFirstSibling();
        return info;
    }

    void Update()
    {
        // Loops over a copy of the keys because Remove edits the dictionary, and editing it during
        // a live enumeration would throw.
        List<AAvatar> rlist = new List<AAvatar>(avatarList.Keys);
        foreach (AAvatar avatar in rlist)
        {
            if (avatar.Dead || !avatar.isActiveAndEnabled)
            {
                Remove(avatar);
                continue;
            }
            avatarList[avatar].UpdatePosition();
        }
    }

    internal override int GetIndex()
    {
        return 50;
    }
    #endregion

    public void DestroyAllInfo()
    {
        // Clears only the floating numbers; avatar panels stay until Update or Remove drops them.
        BloodInfoManager.DestroyAllEntity();

    }

    public void ShowDamage(IInfo info, AAvatar avatar)
    {
        // Only DamageDetails produce a number; any other IInfo type is ignored.
        if (info is DamageDetails)
        {
            DamageDetails damageDetail = (DamageDetails)info;
            // Damage is floored first, so any hit under 1, such as 0.6, shows nothing.
            int Damage = Mathf.FloorToInt(damageDetail.Damage);
            if (Damage == 0)
                return;
            BloodInfo bi = (BloodInfo)BloodInfoManager.Creat(transform, Vector3.zero, Vector3.zero);
            bi.DropOfBlood(damageDetail, avatar.transform.position);
        }
    }

    public void ShowInfo(AAvatar avatar)
    {
        if (avatarList.ContainsKey(avatar))
        {
            avatarList[avatar].SetHp(avatar);
        }
    }

    public void DealCollectionSkillIcon(bool result)
    {
    }

    public void AddBuff(string name, Buff buff)
    {
    }

    public void ReMoveBuff(string name)
    {
    }

    public void ShowNameText(AMonoEntity aEntity)
    {
    }

    internal override void OnAnimationExit()
    {
    }
}
