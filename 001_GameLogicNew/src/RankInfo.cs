/*
 * Defines five ranking tiers, with starting scores from 1,000,000 down to 10,000. Each tier has an
 * icon name, a display name and a RankAward of coins and gems. Only the top tier grants items, and
 * only the two lowest tiers grant chips.
 */
using System.Collections.Generic;

/// <summary>
/// 竞赛排名
/// </summary>
public class RankInfo
{
    /// <summary>
    /// 每个名次信息
    /// </summary>
    public struct EveryRankingInfo
    {
        public string IconName;
        public string Name;
        public int Score;
        public RankAward Award;

        public EveryRankingInfo(string _iconName, string _name, int _score, RankAward _award)
        {
            IconName = _iconName;
            Name = _name;
            Score = _score;
            Award = _award;
        }
    }

    /// <summary>
    /// 排名配置
    /// </summary>
    public static List<EveryRankingInfo> RankConfigLst = new List<EveryRankingInfo>()
    {
        //进入排行显示
        //              Icon名    名字   起始积分  奖励（金币，宝石，道具,芯片）
        new EveryRankingInfo("Head_Son","大神度熊",1000000,new RankAward(45000,80,
            new RankAward.ItemInfo[3]{new RankAward.ItemInfo(GameLogicNew.ItemLogic.ItemType.IPDash,3) ,new RankAward.ItemInfo(GameLogicNew.ItemLogic.ItemType.IPShield,3) ,new RankAward.ItemInfo(GameLogicNew.ItemLogic.ItemType.IPHealHP,3) },null )),
        new EveryRankingInfo("Head_Candy","死宅贴贴",500000 ,new RankAward(20000 ,40,null,null)),
        new EveryRankingInfo("Head_Teacher","傲娇波波",200000 ,new RankAward(10000 ,20,null,null)),
        new EveryRankingInfo("Head_Hero","逗逼布鲁",50000  ,new RankAward(3000  ,0,null,new ChipInfo(ChipType.XiaoMingChip,40) )),
        new EveryRankingInfo("Head_Ming","猥琐王叔",10000  ,new RankAward(1000  ,0,null,new ChipInfo(ChipType.MotherChip,20) )),
    };
}

/// <summary>
/// Holds one tier's reward. Its property setters are protected, so after construction only this
/// class and its subclasses can change them.
/// </summary>
public class RankAward
{
    /// <summary>
    /// 竞赛排名获得奖励信息
    /// </summary>
    /// <param name="_coin"></param>
    /// <param name="_gem"></param>
    /// <param name="_item"></param>
    /// <param name="_chipInfo"></param>
    public RankAward(int _coin, int _gem, ItemInfo[] _item, ChipInfo _chipInfo)
    {
        // Items and chip may be null, as they are in most tiers, so readers must check them before
        // use.
        this.Coin = _coin;
        this.Gem = _gem;
        this.Item = _item;
        this.ChipObj = _chipInfo;
    }

    /// <summary>
    /// The constructor does not set this, so it stays 0 unless assigned later.
    /// </summary>
    public int TypeNumber;        //获得服装码

    /// <summary>
    /// 获得金币数
    /// </summary>
    public int Coin { get; protected set; }
    /// <summary>
    /// 获得宝石数
    /// </summary>
    public int Gem { get; protected set; }
    /// <summary>
    /// 获得IP道具信息
    /// </summary>
    public ItemInfo[] Item { get; protected set; }
    /// <summary>
    /// 获得芯片信息
    /// </summary>
    public ChipInfo ChipObj { get; protected set; }

    /// <summary>
    /// One item grant: the top tier lists three item types with a count of 3 each.
    /// </summary>
    public struct ItemInfo
    {
        /// <summary>
        /// 道具类型
        /// </summary>
        public int DType;
        /// <summary>
        /// 每次得到道具数量
        /// </summary>
        public int DCount;

        public ItemInfo(int _iType, int _iCount)
        {
            DType = _iType;
            DCount = _iCount;
        }
    }
}
