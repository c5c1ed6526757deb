/// <summary>
/// Pay channels of the platform stores.
/// </summary>
public static class ThirdPayChannel
{
    public const PAY_CHANNEL IOS = PAY_CHANNEL.PC_APPLE;
}
