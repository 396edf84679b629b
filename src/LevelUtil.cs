using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Singleton that builds each wave's monster mix. A weight budget is spent on kinds whose counts
/// are capped by per-kind weight curves, and every 20th wave can include a boss.
/// </summary>
public class LevelUtil : MonoBehaviour
{

    /// <summary>
    /// 怪物的基本数值
    /// </summary>
    public struct Monster
    {

        /// <summary>
        /// 怪物Id
        /// </summary>
        public int monsterId;
        /// <summary>
        /// 怪物等级
        /// </summary>
        public int monsterLevel;
        /// <summary>
        /// 怪物基本权重
        /// </summary>
        public int monsterEquivalentWeight;
        /// <summary>
        /// Y = ay^2+by+c 
        /// </summary>
        public float x1;
        /// <summary>
        ///  Y = ay^2+by+c 
        /// </summary>
        public float x2;
        /// <summary>
        ///  Y = ay^2+by+c 
        /// </summary>
        public float y1;

        /// <summary>
        /// x1 and x2 are the waves where this kind's weight curve reaches zero, and y1 is its
        /// height halfway between them.
        /// </summary>
        public Monster(int monsterId, int monsterLevel, int monsterEquivalentWeight, float x1, float x2, float y1)
        {
            this.monsterId = monsterId;
            this.monsterLevel = monsterLevel;
            this.monsterEquivalentWeight = monsterEquivalentWeight;
            this.x1 = x1;
            this.x2 = x2;
            this.y1 = y1;
            
        }
    }
    /// <summary>
    /// boss的基本数值
    /// </summary>
    public struct Boss
    {
        /// <summary>
        /// boss id
        /// </summary>
        public int bossId;

        public int BossLevel;

        public int BossEquivalentWeight;

        /// <summary>
        /// A boss's weight is compared against the remaining wave budget in GetOneMonsterId.
        /// </summary>
        public Boss(int bossId, int bossLevel, int bossEquivalentWeight)
        {
            this.bossId = bossId;
            BossLevel = bossLevel;
            BossEquivalentWeight = bossEquivalentWeight;
        }
    }
    /// <summary>
    /// 操作二阶方程的数值
    /// </summary>
    struct OperationParabola
    {
        /// <summary>
        /// 波数 一次所用时间
        /// </summary>
        int wavePeriod;
        /// <summary>
        /// Y = ay^2+by+c 三个参数
        /// </summary>
        float a, b, c;

        /// <summary>
        /// 根据怪物的数值起一个值
        /// </summary>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        /// <param name="y1"></param>
        public OperationParabola(float x1, float x2, float y1, int wavePeriod)
        {
            this.wavePeriod = wavePeriod;
            // Builds y = a(x - x1)(x - x2) through the two roots and the height y1 at the
            // midpoint. Example: x1=0, x2=100, y1=50 gives a=-0.02, b=2, c=0, so y(50)=50. x1 must
            // differ from x2, or the first step divides by zero.
            float x = (x2 + x1) / 2;
            a = y1 / ((x - x1) * (x - x2));
            b = -a * (x1 + x2);
            c = a * x1 * x2;

        }
        /// <summary>
        /// 已知x 求y
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public float GetY(float x)
        {
            // x is wrapped into [0, wavePeriod), so the curve repeats each period. With period
            // 340, wave 345 is evaluated as 5.
            return a * Mathf.Pow(x - wavePeriod * Mathf.FloorToInt(x / wavePeriod), 2) + b * (x - wavePeriod * Mathf.FloorToInt(x / wavePeriod)) + c;
        }
        /// <summary>
        /// 已知y 求x 只取右侧的
        /// </summary>
        /// <param name="y1"></param>
        /// <returns></returns>
        public float[] GetX(float y1)
        {
            float[] x = null;
            float d = Mathf.Pow(b, 2) - 4 * a * (c - y1);
            if (d > 0)
            {
                float x2 = (-b + Mathf.Pow(d, 0.5f)) / (2 * a);
                float x1 = (-b - Mathf.Pow(d, 0.5f)) / (2 * a);
                x = new float[] { x2, x1 };
            }
            else
            {
                float x0 = -b / (2 * a);
                x = new float[] { x0 };
            }
            return x;
        }
    }


