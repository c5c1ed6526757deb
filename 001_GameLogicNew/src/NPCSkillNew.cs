
/// <summary>
/// 对手的擦肩而过技能：与障碍擦身而过一次加 SkillEV 分
/// </summary>
public class NPCSkillNew : NPCSkillBase
{
    public NPCSkillNew(float _skillEV) : base(SkillType.SkillNew, _skillEV)
    {
    }

    public void UseSkill(PKControl _ctrl)
    {
        // Adds SkillEV, truncated to an int, to this opponent's score, keyed by the controller's
        // NPC type.
        PKLogic.m_pIns.UpdateScore(_ctrl.CurNPCType, (int)SkillEV);
    }
}
