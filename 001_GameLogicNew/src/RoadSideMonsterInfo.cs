using UnityEngine;

/// <summary>
/// 路边怪物信息: one roadside monster of a road, in road-local space.
/// </summary>
public struct RoadSideMonsterInfo : IRoadSideMonster
{
    public RoadSideMonsterInfo(RoadSideMonsterType _type, Vector3 _pos, MonsterAIType _aiType)
    {
        RoadSideMonsterType = _type;
        Pos = _pos;
        AIType = _aiType;
    }

    public RoadSideMonsterType RoadSideMonsterType { get; set; }

    public Vector3 Pos { get; set; }

    public MonsterAIType AIType { get; set; }
}
