
/// <summary>
/// 对手的分数加成技能：结算时多得本局分数的 SkillEV%
/// </summary>
public class NPCSkillScoreBuff : NPCSkillBase
{
    public NPCSkillScoreBuff(float _skillEV) : base(SkillType.ScoreBuff, _skillEV)
    {
    }

    public int UseScoreBuffSkill(int _score)
    {
        // Uses the base class's PercentOf, so any change to it also changes this score bonus.
        return PercentOf(_score);
    }
}
