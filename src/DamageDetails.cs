/// <summary>
/// Value-type IInfo with a damage amount and a critical-hit flag; being a struct, setting a
/// property on a copy leaves the original unchanged.
/// </summary>
public struct DamageDetails:IInfo
{
    private int damage;
    private bool critical;
    public DamageDetails(int damage, bool critical)
    {
        this.damage = damage;
        this.critical = critical;
    }

    internal int Damage
    {
        get
        {
            return damage;
        }

        set
        {
            damage = value;
        }
    }

    internal bool Critical
    {
        get
        {
            return critical;
        }

        set
        {
            critical = value;
        }
    }

}
