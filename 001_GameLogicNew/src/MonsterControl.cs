/*
 * Drives a single monster through idle, attack and dead states. Every distance is measured along
 * the current road's local z axis by RoleDistance. A monster only updates while its road, set
 * through SetRoadtObject, is the road the role is on. Each LateUpdate kills the monster if the
 * role is dashing or in a killing animation close by, or if a trail wave can reach it. Otherwise,
 * a role ahead within range starts the attack. The two _event_ methods apply damage during an
 * attack and return the monster to idle at its end.
 */
using UnityEngine;

public class MonsterControl : MonoBehaviour {

    public enum MonsterState
    {
        /// <summary>
        /// IDLE starts at 1, so ATTACK is 2 and DEAD is 3.
        /// </summary>
        IDLE = 1,
        ATTACK,
        DEAD
    }

    public enum MonsterType
    {
        Skeleton = 0,
        Bet
    }

    public MonsterType  m_monsterType;
    public MonsterState m_monsterState = MonsterState.IDLE;

    private Animation   m_animation;
    /// <summary>
    /// Must be set through SetRoadtObject before LateUpdate or RoleDistance runs, because both read
    /// its name.
    /// </summary>
    private GameObject  m_roadObj;

    private float       m_attackAnimationSpeed = 2f;
    private float       m_idleAnimationSpeed = 1f;
    private float       m_dieAnimationSpeed = 1f;
    /// <summary>
    /// The grandparent's height at Start. A Bet is lifted 3 units above it and sinks back toward it
    /// while attacking.
    /// </summary>
    private float       m_groundHeight;
    private Transform   m_Root;

    void Start()
    {
        this.m_animation = (Animation)GetComponent(typeof(Animation));
        if (null == this.m_animation)
        {
            Debug.LogWarning("Missing the Animtion on the Monster");
        }
        // The Animation needs clips named idle, attack and die. The parent object needs a clip
        // named fly, which BeAttack uses.
        this.m_animation["idle"].speed   = m_idleAnimationSpeed;
        this.m_animation["idle"].wrapMode = WrapMode.Loop;
        this.m_animation.CrossFade("idle");

        // Positions are changed on the grandparent, so the whole monster group moves together.
        m_Root = this.transform.parent.parent;
        m_groundHeight = m_Root.position.y;

        if (m_monsterType == MonsterType.Bet)
        {
            m_Root.position = new Vector3(m_Root.position.x,
                                            m_groundHeight + 3,
                                            m_Root.position.z);
        }
    }

    void LateUpdate()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        CreateRoadInfo now = SceneBuilder.m_pIns.GetCurrentRoad();
        // Roads are matched by GameObject name, not by reference.
        if ( this.m_roadObj.name != now.m_Obj.name)
        {
            return ;
        }

        // Kill checks run in priority order and use the absolute distance, so a monster just
        // behind the role can be killed too. A dash kills within 5 units and gives no fever. A
        // killing animation kills within 7 units and adds fever.
        if ( Mathf.Abs(RoleDistance()) < 5.0f && 
             this.m_monsterState != MonsterState.DEAD && RoleControl.m_pIns.m_bDash)
        {
            BeAttack();
            return;
        }

        if ( Mathf.Abs(RoleDistance()) < 7.0f && 
            this.m_monsterState != MonsterState.DEAD && 
             RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKilling)
        {
            BeAttack();
            RoleLogic.m_pIns.AddFever();
            return;
        }

        if ( this.m_monsterState == MonsterState.IDLE)
        {
            // Attack starts only from idle. A Skeleton's attack plays once so that
            // _event_AttackEnd can return it to idle. A Bet keeps the clip's own wrap mode and
            // stays in the attack state.
            if (this.roleInAttackRange(this.m_monsterType))
            {
                this.m_monsterState = MonsterState.ATTACK;
                
                this.m_animation["attack"].speed = this.m_attackAnimationSpeed;
                if (this.m_monsterType == MonsterType.Skeleton)
                {
                    this.m_animation["attack"].wrapMode = WrapMode.Once;
                    this.m_animation.CrossFade("attack");
                }
                else if (this.m_monsterType == MonsterType.Bet)
                {
                    this.m_animation.Play("attack");
                }
            }
            
        }
        else if (this.m_monsterState == MonsterState.ATTACK)
        {
            if (this.m_monsterType == MonsterType.Bet)
            {
                // A Bet moves forward at 6 units per second and sinks at 3 units per second while
                // it is above ground height. Starting 3 units up, it lands after about 1 s and may
                // end up to one frame's step below the ground height.
                this.m_Root.position += this.transform.forward * Time.deltaTime * 6;
                if (this.m_Root.position.y > this.m_groundHeight)
                {
                    this.m_Root.position -= this.transform.up * Time.deltaTime * 3; 
                }

            }
        }
        else if (this.m_monsterState == MonsterState.DEAD)
        {
            
        }

        // Wave kills are checked last, after the state machine has run for this frame.
        if ( null != DemonTrailControl.m_pIns &&
             RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKillingWithWave &&
             this.m_monsterState != MonsterState.DEAD &&
             DemonTrailControl.m_pIns.CanAttackMonster(this.transform.position))
        {
            BeAttack();
            RoleLogic.m_pIns.AddFever();
            return;
        }
       
