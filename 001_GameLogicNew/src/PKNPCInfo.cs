/*
 * Stores an opponent under its NPC type cast to int, so hero-info lookups by RoleType work.
 */
using UnityEngine;

/// <summary>
/// PK进度条上对手的信息。NPC类型与英雄类型取值一一对应（Role1即英雄1），所以按角色类型保存
/// </summary>
public class PKNPCInfo : PKRoleInfo
{
    public PKNPCInfo(PKNPCType _npcType, Vector3 _pos, PKStatus _status) : base((int)_npcType, _pos, _status)
    {
    }
}
