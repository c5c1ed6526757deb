/*
 * Holds the PK run state that other scripts read through m_pIns. Awake publishes the instance
 * before Start asks PKLogic to load the save, which then feeds Init. The ids stay at -1 until Init
 * runs.
 */
using UnityEngine;

/// <summary>
/// PK模式的运行信息：是否处于PK模式、当前模式/主题/轮次、终点距离。
/// 轮次从 GetTurnCount 倒数到 1，TurnID 是最近开始（或刚赢下后下一场）的轮次，由 PKLogic.PKGameSet 按引用改写。
/// </summary>
public class PKRunningLogic : MonoBehaviour
{
    public static PKRunningLogic m_pIns = null;

    public bool BeInPKModel = false;

    public int CurModelID = -1;

    public int ThemeID = -1;

    public int TurnID = -1;

    // 终点的z坐标：玩家或对手跑到这里比赛结束（见PKProgressbar）
    public float EndPointDis = 3000f;

    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
        // 读存档，并回调Init
        PKLogic.m_pIns.Init();
    }

    /// <summary>
    /// 从存档（或新开的比赛）取当前模式、主题与轮次
    /// </summary>
    public void Init(PKProgressInfo _progressInfo)
    {
        CurModelID = _progressInfo.CurModelID;
        ThemeID = _progressInfo.CurThemeID;
        TurnID = _progressInfo.CurTurnID;
    }
}
