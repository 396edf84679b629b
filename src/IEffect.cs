/// <summary>
/// A pooled visual effect (EffectGameObjectOnce, EffectGameObjectAllTime).
/// </summary>
internal interface IEffect
{
}
