namespace GameLogicNew
{
    /// <summary>
    /// PK对手本局统计: an opponent's counters for one round; nothing is saved.
    /// </summary>
    public class PKStatisticsInfo : StatisticsInfoBase
    {
        public PKStatisticsInfo(int _gold, int _gem, int _score, float _length, int _monsterKill)
            : base(_gold, _gem, _score, _length, _monsterKill, 0)
        {
        }
    }
}
