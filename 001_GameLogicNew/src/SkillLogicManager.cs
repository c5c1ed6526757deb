/*
 * Builds a run's captain skill from the hero's current HP property level. That level picks the
 * effect value from the skill table, and the switch picks the subclass whose Use methods the run
 * calls. Types without a subclass get a plain SkillBase that carries only the value.
 */
using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// 队长技能管理：每局按英雄的技能类型生成技能，技能效果值取技能配置中英雄生命等级对应的值（与角色界面的技能描述一致）
/// </summary>
public class SkillLogicManager : MonoBehaviour
{
    public static SkillLogicManager m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }

    public SkillBase GetSkill(SkillType _skillType)
    {
        // The HP level, not a separate skill level, selects the effect value.
        int level = GameRunningData.m_pIns.CurHeroInfo.RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP);
        // The dictionary lookups throw if the skill type is missing from the table or the level
        // exceeds its comma list.
        float skillEV = SkillManager.m_pIns.SkillConfigObj.SkillMap[_skillType].LevelEVMap[level];
        switch (_skillType)
        {
            case SkillType.HealHP:
                return new SkillHealHP(skillEV);
            case SkillType.Revive:
                return new SkillRevive(skillEV);
            case SkillType.ScoreBuff:
                return new SkillScoreBuff(skillEV);
            case SkillType.CoinBuff:
                return new SkillCoinBuff(skillEV);
            case SkillType.SkillNew:
                return new SkillNew(skillEV);
            default:
                // 其余技能在跑酷中没有主动效果
                return new SkillBase(_skillType, skillEV);
        }
    }
}
