
/// <summary>
/// 对手的复活技能：每局一次，倒下时原地复活，血量回到初始血量的 SkillEV%
/// </summary>
public class NPCSkillRevive : NPCSkillBase
{
    /// <summary>
    /// Starting at 1 lets UseReviveSkill succeed only once per instance; later calls return false.
    /// </summary>
    private int reviveCount = 1;

    public NPCSkillRevive(float _skillEV) : base(SkillType.Revive, _skillEV)
    {
    }

    public bool UseReviveSkill(PKControl _ctrl)
    {
        if (reviveCount <= 0)
        {
            return false;
        }
        reviveCount--;
        // SkillEV is a percent, so 50 gives 0.5, which is passed to Revive and shown on the HP
        // bar.
        _ctrl.Revive(SkillEV / 100f);
        NPCViewLogic.m_pIns.ShowHP(SkillEV / 100f);
        return true;
    }
}
