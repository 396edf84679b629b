/*
 * Builds a level from a config row that names a JSON text asset and a scene id. The constructor
 * loads that asset from Resources immediately and parses it into a Level. A Level is a list of
 * Wave objects, each holding day and wave indices, a duration, and a map from progress value to
 * enemy ids. Callers read the parsed level and the scene id through the two getters.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace OSGGG
{
    /// <summary>
    /// 关卡表
    /// </summary>
    public class LevelTable : ATableBase
    {
        /// <summary>
        /// 
        /// 字段
        /// </summary>
        private Level level;
        /// <summary>
        /// 对应场景ID
        /// </summary>
        private int SceneId;
        /// <summary>
        /// 
        /// 构造函数重写方法
        /// </summary>
        /// <param name="config"></param>
        public LevelTable(string config) : base()
        {
            // Three cells are used: id, JSON asset path and scene id.
            string[] SplitConfig = config.Split(',');

            _ID = int.Parse(SplitConfig[0]);
            var jsonPath = SplitConfig[1];
            //场景ID
            SceneId = int.Parse(SplitConfig[2]);

            // The asset is loaded synchronously for every level row as the table is built. If it
            // is missing, Resources.Load returns null and reading .text throws
            // NullReferenceException.
            string jsonStr = Resources.Load<TextAsset>(jsonPath).text;
            level = Level.Parse(jsonStr);
        }

        /// <summary>
        /// Returns the same Level object on each call, so any change a caller makes to its waves is
        /// seen by every later caller.
        /// </summary>
        internal Level GetLevel()
        {
            return level;
        }



        /// <summary>
        /// 获取本关卡的场景id
        /// </summary>
        /// <returns></returns>
        internal int GetNowScene() {
            return SceneId;
        }




        /// <summary>
        /// 关卡内部类，让生成器实现循环生成
        /// </summary>
        internal class Level
        {
            /// <summary>
            /// 波次集合
            /// </summary>
            public List<Wave> waves;

            /// <summary>
            /// Level构造函数
            /// </summary>
            /// <param name="waves"></param>
            public Level(List<Wave> waves)
            {
                // Keeps the list passed in rather than a copy, so the list built in Parse becomes
                // the level's wave list.
                this.waves = waves;
            }

            /// <summary>
            /// 
            /// 关卡内部类解析方法
            /// 
            /// </summary>
            /// <param name="json"></param>
            /// <returns></returns>
            public static Level Parse(string json)
            {
                List<Wave> waves = new List<Wave>();
                // The JSON root is read as an array. Each element becomes one Wave in file order,
                // and an empty array gives a level with no waves.
                var rootdata = JsonMapper.ToObject(json);
                for (int i = 0; i < rootdata.Count; i++)
                {
                    var waveData = rootdata[i];
                    Wave wave = Wave.Parse(waveData);
                    waves.Add(wave);
                }

                return new Level(waves);
            }


        }


        /// <summary>
        /// 波次
        /// </summary>
        internal class Wave
        {
            /// <summary>
            /// 最大时间字段
            /// </summary>
            public float WaveTime;
            /// <summary>
            /// 天数标签
            /// </summary>
            internal DayType DayType;
            /// <summary>
            /// 第几天
            /// </summary>
            internal int DayIndex;
            /// <summary>
            /// 第几波
            /// </summary>
            internal int WaveIndex;
            /// <summary>
            /// 进度对应的怪物id集合
            /// </summary>
            public Dictionary<float, List<int>> Slots;

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="dayIndex"></param>
            /// <param name="dayType"></param>
            /// <param name="waveInde"></param>
            /// <param name="waveTime"></param>
            /// <param name="slots"></param>
            public Wave(int dayIndex, DayType dayType, int waveInde, float waveTime, Dictionary<float, List<int>> slots)
            {
                // Slots is stored as given, not copied.
                DayIndex = dayIndex;
                DayType = dayType;
                WaveIndex = waveInde;
                WaveTime = waveTime;
                Slots = slots;
            }
            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="wave"></param>
            public Wave(Wave wave)
            {
                // Copies the scalar fields but shares the Slots dictionary, so editing a slot's
                // enemy list through either wave affects both.
                DayIndex = wave.DayIndex;
                DayType = wave.DayType;
                WaveIndex = wave.WaveIndex;
                WaveTime = wave.WaveTime;
                Slots = wave.Slots;
            }



            /// <summary>
            /// 波次内类解析方法
            /// </summary>
            /// <param name="jsonData"></param>
            /// <returns></returns>
            public static Wave Parse(JsonData jsonData)
            {
                //第几天
                var dayIndex = int.Parse(jsonData["DayIndex"].ToString());
                //第几波
                var waveIndex = int.Parse(jsonData["WaveIndex"].ToString());
                //生成时间
                var waveTime = float.Parse(jsonData["WaveTime"].ToString());
                //天数标签
                var day = (DayType)System.Enum.Parse(typeof(DayType), jsonData["Day"].ToString());
                //怪物id集合
                Dictionary<float, List<int>> slots = new Dictionary<float, List<int>>();
                // Each element of Slots wraps its data in a "Slot" object with a Process number
                // and an EnemyIds array. For example,
                // {"Slot":{"Process":0.5,"EnemyIds":[101,102]}} adds the entry 0.5 -> [101, 102].
                var slotsData = jsonData["Slots"];
                for (int i = 0; i < slotsData.Count; i++)
                {
                    var enemyIds = new List<int>();
                    var slot = slotsData[i]["Slot"];
                    var process = float.Parse(slot["Process"].ToString());
                    var enemyIdData = slot["EnemyIds"];
                    for (int j = 0; j < enemyIdData.Count; j++)
                    {
                        enemyIds.Add(int.Parse(enemyIdData[j].ToString()));
                    }
                    // Dictionary.Add throws ArgumentException when two slots in the same wave
                    // share a Process value.
                    slots.Add(process, enemyIds);
                }

                return new Wave(dayIndex, day, waveIndex, waveTime, slots);
            }
        }
    }

}
