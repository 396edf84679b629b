/// <summary>
/// IInfo holding a heal amount and the avatar it came from.
/// </summary>
public struct HealInfo : IInfo
{
    internal AAvatar From;
    public int healPoint;
    internal HealInfo(AAvatar From,int _healPoint)
    {
        this.From = From;
        healPoint = _healPoint;
    }
}
