
/// <summary>
/// 回血技能：每跑 HEAL_DISTANCE 米回复 SkillEV 点血，每跑 LANTERN_DISTANCE 米得一个灯笼
/// </summary>
public class SkillHealHP : SkillBase
{
    public static readonly int HEAL_DISTANCE = 500;

    public static readonly int LANTERN_DISTANCE = 1000;

    // 已经回过血、得过灯笼的段数
    private int healCount;

    private int lanternCount;

    public SkillHealHP(float _skillEV) : base(SkillType.HealHP, _skillEV)
    {
    }

    public void UseHealHPSkill(int _length)
    {
        // Integer division counts whole 500 m stretches. It heals once each time that count rises,
        // so a jump from 900 to 1600 heals once, not twice.
        if (_length / HEAL_DISTANCE > healCount)
        {
            healCount = _length / HEAL_DISTANCE;
            RoleRunLogic.m_pIns.HealHP((int)SkillEV);
        }
    }

    public void UseLanternSkill(int _length)
    {
        // Same scheme per 1000 m. Neither count is reset inside this class.
        if (_length / LANTERN_DISTANCE > lanternCount)
        {
            lanternCount = _length / LANTERN_DISTANCE;
            RoleRunLogic.m_pIns.addLantern(1);
        }
    }
}
