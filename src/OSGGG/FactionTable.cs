/*
 * Parses one faction row into a name and two id lists, one for friendly and one for opposing
 * factions, and hands the stored arrays back through getters.
 */
namespace OSGGG
{
    /// <summary>
    /// 派别配置表类
    /// </summary>
    internal class FactionTable : ATableBase
    {
        /// <summary>
        /// 派别名称表字段
        /// </summary>
        private string factionName;
        /// <summary>
        /// 友好派别字段
        /// </summary>
        private int[] firendlyFactionIds;
        /// <summary>
        /// 对立派别字段
        /// </summary>
        private int[] opposingFactionIds;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="config"></param>
        public FactionTable(string config) : base()

        {
            // Needs four cells: id, name, friendly ids and opposing ids. Fewer cells throw
            // IndexOutOfRangeException.
            string[] SplitConfig = config.Split(',');
            
            _ID = int.Parse(SplitConfig[0]);

            factionName = SplitConfig[1];
            // 分割出来的两个派别通过|分开
            string[] temp = SplitConfig[2].Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            // RemoveEmptyEntries has dropped blank pieces, so "2|3" gives [2, 3] and a blank cell
            // gives an empty array. A non-numeric piece throws.
            firendlyFactionIds = new int[temp.Length];
            for (int i = 0; i < temp.Length; i++)
            {
                firendlyFactionIds[i] = int.Parse(temp[i]);
            }

            string[] temp1 = SplitConfig[3].Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            opposingFactionIds = new int[temp1.Length];
            for (int i = 0; i < temp1.Length; i++)
            {
                opposingFactionIds[i] = int.Parse(temp1[i]);
            }
        }

        internal string GetName()
        {
            return factionName;
        }

        /// <summary>
        /// Returns the stored array itself, so writing to its elements changes this faction, and
        /// the same holds for the opposing list.
        /// </summary>
        internal int[] GetFirendlyFactionIds()
        {
            return firendlyFactionIds;
        }

        internal int[] GetOpposingFactionIds()
        {
            return opposingFactionIds;
        }
    }
}
