using GameLogicNew.RoleLogicNew;

/// <summary>
/// 排行榜逻辑: ranks are 1-based against RankInfo.RankConfigLst, a score ranking above every entry
/// it beats (so Count + 1 is the last place). BestRank is the player's place, the one last shown
/// until a run's best score raises it (the rank panel's rows are built at LastRank and its climb
/// moves that row up to BestRank); LastRank the place last shown on the rank panel (saved under
/// "BestRank", as ShowRankPanelTip does); BestRole the hero of the best run (saved under "BestRole").
/// </summary>
public class RankLogic
{
    private static RankLogic _pIns = null;

    public static RankLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new RankLogic();
            }
            return _pIns;
        }
    }

    private int lastRank;
    private int bestRole;

    private RankLogic()
    {
        lastRank = LocalInfoLogic.m_pIns.GetInt("BestRank", RankInfo.RankConfigLst.Count + 1);
        BestRank = lastRank;
        bestRole = LocalInfoLogic.m_pIns.GetInt("BestRole", HeroType.BHSon);
    }

    public int BestRank { get; private set; }

    /// <summary>
    /// Set when the rank has just risen, so the finish panel leads to the rank panel.
    /// </summary>
    public bool ForceSeeRank { get; set; }

    public int LastRank
    {
        get { return lastRank; }
        set
        {
            lastRank = value;
            LocalInfoLogic.m_pIns.SetInt("BestRank", value);
        }
    }

    public int BestRole
    {
        get { return bestRole; }
        set
        {
            bestRole = value;
            LocalInfoLogic.m_pIns.SetInt("BestRole", value);
        }
    }

    private int computeRank(int _score)
    {
        int rank = 1;
        for (int i = 0; i < RankInfo.RankConfigLst.Count; i++)
        {
            if (RankInfo.RankConfigLst[i].Score > _score)
            {
                rank++;
            }
        }
        return rank;
    }

    /// <summary>
    /// Ranks the best score, this run's included (the record is updated later in the settlement).
    /// </summary>
    public void WhetherRankingRise()
    {
        int bestScore = System.Math.Max(GameRunningData.m_pIns.SingleStatisticsInfo.Score, RoleRunLogic.m_pIns.CurStatisticsInfo.Score);
        int rank = computeRank(bestScore);
        if (rank < BestRank)
        {
            BestRank = rank;
            ForceSeeRank = true;
        }
    }

    /// <summary>
    /// Gives the items of every rank passed between LastRank and BestRank (rank r's award is
    /// config entry r - 2); the rank panel pays their coins, gems and chips.
    /// </summary>
    public void AcceptRankRiseAward()
    {
        for (int i = LastRank; i > BestRank; i--)
        {
            RankAward.ItemInfo[] itemArr = RankInfo.RankConfigLst[i - 2].Award.Item;
            if (itemArr == null)
            {
                continue;
            }
            for (int j = 0; j < itemArr.Length; j++)
            {
                ItemClassManager.m_pIns.GetItem(itemArr[j].DType, itemArr[j].DCount, true);
            }
        }
    }
}
