/*
 * Daily crystal gift panel. PlayerInfo holds how many gifts were taken today and when the last was
 * taken, and GameDefine.EveryDayGift gives each gift's crystal amount and wait time, indexed by
 * that count. Every frame Update resets the count on a new day and switches between a countdown to
 * the next gift, a claimable state with a looping animation, and a countdown to midnight once all
 * gifts are taken. Claiming sends crystals from the button toward target through BoomScript.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
internal class UI_DailyReward : MonoBehaviour
{
    [SerializeField]
    Button btn_DailyCrystal;

    [SerializeField]
    TextShadow tex_CrystalCount;

    [SerializeField]
    Transform TomorrowTip;

    [SerializeField]
    TextShadow tex_RemainTime;

    [SerializeField]
    Transform GetTip;

    [SerializeField]
    BoomScript boomScript;

    [SerializeField]
    Transform target;

    [SerializeField]
    Image ClickJump;

    [SerializeField]
    Image VideoImage;

    void Start()
    {
        btn_DailyCrystal.onClick.AddListener(GetDailyCrystal);
    }

    private void OnEnable()
    {
  ChangeDay();
        UpdateGetCount();
    }

    void OnDisable()
    {
        boomScript.RecoverAll();
    }

    /// <summary>
    /// isHas is true while gifts remain; e.g. with three gifts and a count of 2 the button shows
    /// the amount of gift index 2, and at a count of 3 the tomorrow tip shows instead.
    /// </summary>
    void UpdateGetCount()
    {
        var isHas = PlayerInfo.Instance().DailyCrystalGetCount < GameDefine.EveryDayGift.Length;
        btn_DailyCrystal.gameObject.SetActive(isHas);
        tex_CrystalCount.gameObject.SetActive(isHas);

        TomorrowTip.gameObject.SetActive(!isHas);
        if (isHas)
        {
            tex_CrystalCount.Text = "x" + GameDefine.EveryDayGift[PlayerInfo.Instance().DailyCrystalGetCount].EveryDayCrystalCount;
        }
    }

    private void GetDailyCrystal()
    {
        Debug.Log(PlayerInfo.Instance().DailyCrystalGetCount + "---" + GameDefine.EveryDayGift.Length);
        if (PlayerInfo.Instance().DailyCrystalGetCount < GameDefine.EveryDayGift.Length)
        {
            // The wait is counted from DailyCrystalGetTime, which ChangeDay does not reset, so a
            // new day's first gift is measured from the last claim.
            TimeSpan passedTime = DateTime.Now.Subtract(PlayerInfo.Instance().DailyCrystalGetTime);
            float passedSeconds = (float)passedTime.TotalSeconds;
            Debug.Log(passedSeconds);
            if (passedSeconds < GameDefine.EveryDayGift[PlayerInfo.Instance().DailyCrystalGetCount].EveryDayCrystalWaitTime)
            {
                // Clicking before the wait ends offers a video ad only when AndroidSDK.VIDEO is
                // "1"; otherwise the click does nothing.
                if (AndroidSDK.VIDEO.Equals("1"))
                {
                    AndroidSDK.Instance.CAll_ShowVideoAd(CoolDownGame);
                }
                else
                {
                }
            }
            else
            {
                DailyCrystalCallBack();
            }
        }
        else
        {
            Debug.LogError("没次数");
        }
    }

    void CoolDownGame(bool success)
    {
        if (success)
        {
            // Moving the last-claim time back by the whole wait makes the next check see at least
            // that many seconds passed; e.g. a 600-second wait claimed 100 seconds ago now reads
            // 700 seconds, so the gift becomes claimable without being claimed.
            float needTime = GameDefine.EveryDayGift[PlayerInfo.Instance().DailyCrystalGetCount].EveryDayCrystalWaitTime;
            needTime *= 1f;
            Debug.Log(needTime);
            PlayerInfo.Instance().DailyCrystalGetTime -= new System.TimeSpan(0, 0, (int)needTime);
            Debug.Log(PlayerInfo.Instance().DailyCrystalGetTime.ToString());
        }
    }

    private void DailyCrystalCallBack()
    {
        Debug.Log(PlayerInfo.Instance().DailyCrystalGetCount);
        // The amount is read before the count is incremented, so it belongs to the gift being
        // claimed; crystals reach PlayerInfo through AddCrystalData as BoomScript invokes the
        // callback.
        int getCount = Mathf.RoundToInt(GameDefine.EveryDayGift[PlayerInfo.Instance().DailyCrystalGetCount].EveryDayCrystalCount);
        Debug.Log(getCount);
        boomScript.OnBoom(btn_DailyCrystal.transform.position, getCount, CurrencyType.Crystal, (current) => AddCrystalData(current), target);
        PlayerInfo.Instance().DailyCrystalGetTime = DateTime.Now;
        PlayerInfo.Instance().DailyCrystalGetCount++;
        UpdateGetCount();
    }
    void ChangeDay()
    {
        // When PlayerInfo reports it is not today, the login time is refreshed and the claim count
        // returns to zero, which makes all gifts available again.
        if (!PlayerInfo.Instance().IsToday)
        {
            PlayerInfo.Instance().LastLoginTime = System.DateTime.Now;
            PlayerInfo.Instance().DailyCrystalGetCount = 0;
            if (PlayerInfo.Instance().HasGetCrystal)
            {
            }
        }
    }

    void Update()
    {
        ChangeDay();
        if (PlayerInfo.Instance().DailyCrystalGetCount < GameDefine.EveryDayGift.Length)
        {
            TimeSpan passedTime = DateTime.Now.Subtract(PlayerInfo.Instance().DailyCrystalGetTime);
            float passedSeconds = (float)passedTime.TotalSeconds;
            float needTime = GameDefine.EveryDayGift[PlayerInfo.Instance().DailyCrystalGetCount].EveryDayCrystalWaitTime;
            ClickJump.gameObject.SetActive(passedSeconds < needTime);
            VideoImage.gameObject.SetActive(passedSeconds < needTime);
            if (passedSeconds < needTime)
            {
                UpdateGetCount();
                tex_RemainTime.gameObject.SetActive(true);
                GetTip.gameObject.SetActive(false);
                if (GetComponent<Animation>().isPlaying)
                {
                    GetComponent<Animation>().Stop();
                }
                // Stopping the claim animation leaves the panel at its last pose, so the rotation
                // is zeroed.
                transform.localRotation = Quaternion.Euler(0, 0, 0);
                tex_RemainTime.Text = PublicTools.TransTimeSecondIntToString(Mathf.RoundToInt(needTime - passedSeconds));
            }
            else
            {
                UpdateGetCount();
                tex_RemainTime.gameObject.SetActive(false);
                GetTip.gameObject.SetActive(true);
                if (!GetComponent<Animation>().isPlaying)
                {
                    GetComponent<Animation>().Play();
                }
            }
        }
        else
        {
            ClickJump.gameObject.SetActive(false);
            VideoImage.gameObject.SetActive(false);
            // Midnight of the next day, built from the date parts of now plus one day, so the
            // countdown shows the seconds left until the count can reset.
            var lastDate = new DateTime(DateTime.Now.Add(new TimeSpan(1, 0, 0, 0)).Year, DateTime.Now.Add(new TimeSpan(1, 0, 0, 0)).Month, DateTime.Now.Add(new TimeSpan(1, 0, 0, 0)).Day);
            var untilTomorrow = lastDate.Subtract(DateTime.Now);
            var remainTime = (float)untilTomorrow.TotalSeconds;
            tex_RemainTime.Text = PublicTools.TransTimeSecondIntToString(Mathf.RoundToInt(remainTime));
            UpdateGetCount();
            tex_RemainTime.gameObject.SetActive(true);
            GetTip.gameObject.SetActive(false);
            if (GetComponent<Animation>().isPlaying)
            {
                GetComponent<Animation>().Stop();
            }
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }

    public void TweenScaleATrs(Transform trs)
    {
        TweenScale TweenScale = trs.GetComponent<TweenScale>();
        TweenScale.ResetToBeginning();
        TweenScale.PlayForward();
    }

    public void AddCrystalData(int value)
    {
        PlayerInfo.Instance().Crystals += value;
        TweenScaleATrs(target);
    }
}
