/*
 * Passes each role action through to RoleRunLogic.m_pIns. LogicInfoInit fills the role's transform
 * and animation event through ref parameters and keeps the returned attack value for
 * GetAttackAnim. It must run before GetAttackAnim, or before code such as MonsterControl reads
 * m_CurrentAnimEvent.
 */
using UnityEngine;

public class RoleLogic : MonoBehaviour
{
    public static RoleLogic m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }

	private int   m_Attack;
    public Transform        m_CurrentRolePosTransform;
    public RoleAnimEvent    m_CurrentAnimEvent;

    public void LogicInfoInit()
    {
        m_Attack = RoleRunLogic.m_pIns.LogicInfoInit( ref m_CurrentRolePosTransform , ref m_CurrentAnimEvent);
    }

    public void AddFever()
    {
        RoleRunLogic.m_pIns.AddFever();
    }

    public void SetFeverValue(int num)
    {
        RoleRunLogic.m_pIns.CurStatisticsInfo.SetFever( num );
    }
    public void BeAttack(DEATH_TYPE inDeathType, int _hitHP = 1)
    {
        RoleRunLogic.m_pIns.BeAttack(inDeathType, _hitHP);
    }

    public void EnterDeath()
    {
        RoleRunLogic.m_pIns.EnterDeath();
    }

    public string GetAttackAnim()
    {
        return RoleRunLogic.m_pIns.GetAttackAnimName(m_Attack );
    }


    public void AddItem(int type)
    { 
        RoleRunLogic.m_pIns.AddItem(type);
    }

    public bool BeCanCreateItem(int roadID)
    {
        return RoleRunLogic.m_pIns.BeCanCreateItem(roadID);   
    }

}
