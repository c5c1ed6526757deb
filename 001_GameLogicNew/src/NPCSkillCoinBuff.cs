
/// <summary>
/// 对手的金币加成技能：结算时多得本局金币的 SkillEV%
/// </summary>
public class NPCSkillCoinBuff : NPCSkillBase
{
    public NPCSkillCoinBuff(float _skillEV) : base(SkillType.CoinBuff, _skillEV)
    {
    }

    public int UseCoinBuffSkill(int _gold)
    {
        // The bonus is computed by the base class's PercentOf, so changing PercentOf changes coin
        // rewards.
        return PercentOf(_gold);
    }
}
