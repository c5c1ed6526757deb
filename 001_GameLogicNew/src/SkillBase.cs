
/// <summary>
/// 队长技能：技能类型与本局的技能效果值（技能配置中英雄当前等级对应的值），由 SkillLogicManager 每局生成
/// </summary>
public class SkillBase
{
    public SkillBase(SkillType _skillType, float _skillEV)
    {
        CurSkillType = _skillType;
        SkillEV = _skillEV;
    }

    public SkillType CurSkillType { get; private set; }

    public float SkillEV { get; private set; }

    /// <summary>
    /// _value 的 SkillEV%（取整）
    /// </summary>
    public int PercentOf(int _value)
    {
        return (int)(_value * SkillEV / 100f);
    }
}
