
/// <summary>
/// 分数加成技能：结算时多得本局分数的 SkillEV%
/// </summary>
public class SkillScoreBuff : SkillBase
{
    public SkillScoreBuff(float _skillEV) : base(SkillType.ScoreBuff, _skillEV)
    {
    }

    public int UseScoreBuffSkill(int _score)
    {
        // The percentage math is in the base PercentOf; this only passes in the run's score.
        return PercentOf(_score);
    }
}
