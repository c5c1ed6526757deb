/// <summary>
/// The pay channel of a debug build: the one a PGIAPManager has when none is set.
/// </summary>
public static class PayChannelType
{
    public const PAY_CHANNEL ChannelDebug = PAY_CHANNEL.IAP_DEFAULT;
}
