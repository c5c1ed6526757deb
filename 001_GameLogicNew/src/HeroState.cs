/// <summary>
/// Names for the HERO_STATE values that RoleRunningInfoBase.HeroState is compared with.
/// </summary>
public static class HeroState
{
    /// <summary>
    /// The hero is not owned yet.
    /// </summary>
    public const HERO_STATE NotBought = HERO_STATE.LOCK;
}
