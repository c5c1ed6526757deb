/*
 * Statistics panel with two label sets, one for lifetime totals and one for the current run. Each
 * bind method writes the current values into its labels, then subscribes one handler per stat.
 * Later changes on that statistics object then update the labels directly. Awake stores the
 * instance in the static m_pIns, so the last panel to wake is the one reachable.
 */
using UnityEngine;

public class RecordPanelLogic : MonoBehaviour {

    public static RecordPanelLogic m_pIns = null;

    private void Awake()
    {
        m_pIns = this;
    }

    void Start ()
	{
	    
	}

    #region 市场部要求把本局和总计颠倒了 修改界面

    public UILabel Coin_TotalTxt;
    public UILabel Gem_TotalTxt;
    public UILabel Score_TotalTxt;
    public UILabel Length_TotalTxt;
    public UILabel MonsterKill_TotalTxt;
    public UILabel ReviveCount_TotalTxt;
    public UILabel GamePlayCount_TotalTxt;

    /// <summary>
    /// Totals include a play count that the single-run set lacks. Handlers are added and never
    /// removed, so binding the same object again adds a second set that writes the same values.
    /// </summary>
    public void BindTotalStatisticsInfoShow(TotalStatistics _totalStatisticsInfo)
    {
        Coin_TotalTxt.SetText(_totalStatisticsInfo.Gold);
        Gem_TotalTxt.SetText(_totalStatisticsInfo.Gem);
        Score_TotalTxt.SetText(_totalStatisticsInfo.Score);
        Length_TotalTxt.SetText(_totalStatisticsInfo.Length);
        MonsterKill_TotalTxt.SetText(_totalStatisticsInfo.MonsterKill);
        ReviveCount_TotalTxt.SetText(_totalStatisticsInfo.ReviveCount);
        GamePlayCount_TotalTxt.SetText(_totalStatisticsInfo.GamePlayCount);

        _totalStatisticsInfo.OnGoldChangeEvent += (obj) => Coin_TotalTxt.SetText(obj);
        _totalStatisticsInfo.OnGemChangeEvent += (obj) => Gem_TotalTxt.SetText(obj);
        _totalStatisticsInfo.OnScoreChangeEvent += (obj) => Score_TotalTxt.SetText(obj);
        _totalStatisticsInfo.OnLengthChangeEvent += (obj) => Length_TotalTxt.SetText(obj);
        _totalStatisticsInfo.OnMonsterKillChangeEvent += (obj) => MonsterKill_TotalTxt.SetText(obj);
        _totalStatisticsInfo.OnReviveCountChangeEvent += (obj) => ReviveCount_TotalTxt.SetText(obj);
        _totalStatisticsInfo.OnGamePlayCountChangeEvent += (obj) => GamePlayCount_TotalTxt.SetText(obj);
    }

    public UILabel Coin_SingleTxt;
    public UILabel Gem_SingleTxt;
    public UILabel Score_SingleTxt;
    public UILabel Length_SingleTxt;
    public UILabel MonsterKill_SingleTxt;
    public UILabel ReviveCount_SingleTxt;

    /// <summary>
    /// Each call subscribes to the object passed in. Binding a new run's statistics leaves the
    /// earlier object's handlers in place, still writing to these labels.
    /// </summary>
    public void BindSingleStatisticsInfoShow(SingleStatistics _singleStatisticsInfo)
    {
        Coin_SingleTxt.SetText(_singleStatisticsInfo.Gold);
        Gem_SingleTxt.SetText(_singleStatisticsInfo.Gem);
        Score_SingleTxt.SetText(_singleStatisticsInfo.Score);
        Length_SingleTxt.SetText(_singleStatisticsInfo.Length);
        MonsterKill_SingleTxt.SetText(_singleStatisticsInfo.MonsterKill);
        ReviveCount_SingleTxt.SetText(_singleStatisticsInfo.ReviveCount);

        _singleStatisticsInfo.OnGoldChangeEvent += (obj) => Coin_SingleTxt.SetText(obj);
        _singleStatisticsInfo.OnGemChangeEvent += (obj) => Gem_SingleTxt.SetText(obj);
        _singleStatisticsInfo.OnScoreChangeEvent += (obj) => Score_SingleTxt.SetText(obj);
        _singleStatisticsInfo.OnLengthChangeEvent += (obj) => Length_SingleTxt.SetText(obj);
        _singleStatisticsInfo.OnMonsterKillChangeEvent += (obj) => MonsterKill_SingleTxt.SetText(obj);
        _singleStatisticsInfo.OnReviveCountChangeEvent += (obj) => ReviveCount_SingleTxt.SetText(obj);
    }
    #endregion



}
