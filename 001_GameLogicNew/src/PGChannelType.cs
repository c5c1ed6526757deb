/// <summary>
/// Pay channels by operator: CM, China Mobile's game base, a channel of its own (its SDK switches the
/// game's music and sound, see GameRunningData.loadGameConfigInfo), not the SMS channel of this build.
/// </summary>
public static class PGChannelType
{
    public const PAY_CHANNEL CM = PAY_CHANNEL.PC_CM;
}
