/*
 * Holds a timed effect, either an attribute bundle or a BuffType; both constructors start the
 * elapsed time at 0 and keep the given length in during.
 */
using Combat;

/// <summary>
/// 在一段时间内 效果
/// </summary>
public class Buff
{
    public BuffType buffEffectType;

    public float during;
    public float time;

    internal AvatarAttributes buffAttribute;

    internal Buff(AvatarAttributes buffAttribute, float time)
    {
        this.time = 0;

        this.buffAttribute = buffAttribute;

        this.during = time;
    }

    public Buff(BuffType buffEffectType, float time)
    {
        this.time = 0;

        this.buffEffectType = buffEffectType;

        this.during = time;
    }
}
