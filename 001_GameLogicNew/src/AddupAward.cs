/// <summary>
/// 累计奖励: gems, a chip reward and a box whose content is drawn when the award is accepted
/// (GameRunningData.AcceptReward).
/// </summary>
public class AddupAward
{
    public int Gem { get; private set; }

    public ChipInfo ChipObj { get; private set; }

    public BoxType BType { get; private set; }
}
