/// <summary>
/// Enumerations of roles, role skills and skill types; each starts at 1, so a zero or default value
/// matches no named member.
/// </summary>
[System.Serializable]
public enum Role
{
    Son1 = 1,
    Son2,
    Father,
    Mother,
    Host
}

[System.Serializable]
public enum RoleSkill
{
    ROLE_LIFE   = 1,
    ROLE_POWER  ,
    ROLE_SOUL 
};

[System.Serializable]
public enum SkillType
{
    HealHP = 1,
    Revive = 2,     
    ScoreBuff = 3,      
    CoinBuff = 4,       
    MoreTime4Item = 5,
    Anim2Fruit = 6,
    ExCoin = 7,
    SkillNew = 8,
}
