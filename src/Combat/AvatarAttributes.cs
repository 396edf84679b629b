/*
 * Bundles five combat stats into a value type that adds and subtracts field by field, so bonuses
 * can be stacked and later taken off.
 */
namespace Combat
{
    /// <summary>
    /// 角色属性 管理类
    /// </summary>
    public struct AvatarAttributes
    {
        /// <summary>
        /// 物理攻击
        /// </summary>
        public int ATK;

        /// <summary>
        /// 血量
        /// </summary>
        public int maxHp;

        /// <summary>
        /// 恢复能力
        /// </summary>
        public int RestoreHp;

        /// <summary>
        /// 暴击
        /// </summary>
        public int critical;

        /// <summary>
        /// 移动速度
        /// </summary>
        public float moveSpeed;

        public AvatarAttributes(int aTK, int maxHp, int restoreHp, int critical, float moveSpeed)
        {
            ATK = aTK;
            this.maxHp = maxHp;
            RestoreHp = restoreHp;
            this.critical = critical;
            this.moveSpeed = moveSpeed;
        }

        /// <summary>
        /// Example: (10, 100, 1, 5, 2) + (5, 50, 0, 0, 0.5) gives (15, 150, 1, 5, 2.5); int sums
        /// wrap on overflow in the default unchecked context.
        /// </summary>
        public static AvatarAttributes operator +(AvatarAttributes a, AvatarAttributes b)
        {
            return new AvatarAttributes(a.ATK + b.ATK, a.maxHp + b.maxHp, a.RestoreHp + b.RestoreHp, a.critical + b.critical, a.moveSpeed + b.moveSpeed);
        }

        public static AvatarAttributes operator -(AvatarAttributes a)
        {
            return new AvatarAttributes(-a.ATK, -a.maxHp, -a.RestoreHp, -a.critical, -a.moveSpeed);
        }

        /// <summary>
        /// Defined as adding the negation, so removing a bundle added earlier restores the previous
        /// values.
        /// </summary>
        public static AvatarAttributes operator -(AvatarAttributes a, AvatarAttributes b)
        {
            return a + (-b);
        }
    }
}