        if (null != RobotTrailControl.m_pIns &&
            RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKillingWithWave &&
            this.m_monsterState != MonsterState.DEAD &&
            RobotTrailControl.m_pIns.CanAttackMonster(this.transform.position))
        {
            BeAttack();
            RoleLogic.m_pIns.AddFever();
            return;
        }
        
    }

    private bool roleInAttackRange (MonsterType inType)
    {
        if ( inType == MonsterType.Skeleton)
        {
            // The role must be ahead of the monster (positive distance) and alive. The limit is 13
            // units for a Skeleton and 30 for a Bet. On another road the distance is infinity,
            // which never passes.
            if ( this.RoleDistance() < 13.0f && 
                 this.RoleDistance() > 0.0f &&
                 !RoleControl.m_pIns.m_bDead)
            {
                return true;
            }

            return false;
        }
        else if (inType == MonsterType.Bet)
        {
            if (this.RoleDistance() < 30.0f && this.RoleDistance() > 0.0f && !RoleControl.m_pIns.m_bDead)
            {
                return true;
            }

            return false;
        }
        return false;
    }

    public void SetRoadtObject( GameObject obj)
    {
        this.m_roadObj = obj;
    }

    /// <summary>
    /// BeAttack does not check the state itself. LateUpdate and MonsterManager.AttackMonster check
    /// for DEAD before calling it, and each call adds one to the kill count.
    /// </summary>
    public void BeAttack()
    {
        this.m_animation["die"].speed = m_dieAnimationSpeed;
        this.m_animation["die"].wrapMode = WrapMode.ClampForever;
        this.m_animation.CrossFade("die");

        GameObject obj = this.transform.parent.gameObject;
        Animation ani  = (Animation)obj.GetComponent(typeof(Animation));
        ani.Play("fly");

        this.m_monsterState = MonsterState.DEAD;

        GameObject objEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_MONSTER);
        // The hit effect is placed in world space, 1 unit up and 3 units along z from the parent.
        objEffect.transform.position = obj.transform.position + new Vector3(0, 1, 3);

        SoundController.m_pIns.PlaySoundByName("Hit");

        RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill ++ ;
    }

    /// <summary>
    ///  返回值小于等于0，证明人物在怪物的前面    
    /// </summary>
    /// <returns></returns>
	public  float RoleDistance()
    {
        if (this.m_roadObj.name != SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name)
        {
            return float.PositiveInfinity;
        }
        Transform roadTransform = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
        // Both positions are converted into the road's local space, so the result is the gap along
        // the road. For example, role z 20 and monster z 32 give 12, which is inside a Skeleton's
        // range of 13.
        Vector3 rolePos = roadTransform.InverseTransformPoint(RoleControl.m_pIns.transform.position);
        Vector3 monsterPos = roadTransform.InverseTransformPoint(this.gameObject.transform.position);
        return monsterPos.z - rolePos.z;

    }
    public  float DebugRoleDistance()
    {
        // Same result as RoleDistance, but it also logs both z values and stores them in
        // TouchScreenInput.LastAttackPositions.
        if (this.m_roadObj.name != SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name)
        {
            return float.PositiveInfinity;
        }
        Transform roadTransform = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
        Vector3 rolePos = roadTransform.InverseTransformPoint(RoleControl.m_pIns.transform.position);
        Vector3 monsterPos = roadTransform.InverseTransformPoint(this.gameObject.transform.position);
        Debug.Log("rolePos  "+ rolePos.z+ "MonPos  "+monsterPos.z);
        TouchScreenInput.LastAttackPositions = "" + rolePos.z + "  " + monsterPos.z;
        return monsterPos.z - rolePos.z;

    }

    public bool CanbeAttack()
    {
        if (this.m_monsterState == MonsterState.DEAD)
        {
            return false;
        }

        return true;
    }
    /****************************************
     * 怪物的攻击动作和角色的攻击分离开来，因为怪物有弹跳的动作
     * 里面涉及callback事件控制角色的血量
     * ***************************************/
    private void _event_Attack_Damage()
    {
        if (this.m_monsterState == MonsterState.DEAD)
        {
            return;
        }

        // Damage applies within 13 units on either side of the role and costs the role 1 through
        // PlayHurtAnim.
        if (this.RoleDistance() < 13.0f && this.RoleDistance() > -13.0f && !RoleControl.m_pIns.m_bDead)
        {
            Debug.LogWarning("Monster Hit Hero, Monster Name: " + this.transform.parent.parent.gameObject.name);
            RoleControl.m_pIns.PlayHurtAnim(1);
        }
    }

    /*****************************************
     * 怪物的攻击动作和角色的攻击分离开来，使用WrapMode.once相当于加了一个callback
     * 回到等待状态
     * ***************************************/
    private void _event_AttackEnd()
    {
        // Ignored once the monster is dead, so the looping idle clip cannot replace the clamped
        // die animation.
        if (this.m_monsterState == MonsterState.DEAD)
        {
            return;
        }

        this.m_monsterState = MonsterState.IDLE;

        this.m_animation["idle"].speed = m_idleAnimationSpeed;
        this.m_animation["idle"].wrapMode = WrapMode.Loop;
        this.m_animation.Play("idle");
        Debug.Log("ATTACK  END  " + Time.deltaTime + this.transform.parent.parent.gameObject.name );
    }

}
