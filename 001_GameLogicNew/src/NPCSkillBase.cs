
/// <summary>
/// 对手的队长技能（对应玩家的 SkillBase）：技能效果值取技能配置中对手等级对应的值，由 NPCSkillLogicManager 每局生成
/// </summary>
public class NPCSkillBase : SkillBase
{
    public NPCSkillBase(SkillType _skillType, float _skillEV) : base(_skillType, _skillEV)
    {
    }
}
