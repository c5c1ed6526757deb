namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// A hero's upgradable properties, the keys of RoleRunLogic.CurHeroPropertyLevelMap. ScoreBuff and
    /// CoinBuff are percents added to the run's score and coins; ScoreRatingTimes is the score
    /// multiplier count the run starts with.
    /// </summary>
    public static class RolePropertyType
    {
        public const int HP = 1;
        public const int Attack = 2;
        public const int ScoreBuff = 3;
        public const int CoinBuff = 4;
        public const int ScoreRatingTimes = 5;

        public static int GetTypeByName(string _propertyName)
        {
            return (int)typeof(RolePropertyType).GetField(_propertyName).GetValue(null);
        }
    }
}
