/// <summary>
/// 灯笼相关的逻辑（2016/01/01）
/// </summary>

using System.Collections.Generic;
/// <summary>
/// Holds the current lantern count and three lookup tables keyed to match the shop panel's item
/// order. NewClothesConfig and GiftsConfig map keys built as prefix plus index, such as "Clothes1"
/// or "Gifts3", to a lantern cost. LanternGiftMap maps the same gift index to the ChipType amounts
/// granted. For example, gift 1 costs 40 and grants 20 Gem plus 12000 Coin.
/// </summary>
public class LanternLogic
{
    /// <summary>
    /// 当前赏灯次数
    /// </summary>
    public int curRuningLanternNums = 0;
    /// <summary>
    /// 新装扮兑换的消耗配置
    /// </summary>
    public IDictionary<string, int> NewClothesConfig = new Dictionary<string, int>
    {
        //bhs
        {"Clothes0", 200},
        //bh
        {"Clothes1", 200},
        //小明
        {"Clothes2", 200}
    };
    /// <summary>
    /// 节日礼物兑换的消耗配置
    /// </summary>
    public IDictionary<string, int> GiftsConfig = new Dictionary<string, int>
    {
        //略
        {"Gifts0", 10},
        //钻卡	
        {"Gifts1", 40},
        //能量道具随机
        {"Gifts2", 20},
        //指定道具随机	
        {"Gifts3", 20},
        //宝石	
        {"Gifts4", 10}
    };


    /// <summary>
    /// 灯笼节日礼物兑换的配置
    /// </summary>
    public IDictionary<int, IDictionary<ChipType, int>> LanternGiftMap = new Dictionary<int, IDictionary<ChipType, int>>()
    {
        {0, new Dictionary<ChipType, int>{{ChipType.Coin, 6000 } } },
        {1, new Dictionary<ChipType, int>{{ChipType.Gem, 20}, {ChipType.Coin, 12000 } } },
        {2, new Dictionary<ChipType, int>{{ChipType.IBDash, 3}, {ChipType.IBMoreHP, 3}, {ChipType.IBPlane, 3} } },
        {3, new Dictionary<ChipType, int>{{ChipType.IPDash, 3}, {ChipType.IPHealHP, 3}, {ChipType.IPShield, 3} } },
        {4, new Dictionary<ChipType, int>{{ChipType.Gem, 30}} }
    };
}
