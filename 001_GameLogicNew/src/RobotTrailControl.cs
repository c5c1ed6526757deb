/*
 * A static field keeps the most recently awoken instance for callers to query.
 */
using UnityEngine;

/// <summary>
/// 机器人英雄的攻击冲击波：冲击波激活时，2 米之内的怪物被击中（同 DemonTrailControl）
/// </summary>
public class RobotTrailControl : MonoBehaviour
{
    public static RobotTrailControl m_pIns;

    public GameObject m_WaveAttack;

    void Awake()
    {
        m_pIns = this;
    }

    public bool CanAttackMonster(Vector3 targetPos)
    {
        // Strictly less: a target exactly 2 units away is not hit.
        return m_WaveAttack.activeSelf && Vector3.Distance(m_WaveAttack.transform.position, targetPos) < 2f;
    }
}
