/*
 * Tracks one parent-child session of two races. StartQinZiGame resets counters, draws one shared
 * goal and who races first, and has the panel show the first race. QinZiGameStart counts each race
 * and records its hero, RecordGrades files the finished race's score under whoever ran it, and
 * GetFinallyResult decides the winner after both races. While enabled, it also counts fruit and
 * number pickups for those goals.
 */
using UnityEngine;
using System;

public class QinZiLogic : MonoBehaviour
{
    public static QinZiLogic m_pIns = null;

    public bool IsInQinZiMode;

    //全局信息
    public Int CurrentGameResult;
    /// <summary>
    /// Races started this session: 0 before the first, 1 during the first and 2 during the second;
    /// IsChild reads it to tell who is racing.
    /// </summary>
    public int CurrentGameNum;
    public bool ChildWin;
    /// <summary>
    /// QinZiInfo is a struct, so the panel receives copies; changes must be written through these
    /// fields.
    /// </summary>
    public QinZiInfo ParentInfo = new QinZiInfo();
    public QinZiInfo ChildInfo = new QinZiInfo();

    void Awake()
    {
        m_pIns = this;
    }

    // Use this for initialization
    void Start()
    {
        CurrentGameResult = 0;
    }

    public void StartQinZiGame()
    {
        QinZiPanelLogic.m_pIns.hide = false;
        CurrentGameNum = 0;
        FinishPanelLogic.m_pIns.totalFruit = 0;
        FinishPanelLogic.m_pIns.totalNumber = 0;
        QinZiPanelLogic.m_pIns.ResetMainPanelShow();

        //随机一次目标
        randomGameTarget();
        //随机一次先后手
        randomFormer();
        //逻辑层初始化
        QinZiPanelLogic.m_pIns.ShowFirstGame(ChildInfo);
        QinZiPanelLogic.m_pIns.UpdateGoalShow(ChildInfo, true);
    }

    public void QinZiGameStart()
    {
        if (IsInQinZiMode)
        {
            CurrentGameNum++;

            if (IsChild())
            {
                ChildInfo.RoleType = GameRunningData.m_pIns.CurHeroType;
            }
            else
            {
                ParentInfo.RoleType = GameRunningData.m_pIns.CurHeroType;
            }
        }
    }

    public void StartSecondGame()
    {
        FinishPanelLogic.m_pIns.totalFruit = 0;
        FinishPanelLogic.m_pIns.totalNumber = 0;
        QinZiPanelLogic.m_pIns.StartSecondQinZiGame();

        QinZiPanelLogic.m_pIns.UpdateGoalShow(ChildInfo, false);
        QinZiPanelLogic.m_pIns.ChangeQinZiStateShow(QinZiState.GOAL);
        QinZiPanelLogic.m_pIns.ShowSecondGame(ParentInfo, ChildInfo);
    }

    void randomGameTarget()
    {
        // Random.Range(0, 5) returns 0 to 4, so the goal is the enum value 1 to 5.
        QinZiGameTarget _targetNum = (QinZiGameTarget)(UnityEngine.Random.Range(0, 5) + 1);
        ChildInfo.CurGoal = _targetNum;
        ParentInfo.CurGoal = _targetNum;
    }

    void randomFormer()
    {
        // Both infos get the same flag, and true means the child races first.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            ChildInfo.IsChild = true;
            ParentInfo.IsChild = true;
        }
        else
        {
            ChildInfo.IsChild = false;
            ParentInfo.IsChild = false;
        }
    }

    public bool IsChild()
    {
        // && binds tighter than ||. With the child first, game 1 is the child's and game 2 the
        // parent's; otherwise the order is reversed.
        return ChildInfo.IsChild && CurrentGameNum == 1 || (!ChildInfo.IsChild && CurrentGameNum == 2);
    }

    //decide
    public void RecordGrades()
    {
        if (IsChild())
        {
            ChildInfo.Result = CurrentGameResult;
            ChildInfo.Distance = FinishPanelLogic.m_pIns.TotalDistance;
        }
        else
        {
            ParentInfo.Result = CurrentGameResult;
            ParentInfo.Distance = FinishPanelLogic.m_pIns.TotalDistance;
        }
    }

    //当两个人都完成所有游戏时，停止界面的显示
    public bool QinZiHaveFinishTwoGame()
    {
        return CurrentGameNum == 2;
    }

    //get final
    public void GetFinallyResult()
    {
        // Equal scores are settled by Distance, and the child wins when its value is lower or
        // equal. For example, scores 500 and 500 with Distance 80 and 90 give ChildWin true.
        if ((int)ChildInfo.Result == (int)ParentInfo.Result)
        {
            ChildWin = (int)ChildInfo.Distance <= (int)ParentInfo.Distance;
            QinZiPanelLogic.m_pIns.ShowResult(ChildWin, ChildInfo, ParentInfo);
            QinZiPanelLogic.m_pIns.ShowTimeShort(true);
        }
        else
        {
            ChildWin = (int)ChildInfo.Result > (int)ParentInfo.Result;
            QinZiPanelLogic.m_pIns.ShowResult(ChildWin, ChildInfo, ParentInfo);
        }
    }

    //是否超出对手
    public void WhetherExceed(int _latterNum)
    {
        // Compares the first racer's stored Result with the second racer's running number, and
        // tells the panel only when the second is strictly ahead.
        if (ChildInfo.IsChild)
        {
            if ((int)ChildInfo.Result < _latterNum)
            {
                QinZiPanelLogic.m_pIns.LatterExceedFormer();
            }
        }
        else
        {
            if ((int)ParentInfo.Result < _latterNum)
            {
                QinZiPanelLogic.m_pIns.LatterExceedFormer();
            }
        }
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled component from counting
    /// pickups.
    /// </summary>
    private void OnEnable()
    {
        StudyItem.TriggerEnterHandler += qzCount;
    }

    private void OnDisable()
    {
        StudyItem.TriggerEnterHandler -= qzCount;
    }
    private void qzCount(StudyItemType _siType, Collider _collider)
    {
        // Only the player's collider counts, and only when the session goal matches the kind of
        // item picked up.
        if (!_collider.gameObject.CompareTag(CommonStr.Instance.PlayerStr))
        {
            return;
        }

        if (StudyItemTool.IsFruit(_siType) && IsInQinZiMode && ChildInfo.CurGoal == QinZiGameTarget.MOREFRUIT)
        {
            FinishPanelLogic.m_pIns.totalFruit++;
        }
        else if (StudyItemTool.IsNumer(_siType) && IsInQinZiMode && ChildInfo.CurGoal == QinZiGameTarget.MORENUMBER)
        {
            FinishPanelLogic.m_pIns.totalNumber++;
        }
    }

    public struct QinZiInfo
    {
        public bool IsChild;
        public int RoleType;
        public Int Result;
        public Int Distance;
        public QinZiGameTarget CurGoal;
    }
}
