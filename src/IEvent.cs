/// <summary>
/// A skill request (EventTemp, EventUnlock) that SkillManager.UpgradeSkill tells apart with `is`.
/// </summary>
internal interface IEvent
{
}
