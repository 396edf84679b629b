/*
 * Holds one avatar row, parsed once from a comma-separated line when the object is built and then
 * read only through getters. The constructor fills every field by fixed column index, so the
 * column order in the data file must match the order of the parse calls below. Firearm ids arrive
 * as one bar-separated cell and are handed out as a fresh list on each call. The model prefab is
 * fetched from Resources on each access instead of being stored.
 */
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;
namespace OSGGG
{
    /// <summary>
    /// All fields are set in the constructor and no member writes them afterwards, so a built
    /// instance keeps the row's values for its lifetime.
    /// </summary>
    class AvatarTable : ATableBase
    {
        private string path;
        private string name;

        private MoveType moveType;
        private int factionId;

        private int[] firearmId;

        /// <summary>
        /// Both are read as plain floats from columns 14 and 15, and nothing here checks that the
        /// minimum is not above the maximum.
        /// </summary>
        private float waitFrameMin;
        private float waitFrameMax;

        private int equivalentWeight;

        /// <summary>
        /// Filled from the last three columns, 17 to 19, in that order.
        /// </summary>
        private float x1, x2, y1;

        private int aTK;
        private int critical;
        private int maxHp;

        private int restoreHp;
        private float moveSpeed;
        private int dropGold;
        private int dropCrystal;

        private AvatarClass avatarClass;
        /// <summary>
        /// 配置文件分割方法重写
        /// </summary>
        /// <param name="config"></param>
        public AvatarTable(string config) : base()
        {

            // Blank cells are kept, so a blank column reads as empty and the later columns stay in
            // place.
            string[] SplitConfig = config.Split(new char[] { ',' });
            
            // The row needs at least twenty cells, indices 0 to 19. A shorter line throws
            // IndexOutOfRangeException, and a non-numeric number cell makes int.Parse or
            // float.Parse throw FormatException.
            _ID = int.Parse(SplitConfig[0]);
            path = SplitConfig[1];
            name = SplitConfig[2];
            // Enum.Parse matches the cell to a MoveType member name, case-sensitively, and also
            // accepts a numeric string. An unknown name throws ArgumentException.
            moveType = (MoveType)System.Enum.Parse(typeof(MoveType),SplitConfig[3]);
            factionId = int.Parse(SplitConfig[4]);

            // Empty pieces are dropped, so "3|5||7" gives [3, 5, 7], and an empty cell gives an
            // empty array rather than an error.
            string[] temp = SplitConfig[5].Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            firearmId = new int[temp.Length];
            for (int i = 0; i < temp.Length; i++)
            {
                firearmId[i] = int.Parse(temp[i]);
            }
            aTK = int.Parse(SplitConfig[6]);
            critical = int.Parse(SplitConfig[7]);
            maxHp = int.Parse(SplitConfig[8]);
            restoreHp = int.Parse(SplitConfig[9]);
            // Decimals are read with a dot whatever the device's culture.
            moveSpeed = float.Parse(SplitConfig[10], CultureInfo.InvariantCulture);
            // Same rule as the move type: the cell must name an AvatarClass member or hold a
            // number.
            avatarClass = (AvatarClass)System.Enum.Parse(typeof(AvatarClass), SplitConfig[11]);

            dropGold = int.Parse(SplitConfig[12]);
            dropCrystal = int.Parse(SplitConfig[13]);

            waitFrameMin = float.Parse(SplitConfig[14], CultureInfo.InvariantCulture);
            waitFrameMax = float.Parse(SplitConfig[15], CultureInfo.InvariantCulture);

            equivalentWeight = int.Parse(SplitConfig[16]);
            x1 = float.Parse(SplitConfig[17], CultureInfo.InvariantCulture);
            x2 = float.Parse(SplitConfig[18], CultureInfo.InvariantCulture);
            y1 = float.Parse(SplitConfig[19], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a new list copied from the array, so a caller can add or remove ids without
        /// changing this row.
        /// </summary>
        internal List<int> GetFirearmId()
        {
            return new List<int>(firearmId);
        }

        /// <summary>
        /// 名称字段
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// 内容行为模型获取方法
        /// </summary>
        public AMonoEntity Model
        {
            get
            {
                // Nothing is cached: each read calls Resources.Load with the column-1 path, and
                // Unity returns null when no AMonoEntity asset exists there.
                return Resources.Load<AMonoEntity>(path);
            }
        }

        public int FactionId
        {

            get
            {
                return factionId;
            }
        }




        /// <summary>
        /// 移动类型字段
        /// </summary>
        public MoveType MoveType
        {
            get
            {
                return moveType;
            }
        }
        /// <summary>
        /// 攻击力字段
        /// </summary>
        public int ATK
        {
            get
            {
                return aTK;
            }
        }
        /// <summary>
        /// 暴击字段
        /// </summary>
        public int Critical
        {
            get
            {
                return critical;
            }
        }
        /// <summary>
        /// 最大生命字段
        /// </summary>
        public int MaxHp
        {
            get
            {
                return maxHp;
            }
        }
        /// <summary>
        /// 回复生命字段
        /// </summary>
        public int RestoreHp
        {
            get
            {
                return restoreHp;
            }
        }
        /// <summary>
        /// 移动速度字段
        /// </summary>
        public float MoveSpeed
        {
            get
            {
                return moveSpeed;
            }
        }
        /// <summary>
        /// 死亡时掉落钻石数量
        /// </summary>
        public int DropCrystal
        {
            get
            {
                return dropCrystal;
            }
        }
        /// <summary>
        /// 死亡时掉落金币数量
        /// </summary>
        public int DropGold
        {
            get
            {
                return dropGold;
            }
        }

        internal AvatarClass AvatarClass
        {
            get
            {
                return avatarClass;
            }
        }

        public float WaitFrameMin
        {
            get
            {
                return waitFrameMin;
            }
        }

        public float WaitFrameMax
        {
            get
            {
                return waitFrameMax;
            }
        }

        public int EquivalentWeight
        {
            get
            {
                return equivalentWeight;
            }
        }

        public float X1
        {
            get
            {
                return x1;
            }
        }

        public float X2
        {
            get
            {
                return x2;
            }
        }

        public float Y1
        {
            get
            {
                return y1;
            }
        }
    }
}
