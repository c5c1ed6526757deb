using UnityEngine;

/// <summary>
/// 对手模型上的挂点（对应玩家模型的 RoleAnimEvent）：头顶挂点用来放闪电预警特效
/// </summary>
public class NPCRoleAnimEvent : MonoBehaviour
{
    public Transform HPTipRootTrans;
}
