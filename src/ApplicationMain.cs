/*
 * Boots the game once and ticks it every frame. Awake first calls SaveConfig on the skill and
 * player singletons. Start then counts the login, starts a state machine in State_Load, keeps the
 * screen awake and sets an AD_Logic UI action. Update advances the state machine, firearms and
 * actors, then polls debug keys. The object is kept across scene loads, so this runs for the whole
 * session.
 */
using UnityEngine;

/// <summary>
/// 程序主入口
/// </summary>
public class ApplicationMain : MonoBehaviour
{
    private StateMachines.StateMachine stateMachine;

    void Start()
    {
        Debug.Log(PublicTools.TransNumPointIntToString(50 + 8));

        // Keeps this object, and with it the state machine, alive across scene changes.
        DontDestroyOnLoad(this);

        PlayerInfo.Instance().LoginTimes++;

        stateMachine = new StateMachines.StateMachine();
        stateMachine.StartStateMachine(new State_Load());

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        UIManager.Instance.SetUIAction(new AD_Logic());
    }

    //读取保存的数据
    private void Awake()
    {
        LoadSave();
    }

    /// <summary>
    /// 读取其他游戏数据的类，在这里load
    /// </summary>
    private void LoadSave()
    {
        SkillManager.Instance().SaveConfig();

        PlayerInfo.Instance().SaveConfig();
    }

    /// <summary>
    /// 程序更新事件
    /// </summary>
    private void Update()
    {
        if (stateMachine != null)
        {
            // The state machine runs on Unity's frame delta, while firearms and actors below use
            // GameData's DeltaTime.
            stateMachine.Update(Time.deltaTime);
        }

        FirearmManager.Instance().Update(GameData.Instance().DeltaTime);

        ActorObjManager.Instance().Update(GameData.Instance().DeltaTime);

        //用来修改的
        //增加属性；增加货币；全部技能升级-设定等级
        if (Input.GetKeyDown(KeyCode.P))
        {
            PlayerInfo.Instance().Crystals += 9000000;
            PlayerInfo.Instance().Golds += 9000000;
        }
        // 全部技能满级
        if (Input.GetKeyDown(KeyCode.T))
        {
            SkillManager.Instance().MaxAllSkill();
        }

        // 删除存档
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
        }

        // Keys 1 to 4 set the default speed multiple to 1, 2, 3 or 8.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            GameDefine.GameDefaultAddSpeedMultiple = 1;
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            GameDefine.GameDefaultAddSpeedMultiple = 2f;
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            GameDefine.GameDefaultAddSpeedMultiple = 3f;
        }

        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            GameDefine.GameDefaultAddSpeedMultiple = 8f;
        }
    }
}
