/*
 * Builds the opponent's leader skill. GetSkill reads the current opponent's level from
 * PKLogic.CurNPCMap and takes that level's effect value from SkillManager's skill config. It
 * returns the subclass for the skill type, or a plain NPCSkillBase for any other type. Awake must
 * have stored m_pIns before anything calls GetSkill.
 */
using UnityEngine;

/// <summary>
/// 对手的队长技能管理（对应玩家的 SkillLogicManager）：每局按对手的技能类型生成技能，
/// 技能效果值取技能配置中当前对手等级对应的值
/// </summary>
public class NPCSkillLogicManager : MonoBehaviour
{
    public static NPCSkillLogicManager m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// 在对手加入 PKLogic.CurNPCMap 之后调用（PKControl.Init/Reset）
    /// </summary>
    public NPCSkillBase GetSkill(SkillType _skillType)
    {
        // The level is found through PKLogic.NPCType, so that type must already be set and present
        // in CurNPCMap.
        int level = PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType].NPCLevel;
        float skillEV = SkillManager.m_pIns.SkillConfigObj.SkillMap[_skillType].LevelEVMap[level];
        switch (_skillType)
        {
            case SkillType.HealHP:
                return new NPCSkillHealHP(skillEV);
            case SkillType.Revive:
                return new NPCSkillRevive(skillEV);
            case SkillType.ScoreBuff:
                return new NPCSkillScoreBuff(skillEV);
            case SkillType.CoinBuff:
                return new NPCSkillCoinBuff(skillEV);
            case SkillType.SkillNew:
                return new NPCSkillNew(skillEV);
            default:
                // 其余技能在PK中没有效果
                return new NPCSkillBase(_skillType, skillEV);
        }
    }
}
