
/// <summary>
/// 擦肩而过技能：与障碍擦身而过一次加 SkillEV 分
/// </summary>
public class SkillNew : SkillBase
{
    public SkillNew(float _skillEV) : base(SkillType.SkillNew, _skillEV)
    {
    }

    public void UseSkill()
    {
        // SkillEV is truncated, then added to the score and shown in the same animation.
        RoleRunLogic.m_pIns.UpdateScore((int)SkillEV);
        MainPanelLogic.m_pIns.ScoreBuffAnim((int)SkillEV);
    }
}
