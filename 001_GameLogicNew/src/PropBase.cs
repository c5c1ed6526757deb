/// <summary>
/// 老虎机道具 (PropLogicManager's boost ahead, double coin and double soul, the PROP_TYPE kinds of
/// GameRunningData.PropMap): won on the slot machine, it takes effect for the next run.
/// </summary>
public class PropBase
{
    // 老虎机赢得，下一局生效
    public bool BuffPropItemFlagBySlot;

    // 本局生效中
    public bool BeInUse;
}
