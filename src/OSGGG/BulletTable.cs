using System;
using System.Globalization;

namespace OSGGG
{
    /// <summary>
    /// 子弹配置表
    /// </summary>
    public class BulletTable : ATableBase
    {
        private string path;

        public int CriticalRate;

        public float Velocity;

        /// <summary>
        /// 
        /// 这个子弹造成的伤害
        /// 
        /// </summary>
        public int ATKPoint;
        /// <summary>
        /// Columns are id, prefab path, damage, critical rate and velocity. Blank cells are kept, so
        /// each column stays at its own index.
        /// </summary>
        public BulletTable(string config) : base()
        {
            string[] SplitConfig = config.Split(new char[] { ',' });

            _ID = int.Parse(SplitConfig[0]);


            path = SplitConfig[1];

            ATKPoint = int.Parse(SplitConfig[2]);
            CriticalRate = int.Parse(SplitConfig[3]);
            Velocity = float.Parse(SplitConfig[4], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 子弹预设路径的字段
        /// </summary>
        /// <returns></returns>
        internal string Path() { return path; }
    }
}
