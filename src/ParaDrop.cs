/*
 * Runs the air-drop loop. A Timer of random length flies the plane and starts the next Timer. When
 * the box lands, the Timer pauses and the phone appears; if the phone calls the helicopter,
 * ClearUp, handed to it, resumes the Timer. The Timer advances with GameData's DeltaTime in
 * Update, and the first instance becomes the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParaDrop : MonoBehaviour
{
    private static ParaDrop instance;

    [SerializeField]
    private BoxPlane Plane; // 飞机

    [SerializeField]
    private BoxPhone Phone;

    private Timer Timer;

    public static ParaDrop Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        Plane.SetFallGroundCallBack(OnFallGoundBox);

        Phone.SetClickCallBack(OnRequestHelicopter);
    }

    private void OnRequestHelicopter()
    {
        Helicopter.Instance.StartClear(ClearUp);
    }

    private void ClearUp()
    {
        if (Timer != null)
        {
            Timer.Continue();
        }
    }

    private void TimeCount()
    {
        // Random.Range on floats includes both ends, so min 30 and max 60 give a wait from 30 to
        // 61 seconds; each call replaces the previous Timer.
        Timer = new Timer
        {
            ActionSpeedOver = PlaneFly,
            During = Random.Range(GameDefine.ParaDropTimeMin, GameDefine.ParaDropTimeMax + 1f)
        };

        Timer.PlayForward();
    }

    private void PlaneFly()
    {
        Debug.LogError("飞了");
        Plane.Show();

        TimeCount();
    }

    private void OnFallGoundBox()
    {
        if (Timer != null)
        {
            Timer.Pause();
        }

        Debug.LogError("落地了");
        Phone.Show();
    }

    internal void Play(bool play)
    {
        if (play)
        {
            TimeCount();
        }
        else
        {
            if (Timer != null)
            {
                Timer.Pause();
            }
        }
    }

    void Update()
    {
        if (Timer != null)
        {
            Timer.Update(GameData.Instance().DeltaTime);
        }
    }

    internal void UnLock()
    {
        // Only the first unlock flies a plane at once; the saved flag stops repeats.
        if (!PlayerInfo.Instance().IsUnLockParaDrop)
        {
            PlaneFly();

            PlayerInfo.Instance().IsUnLockParaDrop = true;
        }
    }

    internal void Reset()
    {
        Plane.Reset();

        Phone.Reset();
    }
}
