/*
 * Hero panel button handlers: Awake stores the instance in the static m_pIns, and the activate and
 * unlock handlers pass their role type straight to GameRunningData.m_pIns; init and the skill and
 * item handlers are empty.
 */
using UnityEngine;

public class HeroPanelLogic : MonoBehaviour {

    public static HeroPanelLogic m_pIns = null;

    public int CurRoleType;

    void Awake()
    {
        m_pIns = this;
    }

	// Use this for initialization
	void Start () {
        init();
	}
	
    void init()
    {
    }

    public void Invoke_HeroSkillPanel()
    {
    }

    public void Invoke_HeroItemPanel()
    {
    }

    public void Invoke_ActiveHero(int _curRoleType)
    {
        GameRunningData.m_pIns.ActiveHero(_curRoleType);
    }

    public void Invoke_UnlockHero(int _curRoleType)
    {
        GameRunningData.m_pIns.UnlockHero(_curRoleType);
    }
}
