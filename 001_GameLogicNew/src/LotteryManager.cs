using UnityEngine;

/// <summary>
/// 抽奖币: the lottery coins kept by LotteryInfo (each one is a spin of the lottery wheel) and the
/// lottery level, raised with the ICPLottery item and saved under "LotteryLevel".
/// </summary>
public class LotteryRunningData : LotteryInfo
{
    public LotteryRunningData()
    {
        CurLevel = LocalInfoLogic.m_pIns.GetInt("LotteryLevel", 1);
    }

    public int LotteryCount
    {
        get { return LotteryCoinCount; }
    }

    public int CurLevel { get; private set; }

    public void Upgrade()
    {
        CurLevel++;
        LocalInfoLogic.m_pIns.SetInt("LotteryLevel", CurLevel);
    }
}

/// <summary>
/// 抽奖加成: the coin and score bonus won on the wheel for the current run (0.1 for 10%),
/// cleared when a run starts.
/// </summary>
public class LotteryBuff
{
    public float RunningCoinBuff { get; set; }

    public float RunningScoreBuff { get; set; }

    public void ResetBuffFlag()
    {
        RunningCoinBuff = 0f;
        RunningScoreBuff = 0f;
    }
}

/// <summary>
/// 抽奖管理: lottery coins, the bonus won on the wheel and the wheel's reward list.
/// </summary>
public class LotteryManager : MonoBehaviour
{
    public static LotteryManager m_pIns = null;

    public TweenPosition RewardListTween;
    public GameObject ArrowUp;
    public GameObject ArrowDown;
    private bool isShow;

    private LotteryRunningData lRunningData;

    void Awake()
    {
        m_pIns = this;
        LBuff = new LotteryBuff();
    }

    /// <summary>
    /// Read from storage on first use.
    /// </summary>
    public LotteryRunningData LRunningData
    {
        get
        {
            if (lRunningData == null)
            {
                lRunningData = new LotteryRunningData();
            }
            return lRunningData;
        }
    }

    public LotteryBuff LBuff { get; private set; }

    /// <summary>
    /// Adds lottery coins; see LotteryInfo.AddLC for the limit and _forceGet.
    /// </summary>
    public bool Get(int _count, bool _forceGet)
    {
        return LRunningData.AddLC(_count, _forceGet);
    }

    public int GetCoinAddValue(int _coin)
    {
        return (int)(_coin * LBuff.RunningCoinBuff);
    }

    public int GetScoreAddValue(int _score)
    {
        return (int)(_score * LBuff.RunningScoreBuff);
    }

    /// <summary>
    /// 奖励列表（点击切换）; with _reset the list is only closed, and nothing happens when it is
    /// already hidden.
    /// </summary>
    public void ShowOrHideRewardList(bool _reset = false)
    {
        if (_reset && !isShow)
        {
            return;
        }
        if (isShow)
        {
            RewardListTween.PlayReverse();
            ArrowUp.SetActive(true);
            ArrowDown.SetActive(false);
            isShow = false;
        }
        else
        {
            RewardListTween.PlayForward();
            ArrowUp.SetActive(false);
            ArrowDown.SetActive(true);
            isShow = true;
        }
    }
}
