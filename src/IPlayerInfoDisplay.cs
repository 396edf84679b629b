/// <summary>
/// A panel that shows an avatar's health, damage and buffs (UI_PlayerInfo, UI_BeastInfo).
/// </summary>
internal interface IPlayerInfoDisplay
{
    void ShowInfo(AAvatar avatar);

    void ShowDamage(IInfo info, AAvatar avatar);

    void AddBuff(string key, Buff buff);

    void ReMoveBuff(string key);
}
