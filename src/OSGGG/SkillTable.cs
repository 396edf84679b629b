/*
 * Parses one skill row of nine comma-separated cells into a name, a description, a System.Type
 * resolved from a type name, a base value, a maximum level, an endless-mode flag and two base
 * costs. All parsing happens in the internal constructor, and getter-only properties expose the
 * results.
 */
using System.Globalization;
using UnityEngine;
namespace OSGGG
{
    /// <summary>
    /// 技能表对SKill类来进行查找。
    /// </summary>
    public class SkillTable : ATableBase
    {
        /// <summary>
        /// 技能名。
        /// </summary>
        private string name;
        /// <summary>
        /// 技能描述。
        /// </summary>
        private string description;
        /// <summary>
        /// 技能类型。
        /// </summary>
        private System.Type type;
        /// <summary>
        /// 技能基础值。
        /// </summary>
        private float baseValue;
        /// <summary>
        /// 技能可满级数。
        /// </summary>
        private int maxLevel;
        /// <summary>
        /// 是否可无尽模式满级。
        /// </summary>
        private bool isCanMaxEndlessMode;
        /// <summary>
        /// 技能钻石消耗基础值。
        /// </summary>
        private int baseCrystalCost;
        /// <summary>
        /// 技能金币消耗基础值。
        /// </summary>
        private int baseCoinCost;

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="config"></param>
        internal SkillTable(string config) : base()
        {
            // Cells are read at fixed indices 0 to 8, and a row with fewer cells throws
            // IndexOutOfRangeException.
            string[] SplitConfig = config.Split(new char[] { ',' });

            _ID = int.Parse(SplitConfig[0]);

            name = SplitConfig[1];

            description = SplitConfig[2];

            // Type.GetType returns null rather than throwing when the name cannot be resolved, so
            // Type may be null. A type outside the calling assembly and mscorlib needs an
            // assembly-qualified name.
            type = System.Type.GetType(SplitConfig[3]);

            // Read with the invariant culture, so 1.5 parses the same on any device locale.
            baseValue = float.Parse(SplitConfig[4], CultureInfo.InvariantCulture);

            maxLevel = int.Parse(SplitConfig[5]);

            // Writes each skill's name to the Unity console as its row is parsed.
            Debug.Log(name);
            // bool.Parse accepts "true" or "false" in any letter case, with surrounding
            // whitespace, and throws FormatException on anything else, such as 1 or yes.
            isCanMaxEndlessMode = bool.Parse(SplitConfig[6]);

            baseCrystalCost = int.Parse(SplitConfig[7]);
            baseCoinCost = int.Parse(SplitConfig[8]);
        }


        /// <summary>
        /// 技能类型的字段。
        /// </summary>
        public System.Type Type
        {
            get
            {
                return type;
            }
        }
        /// <summary>
        /// 技能名的字段。
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }
        /// <summary>
        /// 技能的描述字段。
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
        }
        /// <summary>
        /// 基础值的字段。
        /// </summary>
        public float BaseValue
        {
            get
            {
                return baseValue;
            }
        }
        /// <summary>
        /// 技能满级数的字段。
        /// </summary>
        public int MaxLevel
        {
            get
            {
                return maxLevel;
            }
        }
        /// <summary>
        /// 是否可无限提升的解锁空间字段。
        /// </summary>
        public bool IsCanMaxEndlessMode
        {
            get
            {
                return isCanMaxEndlessMode;
            }
        }
        /// <summary>
        /// 钻石基础消耗的字段。
        /// </summary>
        public int BaseCrystalCost
        {
            get
            {
                return baseCrystalCost;
            }
        }
        /// <summary>
        /// 金币基础消耗的字段
        /// </summary>
        public int BaseCoinCost
        {
            get
            {
                return baseCoinCost;
            }
        }
    }
}
