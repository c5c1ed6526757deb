/*
 * LookBack plays the current hero's look-back clip once on the role's active animation. It returns
 * early while the plane animation flag is set or the role is attacking. playRunAnim reuses the
 * Animation that LookBack stored, so LookBack must run first.
 */
using UnityEngine;

public class RoleLookBack : MonoBehaviour {

    public Animation m_animation;
    public CharacterState m_characterState = CharacterState.Running;
    private float m_lookBackAnimationSpeed = 1f;
    private float m_animSpeedRatio = 1f;

    public static RoleLookBack m_pIns = null;

    void Awake()
    {
        m_pIns = this;  
    }

    public void LookBack()
    {
        if (RoleControl.m_pIns.PlaneAnimFlag)return;

        if(RoleControl.m_pIns.IsContinueAttack || RoleControl.m_pIns.attackBoss)
        {
            return;
        }
        // The Animation is read again on every call, so a change of hero's model is picked up.
        this.m_animation = RoleLogic.m_pIns.m_CurrentAnimEvent.transform.animation;

        string lookBackAnimName =
            HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetLookBackAnimName();

        // The clip speed is base speed times ratio, with both currently 1.
        m_animation[lookBackAnimName].speed = m_lookBackAnimationSpeed * m_animSpeedRatio;
        m_animation[lookBackAnimName].wrapMode = WrapMode.Once;
        m_animation.Play(lookBackAnimName);
    }

    private void playRunAnim()
    {
        m_characterState = CharacterState.Running;

        m_animation["run"].speed = RoleControl.m_pIns.m_runAnimationSpeed * m_animSpeedRatio;
        m_animation["run"].wrapMode = WrapMode.Loop;
        m_animation.Play("run");
    }
}
