/// <summary>
/// A payload passed between actions and their targets (damage, heal, ...); told apart with `is`.
/// </summary>
public interface IInfo
{
}
