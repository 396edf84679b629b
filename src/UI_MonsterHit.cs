/// <summary>
/// The mark shown where a monster strikes the house (UIEffectType.mosterHit).
/// </summary>
internal class UI_MonsterHit : AUI_Effect
{
}