    private static LevelUtil instance;

    /// <summary>
    /// 所有怪物编号
    /// </summary>
    [SerializeField]
    private List<Monster> monsters = new List<Monster>();
    /// <summary>
    /// 所有boss编号
    /// </summary>
    [SerializeField]
    private List<Boss> bosses = new List<Boss>();

    /// <summary>
    /// 最大数量周期参数
    /// </summary>
    [SerializeField]
    private int PeriodicChangeParameter1 = 20;
    /// <summary>
    /// 意义不明的最大数量改变参数1
    /// </summary>
    [SerializeField]
    private int PeriodicChangeParameter2 = 5;
    /// <summary>
    /// 最大数量提升速率参数
    /// </summary>
    [SerializeField]
    private int PeriodicChangeParValue = 3;
    /// <summary>
    /// 最小数量
    /// </summary>
    [SerializeField]
    private int minCount = 1;
    /// <summary>
    /// 最大数量
    /// </summary>
    [SerializeField]
    private int maxCount = 156;
    /// <summary>
    /// 波数周期
    /// </summary>
    int wavePeriod = 340;
    /// <summary>
    /// 权重提升系数1
    /// </summary>
    [SerializeField]
    private float AllEquivalentWeightFactor = 0.5f;
    /// <summary>
    /// 一次函数系数
    /// </summary>
    [SerializeField]
    private float SawtoothParameter1 = 10f;
    /// <summary>
    /// 意义不明的阶跃点系数
    /// </summary>
    [SerializeField]
    private float SawtoothParameter2 = 0.8f;

