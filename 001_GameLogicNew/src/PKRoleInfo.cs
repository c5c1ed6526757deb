/*
 * Holds one racer's hero type, last reported position and status; PKProgressbar overwrites CurPos
 * and CurStatus during the race.
 */
using UnityEngine;

/// <summary>
/// PK进度条上玩家的信息：角色类型、位置与状态
/// </summary>
public class PKRoleInfo
{
    public int RoleType;

    public Vector3 CurPos;

    public PKStatus CurStatus;

    public PKRoleInfo(int _roleType, Vector3 _pos, PKStatus _status)
    {
        RoleType = _roleType;
        CurPos = _pos;
        CurStatus = _status;
    }
}
