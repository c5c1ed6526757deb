
/// <summary>
/// 复活技能：每局一次，死亡时原地复活，血量回到上限的 SkillEV%
/// </summary>
public class SkillRevive : SkillBase
{
    /// <summary>
    /// Allows one revive per skill object.
    /// </summary>
    private int reviveCount = 1;

    public SkillRevive(float _skillEV) : base(SkillType.Revive, _skillEV)
    {
    }

    public bool UseReviveSkill()
    {
        if (reviveCount <= 0)
        {
            return false;
        }
        reviveCount--;
        MainPanelLogic.m_pIns.PlayReviveAnim();
        CameraController.m_pIns.CharacterPanelRoleResetCamera();
        // SkillEV is a percent, so 50 revives at half of max HP.
        GameUIController.m_pIns.Revive(SkillEV / 100f);
        return true;
    }
}
