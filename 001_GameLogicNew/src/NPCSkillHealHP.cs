
/// <summary>
/// 对手的回血技能：和玩家一样每跑 SkillHealHP.HEAL_DISTANCE 米回复 SkillEV 点血
/// </summary>
public class NPCSkillHealHP : NPCSkillBase
{
    // 已经回过血的段数
    private int healCount;

    public NPCSkillHealHP(float _skillEV) : base(SkillType.HealHP, _skillEV)
    {
    }

    public void UseHealHPSkill(PKControl _ctrl, int _length)
    {
        // Integer division counts the finished segments, and healCount keeps the last count. If
        // HEAL_DISTANCE were 100, lengths 250 then 260 both give 2, so only the first call heals.
        if (_length / SkillHealHP.HEAL_DISTANCE > healCount)
        {
            healCount = _length / SkillHealHP.HEAL_DISTANCE;
            _ctrl.HealHP((int)SkillEV);
            // Multiplying by 1f makes the HP-bar ratio a float instead of an integer division.
            NPCViewLogic.m_pIns.ShowHP(_ctrl.CurPropety.NPCHP * 1f / _ctrl.CurPropetyBak.NPCHP);
        }
    }
}
