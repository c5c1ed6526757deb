/// <summary>
/// Pay channels by operator: CM, China Mobile's game base, is the SMS channel (its SDK switches the
/// game's music and sound, see GameRunningData.loadGameConfigInfo).
/// </summary>
public static class PGChannelType
{
    public const PAY_CHANNEL CM = PAY_CHANNEL.PC_SMS;
}
