/*
 * Maps each Tables value to a resource path and to the row class that parses it. GetAllTable lists
 * the nine tables, GetPath gives the file each one is read from, and LoadConfig turns one row
 * string into the matching ATableBase subclass.
 */
namespace OSGGG
{
    /// <summary>
    /// 关于表格类型、路径、表格构造查询说明
    /// </summary>
    public class TableManagerConfig : ITableManagerConfig<Tables>
    {
        /// <summary>
        /// 表格管理器配置构造函数
        /// </summary>
        public TableManagerConfig() { }

        /// <summary>
        /// 获取表格对应的资源路径
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public string GetPath(Tables table)
        {
            // Each case returns a fixed path, and the Firearm table is read from the file named
            // EmitterFile. Any value without a case gives an empty string.
            switch (table)
            {
                case Tables.Avatar:
                    return "TableFile/AvatarFile";
                case Tables.Faction:
                    return "TableFile/FactionFile";
                case Tables.Firearm:
                    return "TableFile/EmitterFile";
                case Tables.Bullet:
                    return "TableFile/BulletFile";
                case Tables.Level:
                    return "TableFile/LevelFile";
                case Tables.World:
                    return "TableFile/WorldFile";
                case Tables.Scene:
                    return "TableFile/SceneFile";
                case Tables.Skill:
                    return "TableFile/SkillFile";

                case Tables.Unlock:
                    return "TableFile/UnlockFile";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 所有表的全部集合
        /// </summary>
        /// <returns></returns>
        public Tables[] GetAllTable()
        {
            // Builds a new array on each call, and every table listed here has a case in both
            // GetPath and LoadConfig.
            return new Tables[] { Tables.Avatar, Tables.Faction, Tables.Firearm, Tables.Bullet, Tables.Level, Tables.World, Tables.Scene, Tables.Skill,Tables.Unlock };
        }


        /// <summary>
        /// 加载内容行为内容行为配置内容
        /// </summary>
        /// <param name="table"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public ATableBase LoadConfig(Tables table, string config)
        {
            // The row string goes unchanged to the matching constructor, so a malformed row
            // surfaces as that constructor's parse exception. A Level row also loads its JSON
            // asset at this point.
            switch (table)
            {
                case Tables.Avatar:
                    return new AvatarTable(config);
                case Tables.Faction:
                    return new FactionTable(config);
                case Tables.Firearm:
                    return new FirearmTable(config);
                case Tables.Bullet:
                    return new BulletTable(config);
                case Tables.Level:
                    return new LevelTable(config);
                case Tables.World:
                    return new WorldTable(config);
                case Tables.Scene:
                    return new SceneTable(config);
                case Tables.Skill:
                    return new SkillTable(config);
                case Tables.Unlock:
                    return new UnlockTable(config);
                // A value outside the nine listed tables returns null instead of throwing.
                default:
                    return null;
            }
        }
    }
}
