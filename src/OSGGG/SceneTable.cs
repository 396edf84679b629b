using UnityEngine;
namespace OSGGG
{
    /// <summary>
    /// 场景配置表
    /// </summary>
    public class SceneTable : ATableBase
    {
        //场景的名字
        private string name;
        //场景的路径
        private string scenePath;

        //构造函数
        public SceneTable(string config) : base()
        {

            // Columns are id, scene path and display name. Empty cells are kept so positions stay
            // fixed, and any extra columns are ignored.
            string[] SplitConfig = config.Split(new char[]{','});

            //第一个元素ID表示id
            _ID = int.Parse(SplitConfig[0]);
            //第二个元素scenPath表示场景的路径
            scenePath = SplitConfig[1];
            //第三个元素 name表示场景的名称
            name = SplitConfig[2];
        }
        /// <summary>
        /// 获取场景路径的字段
        /// </summary>
        public string GetScenePath()
        {

            return scenePath;
        }
        /// <summary>
        /// 获取场景名称的字段
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            return name;
        }
    }
}
