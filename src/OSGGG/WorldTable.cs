/*
 * Parses one world row into a scene path and a bar-separated list of area ids.
 */
using UnityEngine;
namespace OSGGG
{
    /// <summary>
    /// 场景类表格
    /// </summary>
    public class WorldTable : ATableBase
    { 

        private string scenePath;
        private int[] sceneIDs;

        public WorldTable(string config) : base()
        {

            string[] SplitConfig = config.Split(new char[]{',' });
            _ID = int.Parse(SplitConfig[0]);

            scenePath = SplitConfig[1];

            // Empty pieces are kept, so "4|7" gives [4, 7], while a blank cell or trailing bar
            // makes int.Parse throw FormatException.
            string[] temp = SplitConfig[2].Split(new char[] { '|' });
            sceneIDs = new int[temp.Length];
            for (int i=0;i< temp.Length; i++)
                    {
                sceneIDs[i] = int.Parse(temp[i]);
            }
        }

        /// <summary>
        /// 预设件在Resource文件夹下路径的字段
        /// </summary>
        public string ScenePath
        {
            get
            {
                return scenePath;
            }
        }
        /// <summary>
        /// 地图预设件的id
        /// </summary>
        public int[] AreaIds
        {
            get
            {
                // Returns the stored array itself, not a copy.
                return sceneIDs;
            }
        }
    }
}
