/// <summary>
/// 道具类型
/// </summary>
public enum SLOT_ITEM
{
    /// <summary>
    /// NOTHING is 6. The values are implicit, so the order fixes them.
    /// </summary>
    DASH = 0,
    MONEY_LARGE,
    REVIVE,
    MONEY_SMALL,
    DOUBLE_SOUL,
    DOUBLE_COIN,
    NOTHING
}

/// <summary>
/// 碰到滚子状态
/// </summary>
public enum SLOT_STATE
{
    STAY = 1,
	FAST,
	SLOW
}
