// The project's plain enums. Members are stored by name in tables, prefabs and saves, so keep the names.

/// <summary>
/// The tables TableManager loads, one text file each (TableManagerConfig).
/// </summary>
public enum Tables
{
    Avatar,
    Faction,
    Firearm,
    Bullet,
    Level,
    World,
    Scene,
    Skill,
    Unlock
}

/// <summary>
/// Save groups of SaveDataManager; the name is the PlayerPrefs key.
/// </summary>
public enum ISaveType
{
    PlayerInfo,
    UnlockSkill
}

/// <summary>
/// How an avatar moves; read from the Avatar and Firearm tables by name. Mines never hit Player.
/// </summary>
public enum MoveType
{
    Player,
    Ground,
    Fly
}

public enum AvatarClass
{
    Player,
    Monster,
    Boss
}

public enum DayType
{
    Day,
    Night
}

public enum GameModel
{
    Normal,
    Endless
}

public enum PointType
{
    Enemy,
    Mine
}

public enum EffectType
{
    BulletFly,
    FlyBulletFly,
    GunShot,
    FlyGunShot,
    GunHit,
    FlyGunHit,
    BulletExplode,
    MineBoom
}

public enum FactionRelationship
{
    Indifference,
    Friendly,
    Opposing
}

public enum BuffType
{
    frozen,
    anger
}

/// <summary>
/// The skill panel's tabs, in tab order from 1 (UI_SkillPanel loops 4..1 and leaves ATK showing).
/// Special is the unlock tab: no skill belongs to it.
/// </summary>
public enum SkillType
{
    ATK = 1,
    Toughness = 2,
    Economics = 3,
    Special = 4
}

public enum UnlockStateType
{
    Error,
    Locked,
    Unlocking,
    UnLockSuccess
}

public enum GuideType
{
    Gold,
    Crystal,
    Unlock
}

public enum BtnSwitchType
{
    Normal,
    Unpressible,
    Activation
}

public enum UIEffectType
{
    mosterHit,
    LevelUpSuccess
}

public enum SFXEnum
{
    Shot,
    ZombiesAssaulted,
    CockCrow,
    PitPat,
    GameFailed,
    GameSuccess,
    Glass,
    Explode,
    WomanScream,
    Tree
}

/// <summary>
/// One camera move per state transition (MoviePlayer).
/// </summary>
public enum MovieType
{
    LoadingToLobby,
    LobbyStandBy,
    LobbyToInGame,
    LobbyToLevelUp,
    LoadingToLevelUp,
    LevelUpToInGame,
    InGameToWin,
    InGameToLose
}

public enum CurrencyType
{
    Gold,
    Crystal,
    Blood
}
