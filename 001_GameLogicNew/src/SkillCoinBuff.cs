
/// <summary>
/// 金币加成技能：结算时多得本局金币的 SkillEV%
/// </summary>
public class SkillCoinBuff : SkillBase
{
    public SkillCoinBuff(float _skillEV) : base(SkillType.CoinBuff, _skillEV)
    {
    }

    /// <summary>
    /// Returns only the bonus: 15% of 205 gold is 30.75, which truncates to 30.
    /// </summary>
    public int UseCoinBuffSkill(int _gold)
    {
        return PercentOf(_gold);
    }
}
