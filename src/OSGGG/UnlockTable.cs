using System;
using System.Globalization;
using UnityEngine;
namespace OSGGG
{
    /// <summary>
    /// 解锁配置表。
    /// </summary>
    class UnlockTable : ATableBase
    {
        /// <summary>
        /// 解锁时间，即解锁冷却时间。
        /// </summary>
        internal float UnlockTime;
        /// <summary>
        /// 解锁费用。
        /// </summary>
        internal int UnlockCrystals;
        /// <summary>
        /// 解锁内容类型，内容类名，来计算Reflection处理类型时为批量映射做准备
        /// </summary>
        internal Type Type;
        /// <summary>
        /// 解锁时间减少值。
        /// </summary>
        internal float AddSpeedTime;

        /// <summary>
        /// 解锁时间表主构造函数。
        /// </summary>
        /// <param name="config"></param>
        public UnlockTable(string config) : base()
        {
            //拆解出id解锁时间，花费钻石数量，内部类型名，解锁时间减少

            //根据逗号拆分配置文件内容
            string[] SplitConfig = config.Split(new char[] { ',' });
            
            // Columns are id, unlock time, crystal cost, content type name and time reduction.
            // Blank cells are kept, so each column stays at its own index.
            _ID = int.Parse(SplitConfig[0]);
            UnlockTime = float.Parse(SplitConfig[1], CultureInfo.InvariantCulture);
            UnlockCrystals = int.Parse(SplitConfig[2]);
            // Null when the type name cannot be resolved from this assembly or by a qualified
            // name.
            Type = Type.GetType(SplitConfig[3]);
            AddSpeedTime = float.Parse(SplitConfig[4], CultureInfo.InvariantCulture);
        }
    }
}