    public static LevelUtil Instance()
    {
        return instance;
    }

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this);
            instance = this;
        }
    }
    /// <summary>
    /// 获取所有怪物的id
    /// </summary>
    /// <returns></returns>
    public int[] GetAllMonsterSigned()
    {
        int[] ids = new int[monsters.Count];
        for (int i = 0; i < monsters.Count; i++)
        {
            ids[i] = monsters[i].monsterId;
        }
        return ids;
    }
    public int[] GetAllBossSigned()
    {
        int[] ids = new int[bosses.Count];
        for (int i = 0; i < bosses.Count; i++)
        {
            ids[i] = bosses[i].bossId;
        }
        return ids;
    }

    /// <summary>
    /// 初始化加载怪物信息
    /// </summary>
    /// <param name="monsterId"></param>
    /// <param name="monsterLevel"></param>
    /// <param name="monsterEquivalentWeight"></param>
    /// <param name="x1"></param>
    /// <param name="x2"></param>
    /// <param name="y1"></param>
    internal void SignMonsterInfo(int monsterId, int monsterLevel, int monsterEquivalentWeight, float x1, float x2, float y1)
    {
        Monster monster = new Monster(monsterId, monsterLevel, monsterEquivalentWeight, x1, x2, y1);
        monsters.Add(monster);
    }

    /// <summary>
    /// 输入参数获取最大值及参数
    /// </summary>
    /// <param name="x1"></param>
    /// <param name="x2"></param>
    /// <param name="y1"></param>
    public void GivePraramGetValue(float x1, float x2, float y1)
    {
        float x = (x2 - x1) / 2;
        //a
        float a = y1 / (x - x1) * (x - x2);


    }

    internal void SignBossInfo(int bossId, int bossLevel, int bossEquivalentWeight)
    {
        Boss boss = new Boss(bossId, bossLevel, bossEquivalentWeight);
        bosses.Add(boss);
    }

    /// <summary>
    /// 获取此时怪物出现的最大总值
    /// </summary>
    /// <returns></returns>
    private int GetNowWaveAllKindOfMonsterMaxCount(int waveIndex)
    {
        int waveMaxCount = 0;
        // The divisor drops by 1 every PeriodicChangeParValue waves and never goes below 1.
        // PeriodicChangeParValue must be nonzero because this is integer division.
        int divisor = Mathf.Max(1, PeriodicChangeParameter1 - Mathf.CeilToInt(waveIndex / PeriodicChangeParValue));

        // With the defaults 20/5/3: wave 30 gives divisor 10 and a count of 1+15=16. Wave 60 gives
        // divisor 1 and 301, which is clamped to maxCount 156.
        waveMaxCount = 1 + Mathf.FloorToInt(PeriodicChangeParameter2 * waveIndex / divisor);
        waveMaxCount = Mathf.Max(minCount, waveMaxCount);
        waveMaxCount = Mathf.Min(maxCount, waveMaxCount);
        return waveMaxCount;
    }
    /// <summary>
    /// 获取此时某个种类怪物的权重数值
    /// </summary>
    /// <param name="monster"></param>
    /// <returns></returns>
    private float GetNowWaveOneKindOfMonsterWeightPoint(Monster monster, int waveIndex)
    {
        OperationParabola parabola = new OperationParabola(monster.x1, monster.x2, monster.y1, wavePeriod);
        // Values outside the curve's roots are negative and are clamped to 0, so that kind adds no
        // weight there.
        return Mathf.Max(0, parabola.GetY(waveIndex));

    }

    /// <summary>
    /// 获取此时所有种类怪物的权重数值
    /// </summary>
    /// <param name="waveIndex"></param>
    /// <returns></returns>
    private float GetAllKindOfMonsterWeight(int waveIndex)
    {
        float weightP = 0f;

        for (int i = 0; i < monsters.Count; i++)
        {
            weightP += GetNowWaveOneKindOfMonsterWeightPoint(monsters[i], waveIndex);
        }
        return weightP;
    }
    /// <summary>
    /// 获取此怪物最大召唤数
    /// </summary>
    /// <param name="monsterId"></param>
    /// <returns></returns>
    private int GetSomeKindOfMonsterMaxCount(int monsterId, Monster monster, int waveIndex)
    {
        int ma = GetNowWaveAllKindOfMonsterMaxCount(waveIndex);
        float wp = GetAllKindOfMonsterWeight(waveIndex);
        float mp = GetNowWaveOneKindOfMonsterWeightPoint(monster, waveIndex);

        // This kind's share of the wave cap. For example, cap 16, total weight 40 and kind weight
        // 10 give ceil(4)=4. Ceiling gives any kind with positive weight at least 1 while the
        // total is positive.
        return Mathf.CeilToInt((ma / wp) * mp);
    }

    /// <summary>
    /// AllEquivalentWeightFactor * x * x + x + 锯齿波动数字
    /// </summary>
    /// <param name="wavIndex"></param>
    /// <returns></returns>
    private float GetNowWaveEquivalentWeight(int wavIndex)
    {
        // This term is wavIndex mod SawtoothParameter2, scaled by wavIndex. At wave 5: 5 - 6*0.8
        // is about 0.2, so sawtooth is about 10, and the budget is ceil(12.5+5+10)=28. Wave 0 gives a
        // budget of 0.
        float sawtooth = SawtoothParameter1 * wavIndex * (wavIndex - Mathf.FloorToInt(wavIndex / SawtoothParameter2) * SawtoothParameter2);
        float weight = Mathf.CeilToInt((AllEquivalentWeightFactor * Mathf.Pow(wavIndex, 2) + wavIndex + sawtooth));
        Debug.Log(weight);
        return weight;
    }

    /// <summary>
    /// 获取怪物的基础权重值
    /// </summary>
    /// <param name="monsterId"></param>
    /// <returns></returns>
    private int GetMonsterEquivalentWeight(int monsterId)
    {
        // An id that is missing from monsters and bosses returns int.MaxValue, which drives the
        // budget far below zero and ends selection. A boss weighs its BossEquivalentWeight. With
        // duplicate ids, the last one wins.
        int mew = int.MaxValue;
        for (int i = 0; i < monsters.Count; i++)
        {
            if (monsters[i].monsterId == monsterId)
            {
                mew = monsters[i].monsterEquivalentWeight;
            }
        }
        for (int i = 0; i < bosses.Count; i++)
        {
            if (bosses[i].bossId == monsterId)
            {
                mew = bosses[i].BossEquivalentWeight;
            }
        }
        return mew;
    }
    /// <summary>
    /// 获取此时的怪物构成
    /// </summary>
    /// <param name="monsterIds"></param>
    /// <param name="waveIndex"></param>
    /// <returns></returns>
    internal Dictionary<int, int> GetNowWaveMonsteCount(int[] monsterIds, int waveIndex)
    {

        Dictionary<int, int> result = new Dictionary<int, int>();
        // Greedy loop. Each pick subtracts its base weight from the budget until GetOneMonsterId
        // returns -1. A budget of 0 or less from the start gives an empty result.
        float equivalent = GetNowWaveEquivalentWeight(waveIndex);
        int monsterId = GetOneMonsterId(equivalent, monsterIds, waveIndex, result);
        while (monsterId >= 0)
        {

            if (!result.ContainsKey(monsterId))
            {
                result.Add(monsterId, 1);
            }
            else
            {
                result[monsterId]++;
            }
            int weight = GetMonsterEquivalentWeight(monsterId);
            equivalent -= weight;
            monsterId = GetOneMonsterId(equivalent, monsterIds, waveIndex, result);
        }
        return result;
    }
    /// <summary>
    /// 获取boss
    /// </summary>
    /// <returns></returns>
    internal int GetOneBossId(int waveIndex)
    {
        return 0;
    }
    /// <summary>
    /// 获取一个种类的怪物
    /// </summary>
    /// <param name="equivalent"></param>
    /// <returns></returns>
    internal int GetOneMonsterId(float equivalent, int[] monsterIds, int waveIndex, Dictionary<int, int> result)
    {

        //是否为boss 每20波固定给一个
        if (equivalent > 0)
        {
            // Bosses are only considered when waveIndex is a multiple of 20. A boss qualifies if
            // its weight is more than 0.5 and less than 1.6 times the remaining budget, so a
            // budget of 100 accepts weights 51 to 159. The scan stops at the first listed boss
            // already in the result.
            if (waveIndex % 20 == 0)
            {
                for (int i = 0; i < bosses.Count; i++)
                {
                    if (result.ContainsKey(bosses[i].bossId))
                    {
                        break;
                    }
                    else if ((bosses[i].BossEquivalentWeight / equivalent) > 0.5)
                    {
                        if ((bosses[i].BossEquivalentWeight / equivalent) < 1.6)
                        {
                            return bosses[i].bossId;
                        }
                    }
                }
            }
            // Kinds are tried in monsterIds order, so earlier ids fill to their cap before later
            // ones get picked. Only a positive budget is required, not that the monster's weight
            // fits, so the last pick can overshoot.
            for (int i = 0; i < monsterIds.Length; i++)
            {
                if (result.ContainsKey(monsterIds[i]))
                {
                    int MCount = result[monsterIds[i]];
                    // An id not found in monsters leaves a default Monster with every field zero.
                    Monster monster = new Monster();
                    for (int j = 0; j < monsters.Count; j++)
                    {
                        if (monsters[j].monsterId == monsterIds[i])
                        {
                            monster = monsters[j];
                        }
                    }

                    int MaxCount = GetSomeKindOfMonsterMaxCount(monsterIds[i], monster, waveIndex);

                    if (MCount + 1 <= MaxCount)
                    {
                        return monsterIds[i];
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    Monster monster = new Monster();

                    for (int j = 0; j < monsters.Count; j++)
                    {
                        if (monsters[j].monsterId == monsterIds[i])
                        {
                            monster = monsters[j];
                        }
                    }
                    int MaxCount = GetSomeKindOfMonsterMaxCount(monsterIds[i], monster, waveIndex);
                    if (0 + 1 <= MaxCount)
                    {
                        return monsterIds[i];
                    }
                    else
                    {
                        continue;
                    }
                }

            }

        }


        // -1 means the budget is used up or every kind has reached its cap. The caller stops on
        // any negative value.
        return -1;
    }
}
