/// <summary>
/// 单局最佳: the best value of each counter in one run, saved under "Single_" plus its name
/// (GameRunningData loads them the same way).
/// </summary>
public class SingleStatistics : StatisticsInfoBase
{
    public SingleStatistics(int _gold, int _gem, int _score, float _length, int _monsterKill, int _reviveCount)
        : base(_gold, _gem, _score, _length, _monsterKill, _reviveCount)
    {
        savePrefix = "Single_";
    }

    /// <summary>
    /// Keeps, for each counter, the larger of the record and this run's value.
    /// </summary>
    public void Update(StatisticsInfoBase _curStatisticsInfo)
    {
        Gold = System.Math.Max(Gold, _curStatisticsInfo.Gold);
        Gem = System.Math.Max(Gem, _curStatisticsInfo.Gem);
        Score = System.Math.Max(Score, _curStatisticsInfo.Score);
        Length = System.Math.Max(Length, _curStatisticsInfo.Length);
        MonsterKill = System.Math.Max(MonsterKill, _curStatisticsInfo.MonsterKill);
        ReviveCount = System.Math.Max(ReviveCount, _curStatisticsInfo.ReviveCount);
    }
}
