/// <summary>
/// 累计奖励: gems, a chip reward and a box whose content is drawn when the award is accepted
/// (GameRunningData.AcceptReward).
/// </summary>
public class AddupAward
{
    public AddupAward(int _gem, ChipInfo _chipInfo, BoxType _boxType)
    {
        this.Gem = _gem;
        this.ChipObj = _chipInfo;
        this.BType = _boxType;
    }

    public int Gem { get; private set; }

    public ChipInfo ChipObj { get; private set; }

    public BoxType BType { get; private set; }
}
