/*
 * Parses one firearm row into a bullet id, a fire rate, a range and a list of MoveType values.
 * Columns are read by index from 0 to 4, and the parsed values are exposed through getter-only
 * properties.
 */
using UnityEngine;
using System;
using System.Globalization;

namespace OSGGG
{
    /// <summary>
    /// 武器配置表
    /// </summary>
    public class FirearmTable : ATableBase
    {
        /// <summary>
        /// 武器配置表的部分字段
        /// </summary>
        private MoveType[] moveTypes;
        /// <summary>
        /// 子弹ID字段
        /// </summary>
        private int bulletId;
        /// <summary>
        /// These initial values never survive a successful parse, because the constructor
        /// overwrites both from columns 2 and 3.
        /// </summary>
        private float rpm = 30;//武器射速
        private float bulletRange = 100;//BulletRange子弹射程




        //构造函数
        public FirearmTable(string config) : base()
        {
            #region 拆分字符串
            string[] SplitConfig = config.Split(',');
            #endregion
            _ID = int.Parse(SplitConfig[0]);
            #region 分解第1段
            bulletId = int.Parse(SplitConfig[1]);
            #endregion
            #region 分解第2段
            rpm = float.Parse(SplitConfig[2], CultureInfo.InvariantCulture);
            #endregion
            #region 分解第3段
            bulletRange = float.Parse(SplitConfig[3], CultureInfo.InvariantCulture);
            #endregion
            #region 分解第4段
            // Empty pieces are kept here, so a blank cell or a trailing bar yields an empty string
            // that Enum.Parse rejects. Every piece must name a MoveType member or be a number.
            string[] temp = SplitConfig[4].Split('|');
            moveTypes = new MoveType[temp.Length];
            for (int i = 0; i < temp.Length; i++)
            {
                // The write goes through the MoveTypes getter, which returns the same array just
                // assigned to moveTypes.
                MoveTypes[i] = (MoveType)System.Enum.Parse(typeof(MoveType), temp[i]);
            }
            #endregion
        }

        /// <summary>
        /// 射速字段
        /// </summary>
        public float Rpm
        {
            get
            {
                return rpm;
            }
        }
        /// <summary>
        /// 子弹射程字段
        /// </summary>
        public float BulletRange
        {
            get
            {
                return bulletRange;
            }
        }
        /// <summary>
        /// 射击类型字段
        /// </summary>
        public MoveType[] MoveTypes
        {
            get
            {
                return moveTypes;
            }
        }
        /// <summary>
        /// 子弹预设ID字段
        /// </summary>
        public int BulletId
        {
            get
            {
                return bulletId;
            }
        }
    }
}
