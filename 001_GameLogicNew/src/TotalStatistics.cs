/*
 * Keeps the all-time statistics: Add folds one run's values into the totals, and the play count is
 * kept here beside the base values.
 */
using System;

/// <summary>
/// 累计统计 of all runs, each value saved under "Total_" plus its name (GameRunningData loads
/// them the same way).
/// </summary>
public class TotalStatistics : StatisticsInfoBase
{
    private int gamePlayCount;

    public event Action<int> OnGamePlayCountChangeEvent;

    public TotalStatistics(int _gold, int _gem, int _score, float _length, int _monsterKill, int _reviveCount, int _gamePlayCount)
        : base(_gold, _gem, _score, _length, _monsterKill, _reviveCount)
    {
        gamePlayCount = _gamePlayCount;
        savePrefix = "Total_";
    }

    public int GamePlayCount
    {
        get { return gamePlayCount; }
        // Only a real change calls OnValueChange; writing the same count fires no event.
        set { if (gamePlayCount != value) { gamePlayCount = value; OnValueChange("GamePlayCount", value, OnGamePlayCountChangeEvent); } }
    }

    /// <summary>
    /// GamePlayCount is left alone here and is raised through its own property. For example, a
    /// total Gold of 100 plus a run's 30 becomes 130.
    /// </summary>
    public void Add(StatisticsInfoBase _curStatisticsInfo)
    {
        Gold += _curStatisticsInfo.Gold;
        Gem += _curStatisticsInfo.Gem;
        Score += _curStatisticsInfo.Score;
        Length += _curStatisticsInfo.Length;
        MonsterKill += _curStatisticsInfo.MonsterKill;
        ReviveCount += _curStatisticsInfo.ReviveCount;
    }
}
