/// <summary>
/// A hero: its config row and its saved progress.
/// </summary>
public class HeroInfoBase
{
    public HeroInfoBase(HeroConfigInfo _configInfo)
    {
        ThisRoleType = _configInfo.ThisRoleType;
        RoleConfigInfoObj = _configInfo;
        RoleRunningInfoObj = new RoleRunningInfoBase(ThisRoleType, _configInfo.PropertyValueMap.Keys);
    }

    public int ThisRoleType { get; private set; }
    public HeroConfigInfo RoleConfigInfoObj { get; private set; }
    public RoleRunningInfoBase RoleRunningInfoObj { get; private set; }
}
