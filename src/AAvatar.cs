/*
 * Implements the body side of a character: it holds hit points, base attributes, factions,
 * firearms and timed buffs, and is the container for at most one AActor behaviour. Setup reads an
 * avatar table row, sets attributes, name, ID and move type, joins the listed faction, calls
 * OnBodyBorn to fill HP from the fresh attributes, and then creates firearms keyed by bullet
 * template type. Each frame AvatarUpdate runs the bound actor's Update and ages the buffs,
 * removing expired ones. HP drops drive OnBeAttacked and the Dead flag, whose setter fires
 * DeadMan. AddBuff and RemoveBuff adjust baseAttribute and keep the optional info display in step.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

abstract class AAvatar : AMonoEntity, IContainer,IActionTarget,IBuff,ISetupByTable
{
    /// <summary>
    /// 动作状态
    /// </summary> 
    internal enum AvatarAnimationState
    {
        /// <summary>
        /// 默认，站立
        /// </summary>
        None,
        Alive,
        Move,
        /// <summary>
        /// 受伤
        /// </summary>
        Beaten,
        /// <summary>
        /// 攻击
        /// </summary>
        Attack,
        /// <summary>
        /// 死亡
        /// </summary>
        Dead
    }
    /// <summary>
    /// GetCharacter caches this on its first call, so a null here only means it has not been
    /// requested yet.
    /// </summary>
    CharacterController character;
    [SerializeField]
    protected ActorObject actorObject;
    [SerializeField]
    GameObject[] FirePoint;
    internal AvatarClass avatarClass;
    int avatarID;
    string avatarName;
    MoveType moveType;
    /// <summary>
    /// Dead被赋值静态绑定本质是发射了DeadMan事件
    /// </summary>
    [SerializeField]
    private bool dead;
    /// <summary>
    /// Setting true calls DeadMan on every assignment, even when the avatar is already dead.
    /// Setting false only clears the flag, which lets OnBodyBorn revive the body without firing the
    /// event.
    /// </summary>
    public bool Dead
    {
        get { return dead; }
        set
        {
            dead = value;
            if (dead)
            {
                DeadMan();
            }
        }
    }
    /// <summary>
    /// 该角色的基础属性
    /// </summary>
    Combat.AvatarAttributes baseAttribute;
    /// <summary>
    /// 装备副武器状态集合
    /// </summary>
    Dictionary<Type, Firearm> mainWeapon = new Dictionary<Type, Firearm>();
    /// <summary>
    /// 身上所有状态
    /// </summary> 
    public Dictionary<string, Buff> buffs = new Dictionary<string, Buff>();
    /// <summary>
    /// 是否被冻结
    /// </summary>
    protected bool isFrozen;
    /// <summary>
    /// 播放冰冻效果的预制体
    /// </summary>
    [SerializeField]
    protected FrozenScrip IceCube;

    /// <summary>
    /// 生命值，这是用来判断存活的，静态绑定本质是发射了受击反馈和死亡判断
    /// </summary>
    [SerializeField]
    protected float myselfHp=-1;
    /// <summary>
    /// Like myselfHp, -1 marks the value as not loaded yet; the MaxHp getter then fills it from
    /// GetAttributes().maxHp.
    /// </summary>
    protected int myselfMaxHp=-1;
    /// <summary>
    /// 信息展示器
    /// </summary>
    private IPlayerInfoDisplay playerInfoDisplay;
    /// <summary>
    /// 近端距离
    /// </summary>
    /// <param name="point"></param>
    /// <returns></returns>
    public abstract float CloseRange(Vector3 point);
    /// <summary>
    /// 被杀死时调用
    /// </summary>
    public abstract void OnWereKilled();
    /// <summary>
    /// 自杀时
    /// </summary>
    public abstract void OnKillSelf();
    /// <summary>
    /// 分支功能，攻击状态，获得自己本阵营的攻击对象
    /// </summary>
    /// <returns></returns>
    internal abstract List<AAvatar> GetTargetList();
    internal abstract void MoveToTarget(AAvatar target, float Deltaime);
    /// <summary>
    /// 该具体结果由数据占主要决定
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public abstract IInfo Reaction(IInfo info);
    /// <summary>
    /// 基础受击反馈
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    internal abstract IInfo DealDamage(DamageInfo info);
    /// <summary>
    /// 冰冻表现
    /// </summary>
    /// <param name="isFrozen"></param>
    internal abstract void Frozen(bool isFrozen);
    /// <summary>
    /// 激怒表现
    /// </summary>
    /// <param name="isAnger"></param>
    internal abstract void Anger(bool isAnger);

    /// <summary>
    /// The setter clamps into 0..MaxHp and reacts only to a drop. For example, with HP 10 and MaxHp
    /// 20, assigning -5 stores 0, calls OnBeAttacked and then sets Dead; assigning 25 stores 20
    /// with no callback. The info display refreshes on every assignment.
    /// </summary>
    public float HP
    {
        get { return myselfHp; }
        set
        {
            float hp = myselfHp;
            myselfHp = Mathf.Clamp(value, 0, MaxHp);
            if (hp > myselfHp)
            {
                OnBeAttacked();
                if (myselfHp<=0)
                {
                    Dead = true;
                }
            }
            if (GetPlayerInfoDisplay() != null)
            {
                GetPlayerInfoDisplay().ShowInfo(this);
            }
        }
    }
    /// <summary>
    /// The maximum is loaded lazily, so after SetBaseAttribute or a buff it keeps its cached value
    /// until OnBodyBorn resets the -1 sentinel.
    /// </summary>
    public int MaxHp 
    {
        get 
        {
            if (myselfMaxHp<0)
            {
                myselfMaxHp = GetAttributes().maxHp;
            }
            return myselfMaxHp;
        } 

        set 
        {
            // Only a raise changes the stored maximum, and HP grows by the same amount through the
            // HP setter: 30 of 50 raised to 80 becomes 60 of 80. A value at or below the current
            // maximum leaves the maximum as it is, and only the clamp below runs.
            if (value > myselfMaxHp)
            {
                int oldMaxHp = myselfMaxHp;
                myselfMaxHp = value;
                HP += myselfMaxHp - oldMaxHp;
            }
            if (myselfHp > myselfMaxHp)
            {
                myselfHp = myselfMaxHp;
            }
        }
    }
   

    /// <summary>
    /// 死亡事件
    /// </summary>
    protected virtual void DeadMan()
    {

    }
    /// <summary>
    /// 被攻击事件，HP减少时触发
    /// </summary>
    public virtual void OnBeAttacked()
    {

    }
    /// <summary>
    /// Revives the body. The sentinels must be reset before HP is read so that MaxHp reloads from
    /// the current attributes. Because the old HP is -1, the HP assignment counts as a rise and
    /// fires neither OnBeAttacked nor Dead.
    /// </summary>
    public virtual void OnBodyBorn()
    {
        Dead = false;
        myselfHp = -1;
        myselfMaxHp = -1;
        if (HP<0)
        {
            HP = MaxHp;
        }
    }

    public void ResetAttributes()
    {

    }
    /// <summary>
    /// 获得本体的属性
    /// </summary>
    /// <returns></returns>
    public virtual Combat.AvatarAttributes GetAttributes()
    {
        return baseAttribute;
    }
    /// <summary>
    /// 设置本体属性
    /// </summary>
    public void SetBaseAttribute(int atk,int maxHp,int restoreHp ,int critical, float moveSpeed)
    {
        // Setup calls this before OnBodyBorn, so MaxHp and the starting HP are loaded from these
        // values.
        baseAttribute=new Combat.AvatarAttributes(atk, maxHp, restoreHp, critical, moveSpeed);
    }
    /// <summary>
    /// 设置信息展示器
    /// </summary>
    /// <param name="playerInfoDisplay"></param>
    public void SetPlayerInfoDisplay(IPlayerInfoDisplay playerInfoDisplay)
    {
        this.playerInfoDisplay = playerInfoDisplay;
        // The display is shown at once, so the argument must not be null.
        this.playerInfoDisplay.ShowInfo(this);
    }
    /// <summary>
    /// 获得信息展示器
    /// </summary>
    /// <returns></returns>
    public IPlayerInfoDisplay GetPlayerInfoDisplay()
    {
        return playerInfoDisplay;
    }

    List<Faction> factions = new List<Faction>();
    /// <summary>
    /// 获得所属的所有阵营
    /// </summary>
    /// <returns></returns>
    public List<Faction> GetFaction()
    { 
        return factions;
    }
    /// <summary>
    /// 自定义添加进身上的Mian Weapon
    /// </summary>
    /// <param name="bulletId"></param>
    /// <param name="firearm"></param>
    internal void AddFirearm(Type bulletId, Firearm firearm)
    {
        // Only the first firearm for a bullet type is stored; later ones with the same type key
        // are not added.
        if (!mainWeapon.ContainsKey(bulletId))
        {
            mainWeapon.Add(bulletId, firearm);
        }
    }
    /// <summary>
    /// 添加阵营
    /// </summary>
    /// <param name="faction"></param>
    public void AddFaction(Faction faction)
    {
        // Membership is kept on both sides, in this list and in the faction through JoinMember; a
        // faction already present is ignored, and LeftFaction undoes both sides.
        if (!factions.Contains(faction))
        {
            factions.Add(faction);
            faction.JoinMember(this);
        }
    }
    /// <summary>
    /// 离开阵营
    /// </summary>
    /// <param name="faction"></param>
    public void LeftFaction(Faction faction)
    {
        if (factions.Contains(faction))
        {
            faction.RemoveMember(this);
            factions.Remove(faction);
        }
    }
    /// <summary>
    /// 获得人形角色的体
    /// </summary>
    /// <returns></returns>
    internal CharacterController GetCharacter()
    {
        if (character == null)
        {
            character = GetComponent<CharacterController>();
        }
        return character;
    }
    /// <summary>
    /// 获得枪口
    /// </summary>
    /// <returns></returns>
    internal GameObject[] GetFirePoint()
    {
        return FirePoint;
    }
    /// <summary>
    /// 获得移动方式
    /// </summary>
    /// <returns></returns>
    public MoveType GetMoveType()
    {
        return moveType;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        // Resets the body for reuse. Every stored firearm entity is destroyed before the
        // dictionary is cleared. All buffs are then removed, which takes their attributes off
        // baseAttribute and switches their visuals off, and the default animation plays.
        foreach (var item in mainWeapon.Values)
        {
            item.DestroyEntity();
        }
        mainWeapon.Clear();
        RemoveAllBuff();
        RemoveAllDeBuff();
        PlayAnimation(AvatarAnimationState.None);
    }
    /// <summary>
    /// 销毁
    /// </summary>
    public override void OnDestroyed()
    {
        // Drops the links to the ActorObject and the actor so that neither is held after
        // destruction.
        actorObject = null;
        RemoveContent();
    }

    internal Dictionary<Type, Firearm> GetMainWeapon()
    {
        return mainWeapon;
    }
    /// <summary>
    /// 获得资源ID
    /// </summary>
    /// <returns></returns>
    public int GetAvatarID()
    {
        return avatarID;
    }
    /// <summary>
    /// 获得名字
    /// </summary>
    /// <returns></returns>
    public string GetAvatarName()
    {
        return avatarName;
    }
    /// <summary>
    /// 获得动画表现
    /// </summary>
    internal Animation Animation
    {
        // Looks the component up on every access instead of caching it.
        get { return GetComponent<Animation>(); }
    }
    public bool IsFrozen
    {
        get
        {
            return isFrozen;
        }
    }
    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="animationState"></param>
     internal abstract void PlayAnimation(AvatarAnimationState animationState);
    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="deltaTime"></param>
    public virtual void AvatarUpdate(float deltaTime)
    {
        // A dead avatar neither updates its actor nor ages its buffs, so buff timers stop at
        // death.
        if (Dead)
        {
            return;
        }
        ((AActor)GetContents()).Update(deltaTime);
        // The keys are copied first because RemoveBuff deletes entries from buffs while the loop
        // runs. The ContainsKey guard skips any key that is gone by the time it is reached.
        List<string> keys = new List<string>();
        keys.AddRange(buffs.Keys);
        foreach (var keyValuePair in keys)
        {
            if (buffs.ContainsKey(keyValuePair))
            {

                Buff debuff = buffs[keyValuePair];
                // Buffs age by GameData's DeltaTime, not by the deltaTime argument. A buff is
                // removed only once time is strictly above during: with during 2 and steps of 0.5,
                // it survives at 2.0 and goes on the fifth step.
                debuff.time += GameData.Instance().DeltaTime;
                if (debuff.time > debuff.during)
                {
                    RemoveBuff(keyValuePair);
                }
            }

        }
    }
    /// <summary>
    /// 绑定行为容器
    /// </summary>
    /// <param name="aobj"></param>
    public void SetActorObject(ActorObject aobj)
    {
        actorObject = aobj;
    }
    AActor content;
    /// <summary>
    /// 绑定行为表现
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    public bool AddContent(IContent content)
    {
        // Only the first AActor is accepted. A second one, or any content that is not an AActor,
        // gets false and leaves the binding unchanged.
        if (this.content == null && content is AActor)
        {
            this.content = (AActor)content;
            return true;
        }
        return false;
    }
    /// <summary>
    /// 获得行为表示
    /// </summary>
    /// <returns></returns>
    public IContent GetContents()
    {
        return content;
    }
    /// <summary>
    /// 删除行为表现在Avatar下的引用
    /// </summary>
    public void RemoveContent()
    {
        if (content != null)
        {
            content = null;
        }
    }
    /// <summary>
    /// 治疗
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    internal IInfo DealHeal(HealInfo info)
    {
        // The heal is shown only when a display is set and healPoint is above zero. HP itself is
        // not changed here, and the info is returned as it came in.
        if (GetPlayerInfoDisplay() != null && info.healPoint > 0)
        {
            GetPlayerInfoDisplay().ShowDamage(info, this);
        }
        return info;
    }

    /// <summary>
    /// 设置Avatar的基础数值
    /// </summary>
    /// <param name="table"></param>
    /// <param name="ID"></param>
    public void Setup(ATableBase table, int ID)
    {
        // The cast assumes the table is an AvatarTable. Attributes are set before OnBodyBorn so
        // that MaxHp and the starting HP come from this row.
        AvatarTable avatarTable = (AvatarTable)table;
        SetBaseAttribute(avatarTable.ATK, avatarTable.MaxHp, avatarTable.RestoreHp, avatarTable.Critical, avatarTable.MoveSpeed);
        SetNameAndID(table.ID, avatarTable.Name, avatarTable.AvatarClass);
        moveType = avatarTable.MoveType;
        Faction faction = FactionManager.Instance().GetFaction(avatarTable.FactionId);
        AddFaction(faction);
        OnBodyBorn();
        foreach (var item in avatarTable.GetFirearmId())
        {
            FirearmTable firearmTable = (FirearmTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Firearm, item);
            // Each firearm id creates a new Firearm entity keyed by the type of its bullet
            // template. When two firearms have bullets with the same template type, only the first
            // is kept in mainWeapon.
            Firearm f =(Firearm)FirearmManager.Instance().ObjectEntityManager.Creat();
            f.SetFirearmId(item);
            f.SetBaseAttribute(firearmTable.BulletId, firearmTable.Rpm, firearmTable.BulletId,firearmTable.BulletRange);
            AddFirearm(BulletManager.Instance().Templates[firearmTable.BulletId].GetType(), f);
        }

    }
    /// <summary>
    /// 基础设置
    /// </summary>
    /// <param name="iD"></param>
    /// <param name="name"></param>
    /// <param name="avatarClass"></param>
    private void SetNameAndID(int iD, string name, AvatarClass avatarClass)
    {
        this.avatarClass = avatarClass;
        avatarID = iD;
        avatarName = name;
    }
    /// <summary>
    /// 移除身上的所有状态
    /// </summary>
    /// <returns></returns>
    public bool RemoveAllBuff()
    {
        // The keys are copied because RemoveBuff changes the dictionary. The result is true even
        // when there were no buffs.
        List<string> keyValuePairs = new List<string>(buffs.Keys);
        foreach (var keyValuePair in keyValuePairs)
        {
            RemoveBuff(keyValuePair);
        }
        return true;
    }
    /// <summary>
    /// Buff系统，添加Buff的基础事情
    /// </summary>
    /// <param name="key"></param>
    /// <param name="debuff"></param>
    /// <returns></returns>
    public bool AddBuff(string key, Buff debuff)
    {
        // Replacing a key first subtracts the old buff's attributes, so the same key never counts
        // twice. Frozen or Anger is switched on only for a new key, not when an existing key is
        // replaced.
        if (buffs.ContainsKey(key))
        {
            baseAttribute -= buffs[key].buffAttribute;
            buffs[key] = debuff;
        }
        else
        {
            buffs.Add(key, debuff);
            switch (debuff.buffEffectType)
            {
                case BuffType.frozen:
                    Frozen(true);
                    break;
                case BuffType.anger:
                    Anger(true);
                    break;
                default:
                    break;
            }
        }
        // Both the new-key path and the replacing path add the incoming buff's attributes here.
        baseAttribute += debuff.buffAttribute;
        if (GetPlayerInfoDisplay() != null)
        {
            GetPlayerInfoDisplay().AddBuff(key, debuff);
        }
        ResetAttributes();
        return true;

    }
    /// <summary>
    /// Buff系统，移除Buff的基础事情
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public bool RemoveBuff(string key)
    {
        if (buffs.ContainsKey(key))
        {
            // Removing a buff takes its buffAttribute off the base attributes again.
            baseAttribute -= buffs[key].buffAttribute;
            if (GetPlayerInfoDisplay() != null)
            {
                GetPlayerInfoDisplay().ReMoveBuff(key);
            }
            ResetAttributes();
            // The effect type is read from the stored buff before the entry is removed, which is
            // why the Remove comes last.
            switch (buffs[key].buffEffectType)
            {
                case BuffType.frozen:
                    Frozen(false);
                    break;
                case BuffType.anger:
                    Anger(false);
                    break;
                default:
                    break;
            }
            buffs.Remove(key);
            return true;
        }
        // An unknown key changes nothing and returns false.
        return false;

    }
    /// <summary>
    /// Walks the same key copy as RemoveAllBuff and removes every entry in buffs, whatever its
    /// effect type.
    /// </summary>
    public bool RemoveAllDeBuff()
    {
        List<string> keyValuePairs = new List<string>(buffs.Keys);
        foreach (var keyValuePair in keyValuePairs)
        {
            RemoveBuff(keyValuePair);
        }
        return true;
    }
}
