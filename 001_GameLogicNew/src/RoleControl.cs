using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

public class RoleControl : MonoBehaviour
{
	private const float LEFT_POSITION = -2f;
	private const float MIDDLE_POSITION = 0f;
	private const float RIGHT_POSITION = 2f;

	//人物状态
	#region param about state

	public CharacterState m_characterState             = CharacterState.Running;

	#endregion

	//人物动画播放速度
	#region param about animation speed

	public float m_runAnimationSpeed                   = 1.2f;
	private float m_jumpAnimationSpeed                 = 1.0f;
	private float m_attackAnimationSpeed               = 1.8f;
	private float m_dieAnimationSpeed                  = 1.0f;
	private float m_animSpeedRatio                     = 1.0f;
	private float m_animSliderSpeedRatio               = 1.0f;

	#endregion

	//参数初始化
	#region param about init

	private bool m_bControllable                       = true;
	private bool m_bCanJump                            = true;
	private CharacterController m_controller;
	private CollisionFlags m_collisionFlags;
	#endregion

	//移动，跳跃相关
	#region param about jump , move

	private static readonly float normalJumpHeight              = 2.5f;
	public bool m_bHorizontalMove                               = true;
	[SerializeField] private float _runSpeed                    = 14.0f;
	public float m_runSpeed                                     { get { return _runSpeed; } set { _runSpeed = value; } }

	public float m_FlyInSky = 3.0f;                     //飞机飞行模式加速
	public float m_TakeOff = 10.0f;                     //起飞加速
	private float oriSpeed;
	private float m_iniRunSpeed;
	private float m_horizontalSpeed                             = 30.0f;
	private float m_jumpHeight                                  = normalJumpHeight;
	private float m_verticalSpeed                               = 0.0f;
	private float m_fLastJumpTime                               = -1.0f;
	private float m_fJumpRepeatTime                             = 0.01f;
	private float m_gravity                                     = 30.0f;
	public bool m_bIsJumping                                    = false;
	private bool m_bIsJumpingReachApex                          = false;
	private Vector3 m_moveDirection                             = Vector3.zero;
	private ROW_TYPE m_rowType                                  = ROW_TYPE.MIDDLE;
	private ROW_TYPE m_TargetRowType                            = ROW_TYPE.MIDDLE;
	public float MoveLerp                                       = 0.5f; 
	private bool m_bCommandJump                                 = false;
	private static readonly float m_jumpHeightSlider            = 0.3f;
	private bool m_bCommandJumpSlider                           = false;
	private bool bounceFlag                                     = false;
	private float bounceHieght                                  = 0.0f;
	private int turnTipCount                                    = 0;

	#endregion

	//人物变身
	#region param about dash
	public bool m_bDash                                        = false;
	public bool m_bDead                                        = false;
	#endregion

	//人物转向,跳跃动作指令存储
	#region param about action command

	private ROLE_ACTION m_turnAction                           = ROLE_ACTION.ACTION_NONE;
	public ROLE_ACTION m_nextAction                            = ROLE_ACTION.ACTION_NONE;
	private Transform m_MyTransform                            = null;
	private ROLE_ACTION m_moveAction                           = ROLE_ACTION.ACTION_NONE;
	#endregion

	//飞行，坠落相关
	#region param about fly and slide

	private bool m_bFlyToScreen                                = false;
	private bool m_bSlideFromScreen                            = false;
	public bool BeInAir                                        = false;
	public bool beFlying                                       = false;
	public bool BeFlying                                       
	{
		get { return beFlying;}
		set
		{
			beFlying = value;
			if (beFlying)
			{
				m_characterState = CharacterState.Running;
				m_verticalSpeed = 0;               
			}
		}
	}
	public bool BeLanding                                      = false;
	private bool bPlayLandEffect                               = false;
	#endregion

	//死亡相关
	#region param about die
	public bool NPCIsDead                                         = false;
	#endregion

	//攻击相关
	#region param about attack

	private Animation _animation;
	public Animation m_animation
	{
		set
		{
			_animation = value;
			if (_animation != null)
			{
				refreshAnimation();
			}
		}

		get
		{
			return _animation;
		}
	}
	
	[SerializeField] private readonly float attackCD = 0.5f;
	private float attackCDTimer = 0f;
	public bool attackBoss = false;
	public bool IsContinueAttack = false;
	public bool NeedAttack = false;
	private float attackTimer = 0f;
	private int curHeroType;
	private int attactNumber = 2;
	public int CurAttackNum;
	public float AttackSpace = 0.8f;
	
	#endregion

	//子弹时间
	#region param about motion change 子弹时间
	private float slowTimeScale = 0.25f;
	public bool InSlider = false;
	private float timeScaleBak = 1.0f;
	#endregion

	#region param about plan by stupidy
	private float flySpeed = 15.0f;
	private float rollSpeed = 10.0f;
	private float slideSpeed = 4.0f;

	//滑翔
	public GameObject PaperPlaneObj						= null;					//引用
	public GameObject Graphics							= null;
	public Animation PaperPlaneAnim						= null;					//飞机动画
	public Animation PaperStartAnim						= null;					//飞机动画
	public GameObject PlaneParentObj					= null;
	public bool PlaneAnimFlag							= false;
	public GameObject EffectObj							= null;                //获取目录
	[SerializeField] private Collider planeCollider;
	#endregion

	public bool BInBounceState = false;
	public bool BInAccelerateState = false;

	#region param about no click tutorial
	public static bool JumpTutorialFinishFlag     = false;
	public static bool MoveLeftTutorialFinishFlag = false;
	public static bool MoveRightTutorialFinishFlag = false;
	private static System.Action<ROLE_ACTION> hq = null;
	#endregion

	private float heightWhenJump; 

	public bool HaveWeaponInHand = false;

	public void TakeOffSpeed()
	{
		oriSpeed = m_runSpeed;
		m_runSpeed = oriSpeed * m_TakeOff;
	}

	public void ModifyFlySpeed()
	{
		m_runSpeed = oriSpeed * m_FlyInSky;
	}

	public void RestoreSpeed()
	{
		m_runSpeed = oriSpeed;
	}

	[SerializeField] private float passFactorRadius = 0.35f;
	[SerializeField] private float passFactorHeight = 2.0f;
    private float checkTime = 0.10f;
	private float oriRadius;
	private float oriHeight;

	#region param about jump Item

	private UnityEngine.GameObject shoeEffect;
	private UnityEngine.GameObject shoeEffect2;
	private int distance;
	private bool IBDash = false;
	public bool IsJumpShoeTime = false;

	#endregion

	private Animation HardAnim;
    private float m_jokeAnimationSpeed = 1.0f;

    private float lastPosZ;
    private float currentTime;

    public static Dictionary<string, int> tagHitHpMap = new Dictionary<string, int>
    {
        {"FlowerBed", 10},
        {"IndicatorBoard", 10},
        {"CarStill", 10},
        {"CarMoving", 10},
        {"SpilingShort", 10},
        {"SpilingLong", 10},
        {"SpilingShortStatic", 10},
        {"SpilingLongStatic", 10},
        {"SeaObstacle1", 10},
        {"SeaObstacle2", 10},
        {"SeaObstacle3", 10},
        {"SeaObstacle4", 10},
        {"SeaObstacle5", 10},
        {"SeaObstacle6", 10},
        {"SeaObstacle7", 10},
        {"FruitCarStill", 10},
        {"FruitCarMoving", 10},
        {"KejiCarStill", 10},
        {"KejiCarMoving", 10},
        {"Zhenchayan", 10}
    };

    #region param about PK

    public UnityEngine.GameObject AccelerateEffect;
    private bool beforeGameStart = true;

    private Vector3 pkNPCStartPos = new Vector3(0.8f, 15f, -76.5f);
    private Vector3 pkRoleStartPos = new Vector3(-0.8f, 15f, -76.5f);

    #endregion

    #region condition collider settings

    private IDictionary<int, CC> map;

    #endregion 

    #region param about titaning
    private IDictionary<ROLE_ACTION, System.Action<ROLE_ACTION>> actionMap;

    private bool beInLightningState = false;
    private bool beInTitanState = false;
    public float TitanRate = 3.5f;
    private Vector3 oriScale = Vector3.one;
    private float oriRunAnimSpeed = 1f;
    private bool beInSlip = false;
    private bool activeSlipCount = false;
    private float oriTimeScale = 1f;
    [SerializeField] private float slipTimeScaleWhenTitan = 0.08f;
    [SerializeField] private float slipTime = 0.15f;
    private float slipTimer = 0f;
    public bool BeTitaning = false;
    public bool BeDeTitaning = false;
    public float TitaningRate = 5f;
    public float RunSpeedInTitan = 0.5f;
    public bool ActiveRunAnimDelta = false;
    public float RunAnimDeltaSpeed = 10f;
    private SlowDown slowDuwnObj;
    [SerializeField] private float tutorialLength = 25f;
    private float runSpeedBak = -1f;
    public float ShakeFactor = 10;
    [SerializeField] private float minShakeFactor = 2f;
    [SerializeField] private float maxShakeFactor = 10f;
    [SerializeField] private float shakeFactorRate = 10f;
    #endregion

    public static RoleControl m_pIns = null;

    void Awake()
    {
        m_pIns = this;
        m_MyTransform = transform;
        m_moveDirection = m_MyTransform.TransformDirection(Vector3.forward);
        // Caches the CharacterController; every movement, grounding check and collider resize
        // below goes through it, so a missing component only logs a warning here and fails later
        // on first use.
        m_controller = (CharacterController)GetComponent(typeof(CharacterController));
        if (null == m_controller)
        {
            Debug.LogWarning("Missing the Character Controller on the Character");
        }
        // HardAnim is taken from MainPanelLogic during Awake, so MainPanelLogic.m_pIns must
        // already exist when this component wakes.
        HardAnim = MainPanelLogic.m_pIns.HardAnim;
    }

    private void refreshAnimation()
    {
        if (null == m_animation)
        {
            Debug.LogWarning("Missing the Animtion on the Character");
        }
        ContinueAnim();
    }

    private void reset()
    {
        //reset all state
        BeInAir = false;
        BeFlying = false;
        BeLanding = false;
        bPlayLandEffect = false;
    }

    public void Reset()
    {
        SetPlaneCollider(true);
        restoreRunSpeed();
        bounceFlag = false;
        bounceHieght = 0f;
        if (shoeEffect != null)
        {
            Object.Destroy(shoeEffect);
        }
        if (shoeEffect2 != null)
        {
            Object.Destroy(shoeEffect2);
        }
        if (PaperPlaneObj != null)
        {
            destroyPaperPlane();
        }
        if (EffectObj != null)
        {
            Object.Destroy(EffectObj);
        }
        m_runSpeed = m_iniRunSpeed;
        m_verticalSpeed = 0f;
        reset();
        RoleRunLogic.m_pIns.SetEnableSorbCoin(false);
        resetPlayerEulerAngles();
        IBDash = false;
        beforeGameStart = true;
        curHeroType = GameRunningData.m_pIns.CurHeroType;
        m_runAnimationSpeed = HeroManager.Instance.GetHeroInfo(curHeroType).AnimSpeed;
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            m_MyTransform.position = pkRoleStartPos;
            m_rowType = ROW_TYPE.LEFT;
            m_TargetRowType = ROW_TYPE.LEFT;
        }
        else
        {
            m_MyTransform.position = Common.START_POS;
            m_rowType = ROW_TYPE.MIDDLE;
            m_TargetRowType = ROW_TYPE.MIDDLE;
        }
        m_MyTransform.localRotation = Quaternion.identity;
        m_moveDirection = m_MyTransform.TransformDirection(Vector3.forward);
        m_bDead = false;
        m_bDash = false;
        m_bCommandJump = false;
        Shadow.m_pIns.SetRenderEnable(true);
        InitAnim();
        m_turnAction = ROLE_ACTION.ACTION_NONE;
        m_nextAction = ROLE_ACTION.ACTION_NONE;
        HideAcceEff();
        BossViewLogic.m_pIns.RunAwayTipAnimObj.SetActive(false);
        NPCIsDead = false;
        if (BeTitaning)
        {
            BeTitaning = false;
            ResetTitan();
        }
        if (BeDeTitaning)
        {
            BeDeTitaning = false;
            ResetTitan();
        }
        ShakeFactor = minShakeFactor;
        ResetSlip();
        m_gravity = 30f;
        SuitSkillLogic.m_pIns.Reset();
    }

    public void ResetTitan()
    {
        transform.localScale = oriScale;
        m_runAnimationSpeed = oriRunAnimSpeed;
    }

    public void Revive(float _rate = 1f)
    {
        resetPlayerEulerAngles();
        IBDash = false;
        RoleLogic.m_pIns.LogicInfoInit();
        RoleRunLogic.m_pIns.Revive(_rate);
        ResetSlip();
        CreateRoadInfo curRoad = SceneBuilder.m_pIns.GetCurrentRoad();
        m_MyTransform.position = curRoad.m_Obj.transform.position + new Vector3(0f, 0f, -30f);
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            if (m_MyTransform.position.z >= PKRunningLogic.m_pIns.EndPointDis)
            {
                m_MyTransform.position = new Vector3(m_MyTransform.position.x, m_MyTransform.position.y, PKRunningLogic.m_pIns.EndPointDis - 50f);
            }
        }

        //向下检测落脚点
        Ray downRay = new Ray(new Vector3(m_MyTransform.position.x, 10f, m_MyTransform.position.z), new Vector3(0f, -1f, 0f));
        RaycastHit hitInfo;
        bool bHit = Physics.Raycast(downRay, out hitInfo, 20f);
        string hitTag = bHit ? hitInfo.collider.gameObject.tag : string.Empty;
        bool bOnRoad = false;
        if (hitTag.StartsWith(CommonStr.Instance.BridgeStr) || hitTag.Contains(CommonStr.Instance.CarStr) || hitTag.StartsWith(CommonStr.Instance.MuQiaoStr))
        {
            bOnRoad = true;
        }
        else if (hitTag.StartsWith("RoadTrans"))
        {
            bOnRoad = true;
            ConditionController.m_pIns.SetPortalCondition();
        }
        else if (hitTag.StartsWith("RoadHighStraight"))
        {
            bOnRoad = true;
            ConditionController.m_pIns.SetSeaCondition();
        }
        else if (hitTag.StartsWith("Road"))
        {
            bOnRoad = true;
        }
        else if (hitTag.StartsWith("BeachRoad"))
        {
            bOnRoad = true;
        }
        else if (hitTag.StartsWith("SnowRoad"))
        {
            bOnRoad = true;
        }
        else if (bHit)
        {
            hitInfo.collider.gameObject.SetActive(false);
        }

        m_MyTransform.position = m_MyTransform.position.SetY(0f);
        if (bOnRoad && bHit)
        {
            m_MyTransform.position = new Vector3(m_MyTransform.position.x, hitInfo.point.y, m_MyTransform.position.z);
        }

        RoadID roadID = curRoad.m_ID;
        RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(roadID);
        m_TargetRowType = ROW_TYPE.MIDDLE;
        m_MyTransform.position += new Vector3(0f, Common.CorrectHeight(info.m_shapeType), 0f);
        m_bDead = false;
        m_bDash = false;
        m_bCommandJump = false;
        m_verticalSpeed = 0f;
        m_bIsJumping = false;
        Shadow.m_pIns.SetRenderEnable(true);
        m_characterState = CharacterState.Running;
        m_animation.Play("run");
        m_turnAction = ROLE_ACTION.ACTION_NONE;
        m_nextAction = ROLE_ACTION.ACTION_NONE;
        PauseAnim();
        if (BossLogicManager.m_pIns.CurBossLogic != null)
        {
            BossLogicManager.m_pIns.CurBossLogic.Revive();
            if (BossLogicManager.m_pIns.CurBossLogic.BStatus != BossLogic.BossStatus.Dead && BossLogicManager.m_pIns.CurBossLogic.BStatus != BossLogic.BossStatus.Dismiss)
            {
                BossLogicManager.m_pIns.transform.position = m_MyTransform.position + new Vector3(0f, 1.2f, 60f);
            }
        }
    }

    public void CallUpdate()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        // These three time and scale effects advance before the pause-sensitive game logic, but
        // after the pause check, so they freeze while the game is paused.
        slipCount();
        titaning();
        deTitaning();

        //检查人物是否死亡
        if (!NPCIsDead)
        {
            UpdateIsDead();
        }
        else
        {
			return;
        }

        if (!m_bControllable || m_bDead)
        {
            return;
        }

        //如果没有腾空或者正在着陆向下移动
        if (BeLanding || !BeInAir)
        {
            ApplyGravity();
        }

        if (!BeInAir)
        {
            ApplyJumping();
        }

        if (IsGrounded() && BeLanding)
        {
            if (transform.position.y < SceneBuilder4Plane.SkyHeight - 5f)        //降落结束
            {
                FlyControl.m_pIns.LandFinish();
                destroyPaperPlane();
                bPlayLandEffect = false;
            }
        }

        if (!bPlayLandEffect && BeLanding)
        {
            if (transform.position.y < SceneBuilder4Plane.SkyHeight - 10f)

            {
                bPlayLandEffect = true;
                playLandEffect();
            }
        }
        Vector3 lastPos = m_MyTransform.position;

        if (BeInAir && !BeFlying && !BeLanding)
        {
            // On a glider that is neither flying nor landing, vertical motion is zeroed every
            // frame so the character keeps a fixed height.
            m_moveDirection.y = 0f;
            m_verticalSpeed = 0.0f;
        }

        // Calculate actual motion
        Vector3 movement = m_moveDirection * m_runSpeed * SpeedManager.m_pIns.speed + new Vector3(0f, m_verticalSpeed, 0f);
        // Scaling by deltaTime here means UpdateHorizontalMove receives a per-frame displacement,
        // not a velocity.
        movement *= Time.deltaTime;
        //更新横移
        movement = UpdateHorizontalMove(movement);

        Vector3 movementEx = movement;
        movementEx.y = 0f;
        // Distance counts only horizontal travel, so jumps and falls do not add to the run length.
        RoleRunLogic.m_pIns.CurStatisticsInfo.Length += movementEx.magnitude;

        #region 更新PK进度条

        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            PKProgressbar.m_pIns.UpdateRolePos(transform.position);
			 
            if (m_bDash)
                PKProgressbar.m_pIns.UpdateRoleState(PKStatus.Dashing);
            
            if (PKProgressbar.m_pIns.RoleInfo.CurStatus == PKStatus.Dashing && !m_bDash)
            {
                PKProgressbar.m_pIns.UpdateRoleState(PKStatus.Running);
            }
        }

        #endregion


        if (!BeInAir)
        {
            if (TutorialManager.m_pIns.m_Enable)
            {
                if (TutorialManager.m_pIns.GetEnableDeathAppear())
                {
                    BossLogicManager.m_pIns.UpdateDistanceShow(movementEx.magnitude);
                }
            }
            else
            {
                BossLogicManager.m_pIns.UpdateDistanceShow(movementEx.magnitude);
            }
        }

        if (BeInAir && !BeFlying && !BeLanding)
        {
            TimeCounterInAir += Time.deltaTime;
            DistanceInAir += movementEx.magnitude;
        }
        GameUIController.m_pIns.UpdateGameNumberDisplay();

        // Move the controller
        m_collisionFlags = m_controller.Move(movement);

        Vector3 currPos = m_MyTransform.position;

        // Turn points are tested from the position before the move to the position after it, so a
        // fast frame that jumps past a turn area is still caught.
        ReachTurnPoint(lastPos);
        if (BeInAir && !BeLanding)
            ReachTurnPoint4Plane(lastPos,currPos);
        //跟踪周围物体情况
        CheckTutorialEvent(lastPos);

        //修正人物和车道中线的误差
        correct();

        // 如果速度不为0，且当前位置与上一帧位置（z轴）很近，则说明没有前进，判定为撞墙
        checkRoleIsStuck();

        //检查是否检测boss攻击
        if (BossLogicManager.m_pIns.CurBossLogic != null && (BossLogicManager.m_pIns.CurBossLogic.BStatus == BossLogic.BossStatus.NormalAppear))
        {
            if ((m_characterState == CharacterState.Running || m_characterState == CharacterState.Attacking))
            {
                // The boss auto-attack waits until attackCDTimer reaches attackCD (0.5 s);
                // attackCmd resets the timer to 0, so at least that long passes between boss
                // attacks.
                if (attackCDTimer >= attackCD)
                {
                    if (m_rowType == DeathControl.m_pIns.CurRunWay)
                    {
                        // A boss attack is a single hit; ContinueAttack2 compares against
                        // attactNumber, and the normal value of 2 is only restored when the attack
                        // is not against the boss.
                        attactNumber = 1;
                        attackBoss = true;
                        DispatchCommand(ROLE_ACTION.ACTION_ATTACK);
                    }
                }
                else
                {
                    attackCDTimer += Time.deltaTime;
                }
            }
        }

        if (TutorialManager.m_pIns.m_Enable)
        {
            if (TutorialDialogManager.m_pIns.FinishKeyNode() && !TutorialManager.m_pIns.IsBossTutorial())
            {
                // The upgrade dialog opens once the runner is 3 units past the finish line;
                // PauseGame stops CallUpdate, so it fires once rather than on every frame.
                if (transform.position.z > TutorialDialogManager.FinishLinePosZ+3f)
                {
                    GameUIController.m_pIns.PauseGame(true);
                    TutorialDialogManager.m_pIns.TutorialDialogLogic(13);
                    GameRunningData.m_pIns.m_bIsTutorialUpgrade = true;

                    SoundPlayerController.m_pIns.PlaySoundByName("Wangshu_", "Teach_3");

                    SoundController.m_pIns.PlaySoundByName("LevelUp");
                    GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE);
                    // Layer 13 is used so the effect is drawn by the camera it is parented to; it
                    // sits 1 unit in front of that camera and is destroyed after 1 s.
                    effect.layer = 13;
                    effect.transform.parent = CameraController.m_pIns.MainCamera.gameObject.transform;
                    effect.transform.localPosition = new Vector3(0f, 0f, 1f);
                    Object.Destroy(effect, 1f);
                }
            }
        }
    }

    public float TimeCounterInAir
    {
        get;
        private set;
    }

    public float DistanceInAir
    {
        get;
        private set;
    }
    public void ResetDataInAir()
    {
        TimeCounterInAir = 0f;
        DistanceInAir = 0f;
    }

    private bool hitCarComputeWhetherDeath(int _damage)
    {
        if (RoleRunLogic.m_pIns.WhetherDeath(_damage))
        {
            return true;
        }
        return false;
    }

    void Update()
    {
        Singleton<ServerTimeManager>.Instance.Tick();
        if (m_bFlyToScreen)
        {
            flyToScreen();
        }
        else if (m_bSlideFromScreen)
        {
            slideFromScreen();
        }

        if (m_bFlyToScreen || m_bSlideFromScreen)
        {
            if (m_bDash)
            {
                resetPlayerEulerAngles();
            }
        }

        doUpdate();

        if (m_animation != null && !m_animation.isPlaying && m_characterState != CharacterState.Jumping && !m_bSlideFromScreen)
        {
            playRunAnim();
        }

        if (IsContinueAttack)
        {
            attackTimer += Time.deltaTime;
        }
    }

    private void doUpdate()
    {
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
        {
            if (!CameraFocus.GameStartTruly)
            {
                playAnimBeforeStart();
            }
            else if (beforeGameStart)
            {
                playRunAnim();
                SceneStartObj.m_pIns.CreateStartCoins();
                beforeGameStart = false;
            }
        }
    }

    private void ApplyGravity()
    {
        if (!m_bControllable)
        {
            return;
        }

        if (m_bIsJumping && !m_bIsJumpingReachApex && m_verticalSpeed <= 0.0f)
        {
            m_bIsJumpingReachApex = true;
            DidJumpReachApex();
        }

        if (IsGrounded())
        {
            m_verticalSpeed = 0.0f;
        }
        else
        {
            m_verticalSpeed -= m_gravity * Time.deltaTime;
        }
    }

    private void ApplyJumping()
    {
        // m_fJumpRepeatTime (0.01 s) keeps a new jump, or a landing, from being handled in the
        // same frame the previous jump started, while the collision flags still report the
        // character as grounded.
        if (m_fLastJumpTime + m_fJumpRepeatTime > Time.time)
        {
            return;
        }

        if (IsGrounded())
        {
            // heightWhenJump is recorded every grounded frame, so GetRoleHeight returns the
            // take-off height for the whole of a jump.
            heightWhenJump = transform.position.y;
            //落地
            if (m_characterState == CharacterState.Jumping)
            {
                m_verticalSpeed = 0.0f;
                m_bIsJumping = false;
                InitAnim();
                GameObject landEffect = PrefabInterface.m_pIns.PlayEffectOneShot(1, m_MyTransform.position);
                landEffect.transform.parent = m_MyTransform;
                landEffect.transform.localPosition -= new Vector3(0f, 0f, 0.2f);
                if (IsJumpShoeTime)
                {
                    if (shoeEffect == null)
                    {
                        Debug.LogError("jumpShoeEffect is null !!!");
                    }
                    else
                    {
                        shoeEffect.SetActive(false);
                        if (!MainPanelLogic.m_pIns.SuperReviveFlag)
                        {
                            RoleRunLogic.m_pIns.SetEnableSorbCoin(false);
                        }
                    }
                }
                // After a jump lands, gravity stays at 20 rather than the starting 30 until Reset
                // or ChangeRoleGravity changes it; acceDownCmd's 100 is also replaced here on
                // landing.
                m_gravity = 20f;
            }

            // A lane-change hop takes priority over a normal jump queued in the same frame,
            // because the normal jump is skipped whenever m_bCommandJumpSlider is set.
            if (m_bCanJump && m_bCommandJump && !m_bCommandJumpSlider)
            {
                m_verticalSpeed = Common.CalculateJumpVerticalSpeed(m_jumpHeight, m_gravity);
                DidJump();
            }

            if (bounceFlag)
            {
                // A bounce is applied after a possible normal jump, so if both are requested in
                // the same frame the bounce height overwrites the jump speed.
                m_verticalSpeed = Common.CalculateJumpVerticalSpeed(bounceHieght, m_gravity);
                didBounce();
            }

            if (m_bCommandJumpSlider)
            {
                // The lane-change hop is only 0.3 high; didJumpSlider leaves m_bIsJumping false,
                // so playLeftSliderAnim and playRightSliderAnim can still run while it is in the
                // air.
                m_verticalSpeed = Common.CalculateJumpVerticalSpeed(m_jumpHeightSlider, m_gravity);
                didJumpSlider();
            }
        }
    }

    public float GetTimeLength(float _height)
    {
        bounceHieght = _height;
        // This returns the time to reach the apex for a jump of the given height, which is v/g; it
        // also stores the height that the next ActiveJump bounce will use.
        return Common.CalculateJumpVerticalSpeed(_height, m_gravity) / m_gravity;
    }

    public void ActiveJump()
    {
        bounceFlag = true;
    }

    private void didBounce()
    {
        if (IsJumpShoeTime)
        {
            if (shoeEffect == null)
            {
                Debug.LogError("jumpShoeEffect is null !!!");
            }
            else
            {
                shoeEffect.SetActive(true);
            }
        }
        m_bIsJumping = false;
        m_bIsJumpingReachApex = false;
        m_bCommandJump = false;
        m_bCommandJumpSlider = false;
        m_characterState = CharacterState.Jumping;
        ImmeCollectWeapon();
        string jumpAnimName = HeroManager.Instance.GetHeroInfo(curHeroType).GetJumpAnimName();
        m_animation[jumpAnimName].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
        m_animation[jumpAnimName].wrapMode = WrapMode.Once;
        m_animation.CrossFade(jumpAnimName);
        RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKilling = false;
        bounceFlag = false;
        bounceHieght = 0f;
    }

    private void didJumpSlider()
    {
        m_bIsJumping = false;
        m_bIsJumpingReachApex = false;
        m_fLastJumpTime = Time.time;
        m_bCommandJump = false;
        m_bCommandJumpSlider = false;
        m_characterState = CharacterState.Jumping;
        RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKilling = false;
    }

    private void DidJumpReachApex()
    {
    }

    private void DidJump()
    {
        if (IsJumpShoeTime)
        {
            if (shoeEffect == null)
            {
                Debug.LogError("jumpShoeEffect is null !!!");
            }
            else
            {
                shoeEffect.SetActive(true);
            }
        }
        m_bIsJumping = true;
        m_bIsJumpingReachApex = false;
        m_fLastJumpTime = Time.time;
        m_bCommandJump = false;
        m_bCommandJumpSlider = false;
        m_characterState = CharacterState.Jumping;
        ImmeCollectWeapon();
        string jumpAnimName = HeroManager.Instance.GetHeroInfo(curHeroType).GetJumpAnimName();
        m_animation[jumpAnimName].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
        m_animation[jumpAnimName].wrapMode = WrapMode.Once;
        m_animation.CrossFade(jumpAnimName);
        RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKilling = false;
    }

    private void CheckTutorialEvent(Vector3 lastPos)
    {
        if (!TutorialManager.m_pIns.m_Enable)
        {
            return;
        }
        tutorialUpdate();

        if (null == SceneBuilder.m_pIns)
        {
            return;
        }

        Transform roadTransform = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
        Vector3 localPos = roadTransform.InverseTransformPoint(m_MyTransform.position);
        Vector3 lastLocalPos = roadTransform.InverseTransformPoint(lastPos);

        RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
        if (info == null)
        {
            return;
        }

        if (info.ReachObjectDistanceFromTurnPoint(lastLocalPos, localPos, 60f))
        {
            turnTipCount++;
            if (turnTipCount == 1 || turnTipCount == 3 || TutorialDialogManager.m_pIns.DialogIndex == TutorialDialogManager.m_pIns.TutorialKeyNode)
            {
                TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_LEFT);
            }
            else if (turnTipCount == 2 || turnTipCount == 4 || TutorialDialogManager.m_pIns.DialogIndex == TutorialDialogManager.m_pIns.TutorialKeyNode)
            {
                TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_RIGHT);
            }
        }
        else if (info.ReachObjectDistanceFromBlocks(lastLocalPos, localPos, 60f))
        {
            TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_UP);
        }
    }


    private bool ReachTurnPoint4Plane(Vector3 lastPos,Vector3 oriPos)
    {
        if (null == SceneBuilder.m_pIns)
        {
            return false;
        }
     
        Transform roadTransform = SceneBuilder.m_pIns.PlaneSceneBuilder.m_CurrentRoad.m_Obj.transform;
        Vector3 localPos = roadTransform.InverseTransformPoint(oriPos);
        Vector3 lastLocalPos = roadTransform.InverseTransformPoint(lastPos);

        RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.PlaneSceneBuilder.m_CurrentRoad.m_ID);
     
        if (info == null)
        {
            Debug.LogError("info == null");
            return false;
        }
        if (info.BPassTurnArea(lastLocalPos, localPos))
        {
        }
        else
        {
            if (info.BInTurnArea(localPos) == false)
            {
                return false;
            }
        }
        SceneBuilder.m_pIns.PlaneSceneBuilder.MoveToDirection(m_turnAction);
         
        return true;
    }

    /// <summary>
    /// 播放飞机奔跑动画
    /// 砸城楼
    /// </summary>
    public void PlaneAnim(bool _state)
    {
        PlaneAnimFlag = _state;
        if (m_animation == null)
        {
            return;
        }
        if (_state)
        {
            PaperPlaneObj.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
            PaperPlaneObj.transform.localEulerAngles = new Vector3(0, 90, 0);
            PaperPlaneObj.transform.parent = RoleLogic.m_pIns.transform;
            PaperPlaneObj.transform.localPosition = HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).PlanePos;

            RoleLogic.m_pIns.m_CurrentAnimEvent.transform.parent = PaperPlaneObj.transform.GetChild(0);

            PaperPlaneAnim.Play("run");

            EffectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PAPERPLANE_INAIR);
            EffectObj.transform.parent = PaperPlaneObj.transform.GetChild(0);
            EffectObj.transform.localPosition = new Vector3(0, 0, -0.55f);

            m_animation["Plane"].speed = m_runAnimationSpeed * m_animSpeedRatio;
            m_animation["Plane"].wrapMode = WrapMode.Loop;
            m_animation.Play("Plane");
        }
        else
        {
            InitAnim();
        }
    }

    public bool IsGrounded()
    {
        // Only the last Move's CollidedBelow flag counts; standing still without calling Move
        // leaves the old value in place.
        return (m_collisionFlags & CollisionFlags.CollidedBelow) != 0;
    }

    public void SetPlaneCollider(bool _state)
    {
        planeCollider.enabled = _state;
    }

    public float GetRoleHeight()
    {
        if (m_characterState == CharacterState.Running)
        {
            return transform.position.y;
        }
        else
        {
            return heightWhenJump;
        }
    }

    public ROW_TYPE GetCurRowType()
    {
        return m_rowType;
    }


    /// <summary>
    /// 修正车道中线
    /// </summary>
	private void correct()
    {
        if (InSlider)
        {
            return;
        }

        // When sideways contact is the only collision flag, snapping back to the lane would push
        // into the obstacle, so correction is skipped that frame.
        if (m_collisionFlags == CollisionFlags.CollidedSides)
        {
            return;
        }

        if (m_rowType == ROW_TYPE.LEFT)
        {
            // Within 0.00001 of the lane center the x value is snapped exactly; otherwise it eases
            // in with smothMove at 5 × deltaTime per frame.
            if (Mathf.Abs(transform.position.x - (-2)) > deltaCondition)
            {
                smothMove(-2);
            }
            else
            {
                transform.position = transform.position.SetX(-2);
            }
        }
        else if (m_rowType == ROW_TYPE.RIGHT)
        {
            if (Mathf.Abs(transform.position.x - 2) > deltaCondition)
            {
                smothMove(2);
            }
            else
            {
                transform.position = transform.position.SetX(2);
            }
        }
        else
        {
            if (Mathf.Abs(transform.position.x - 0) > deltaCondition)
            {
                smothMove(0);
            }
            else
            {
                transform.position = transform.position.SetX(0);
            }
        }
    }

    private void smothMove(float _x)
    {
        float smoth = 5f;
        Vector3 _targetPos = new Vector3(_x, transform.position.y, transform.position.z);
        // This is frame-dependent easing: at 60 fps each frame closes about 8% of the remaining
        // gap, so it approaches the target but never quite reaches it.
        transform.position = Vector3.Lerp(transform.position, _targetPos, Time.deltaTime * smoth);
    }

    public void ChangeRoleGravity(float _gra)
    {
        m_gravity = _gra;
    }

    private float deltaCondition = 0.00001f;
    private bool ReachTurnPoint(Vector3 lastPos)
    {
        if (null == SceneBuilder.m_pIns)
        {
            return false;
        }

        Transform roadTransform = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
        Vector3 localPos = roadTransform.InverseTransformPoint(m_MyTransform.position);
        Vector3 lastLocalPos = roadTransform.InverseTransformPoint(lastPos);

        RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
        if (info == null)
        {
            return false;
        }
        // If the last step jumped over the turn area, the position is pulled back to the area's
        // center so the turn happens at the right place.
        if (info.BPassTurnArea(lastLocalPos, localPos))             
        {
            localPos = info.GetTurnAreaCenter(localPos);         
        }
        else
        {
            if (info.BInTurnArea(localPos) == false)
            {
                return false;
            }
        }

        m_MyTransform.position = roadTransform.TransformPoint(localPos);
        if (info.m_type == RoadType.ROAD_LEFT)
        {
            m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
        }
        else if (info.m_type == RoadType.ROAD_RIGHT)
        {
            m_turnAction = ROLE_ACTION.ACTION_TURN_RIGHT;
        }
        else if (info.m_type == RoadType.ROAD_BOTH_TURN)
        {
            // On a road that allows both turns the direction is chosen at random with equal odds,
            // whatever the player asked for; unknown road types default to a left turn.
            int action = UnityEngine.Random.Range(0, 2);
            if (action == 0)
                m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
            else
                m_turnAction = ROLE_ACTION.ACTION_TURN_RIGHT;
        }
        else
        {
            m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
        }

        if(!BeInAir)
            DeathControl.m_pIns.m_HeroSyncDeathTurning = true;

        // The angle is always 0, so the turn only changes m_moveDirection through the current
        // forward vector; the scene is rotated by MoveToDirection instead of the character.
        float _angle = 0;

        SceneBuilder.m_pIns.MoveToDirection(m_turnAction);


        Quaternion q = Quaternion.AngleAxis(_angle, Vector3.up);
        gameObject.transform.localRotation *= q;

        m_moveDirection = m_MyTransform.forward;

        m_turnAction = ROLE_ACTION.ACTION_NONE;
        return true;
    }

    Vector3 UpdateHorizontalMove(Vector3 move)
    {
        // The A and D keys nudge the character 0.05 per frame and override lane movement
        // completely for that frame.
        if (Input.GetKey(KeyCode.A))
        {
            move -= m_MyTransform.right * 0.05f;
            return move;
        }
        if (Input.GetKey(KeyCode.D))
        {
            move += m_MyTransform.right * 0.05f;
            return move;
        }

        if (!m_bHorizontalMove)
        {
            return move;
        }

        switch (m_TargetRowType)
        {
            case ROW_TYPE.LEFT:
                {
                    if (m_MyTransform.position.x > -2)
                    {
                        Vector3 shift = m_MyTransform.right * m_horizontalSpeed * Time.deltaTime;
                        // This clamps the last step so x lands exactly on -2: the shift becomes 2
                        // + x, so for example x = -1.8 gives a shift of 0.2.
                        if (m_MyTransform.position.x - shift.x < -2)
                        {
                            shift.x = 2 + m_MyTransform.position.x;
                            m_rowType = ROW_TYPE.LEFT;
                            m_moveAction = ROLE_ACTION.ACTION_NONE;
                        }

                        Vector3 targetMove = move - shift;
                        // Only x is blended toward the target by MoveLerp (0.5), so half the lane
                        // shift is applied each frame; y and z come unchanged from the target.
                        Vector3 changeMove = Vector3.Lerp(move, targetMove, MoveLerp);
                        move = new Vector3(changeMove.x, targetMove.y, targetMove.z);
                    }
                    else
                    {
                        m_rowType = ROW_TYPE.LEFT;
                        m_moveAction = ROLE_ACTION.ACTION_NONE;
                    }
                }
                break;
            case ROW_TYPE.RIGHT:
                {
                    if (m_MyTransform.position.x < 2)
                    {
                        Vector3 shift = m_MyTransform.right * m_horizontalSpeed * Time.deltaTime;
                        if (m_MyTransform.position.x + shift.x > 2)
                        {
                            shift.x = 2 - m_MyTransform.position.x;
                            m_rowType = ROW_TYPE.RIGHT;
                            m_moveAction = ROLE_ACTION.ACTION_NONE;
                        }
                        Vector3 targetMove = move + shift;
                        Vector3 changeMove = Vector3.Lerp(move, targetMove, MoveLerp);
                        move = new Vector3(changeMove.x, targetMove.y, targetMove.z);
                    }
                    else
                    {
                        m_rowType = ROW_TYPE.RIGHT;
                        m_moveAction = ROLE_ACTION.ACTION_NONE;
                    }
                }
                break;
            case ROW_TYPE.MIDDLE:
                {
                    // Moving to the middle needs the lane the character is leaving to decide the
                    // direction; if m_rowType already matches, the lane is simply settled.
                    if (m_MyTransform.position.x > 0 && m_rowType == ROW_TYPE.RIGHT)
                    {
                        Vector3 shift = m_MyTransform.right * m_horizontalSpeed * Time.deltaTime;
                        if (m_MyTransform.position.x - shift.x < 0)
                        {
                            shift.x = -0 + m_MyTransform.position.x;
                            m_rowType = ROW_TYPE.MIDDLE;
                            m_moveAction = ROLE_ACTION.ACTION_NONE;
                        }
                        Vector3 targetMove = move - shift;
                        Vector3 changeMove = Vector3.Lerp(move, targetMove, MoveLerp);
                        move = new Vector3(changeMove.x, targetMove.y, targetMove.z);
                    }
                    else if (m_MyTransform.position.x < 0 && m_rowType == ROW_TYPE.LEFT)
                    {
                        Vector3 shift = m_MyTransform.right * m_horizontalSpeed * Time.deltaTime;
                        if (m_MyTransform.position.x + shift.x > 0)
                        {
                            shift.x = 0 - m_MyTransform.position.x;
                            m_rowType = ROW_TYPE.MIDDLE;
                            m_moveAction = ROLE_ACTION.ACTION_NONE;
                        }
                        Vector3 targetMove = move + shift;
                        Vector3 changeMove = Vector3.Lerp(move, targetMove, MoveLerp);
                        move = new Vector3(changeMove.x, targetMove.y, targetMove.z);
                    }
                    else
                    {
                        m_rowType = ROW_TYPE.MIDDLE;
                        m_moveAction = ROLE_ACTION.ACTION_NONE;
                    }
                }
                break;
        }
        return move; ;
    }

    //处理指令系统
    public void DispatchCommand(ROLE_ACTION act)
    {
        if (m_bDead)
        {
            return;
        }

        // Giant mode drops jump and attack commands before they reach the mirror step or the
        // handlers.
        if(beInTitanState)
        {
            if(act == ROLE_ACTION.ACTION_ATTACK || act == ROLE_ACTION.ACTION_JUMP)
            {
                return;
            }
        }

        // While mud is being erased every command is dropped, including turns.
        if(MudTrpLogic.m_pIns.StartEraseMud)
        {
            return;
        }

        // In lightning or giant mode, left and right are swapped before dispatch, so the lane
        // controls are mirrored for the whole effect.
        if(beInLightningState || beInTitanState)
        {
            if (act == ROLE_ACTION.ACTION_MOVE_LEFT)
            {
                act = ROLE_ACTION.ACTION_MOVE_RIGHT;
            }
            else if(act == ROLE_ACTION.ACTION_MOVE_RIGHT)
            {
                act = ROLE_ACTION.ACTION_MOVE_LEFT;
            }
        }

        // Actions with no entry in actionMap fall back to an empty handler, so an unmapped
        // ROLE_ACTION is silently ignored instead of throwing.
        actionMap.GetValueByKey(act, _act => { })(act);
    }

    void Start()
    {
        oriSpeed = m_runSpeed;
        m_iniRunSpeed = m_runSpeed;
        
        // actionMap is built in Start, so DispatchCommand called before Start would fail on a null
        // map.
        actionMap = new Dictionary<ROLE_ACTION, System.Action<ROLE_ACTION>>
        {
            {ROLE_ACTION.ACTION_JUMP, (ROLE_ACTION act) => jumpCmd(act)},
            {ROLE_ACTION.ACTION_TURN_LEFT, (ROLE_ACTION act) => turnCmd(act)},
            {ROLE_ACTION.ACTION_TURN_RIGHT, (ROLE_ACTION act) => turnCmd(act)},
            {ROLE_ACTION.ACTION_ATTACK, (ROLE_ACTION act) => attackCmd(act)},
            {ROLE_ACTION.ACTION_MOVE_LEFT, (ROLE_ACTION act) => MoveCmd(act)},
            {ROLE_ACTION.ACTION_MOVE_RIGHT, (ROLE_ACTION act) => MoveCmd(act)},
            {ROLE_ACTION.ACTION_DOWN, (ROLE_ACTION act) => acceDownCmd(act)}
        };

        // The original capsule size is kept so passCheck and InitPassLogic can go back to it after
        // the near-miss shrink.
        oriHeight = m_controller.height;
        oriRadius = m_controller.radius;
        InitPassLogic();
        
        ShakeFactor = minShakeFactor;
    }

    public string LanternActivityUrl
    {
        get;
        private set;
    }

    public void SetCurHeroType(int _curHeroType)
    {
        curHeroType = _curHeroType;
    }

    public void ImmeCollectWeapon()
    {
        if (HaveWeaponInHand)
        {
            CurHero.immediatelyCollect();
            HaveWeaponInHand = false;
        }
    }

    private bool canSlider(Vector3 _direction)
    {
        Ray toSliderRay = new Ray(m_MyTransform.position + new Vector3(0f, 0.4f, 1f), _direction);
        // The ray starts 0.4 up and 1 ahead of the character, so it checks the lane beside the
        // character slightly forward of its position.
        RaycastHit[] hits = Physics.RaycastAll(toSliderRay, 2f);
        foreach (RaycastHit hh in hits)
        {
            string tag = hh.collider.gameObject.tag;
            if (tag.Contains(CommonStr.Instance.CarStr) || tag.StartsWith(CommonStr.Instance.BridgeStr)
                || tag.StartsWith(CommonStr.Instance.MuQiaoStr))
            {
                return true;
            }
        }
        return false;
    }

    void MoveCmd(ROLE_ACTION action)
    {
        RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
        if (info == null)
        {
            return;
        }
      
        // While the tutorial's key node is finished, none of the tutorial gates apply; otherwise a
        // pending left or right lesson accepts only its own direction and a pending jump lesson
        // blocks all lane changes.
        if (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.FinishKeyNode())
        {
        }
        else
        {
            if(TutorialSwitchRoad.LeftTutorialFlag && !MoveLeftTutorialFinishFlag)
            {
                if (action == ROLE_ACTION.ACTION_MOVE_LEFT)
                {
                    TutorialSwitchRoad.LeftTutorialFlag = false;
                    MoveLeftTutorialFinishFlag = true;
                    restoreRunSpeed();
                }
                else
                {
                    return;
                }
            }
            else if (TutorialSwitchRoad.RightTutorialFlag && !MoveRightTutorialFinishFlag)
            {
                if (action == ROLE_ACTION.ACTION_MOVE_RIGHT)
                {
                    TutorialSwitchRoad.RightTutorialFlag = false;
                    MoveRightTutorialFinishFlag = true;
                    restoreRunSpeed();
                }
                else
                {
                    return;
                }
            }
            else if (TutorialJump.JumpTutorialFlag && !JumpTutorialFinishFlag)
            {
                return;
            }

            if (TutorialManager.m_pIns.m_Enable && !MoveLeftTutorialFinishFlag)
            {
                if(action == ROLE_ACTION.ACTION_MOVE_LEFT)
                {
                    return;
                }
            }
            if (TutorialManager.m_pIns.m_Enable && !MoveRightTutorialFinishFlag)
            {
                if (action == ROLE_ACTION.ACTION_MOVE_RIGHT)
                {
                    return;
                }
            }

        }

      
        // Only one lane change at a time: m_moveAction stays set until UpdateHorizontalMove
        // reaches the target lane and clears it.
        if (m_moveAction != ROLE_ACTION.ACTION_NONE)
        {
            return;
        }

        ImmeCollectWeapon();

		m_moveAction = action;
        // A move into the wall from an outer lane still sets m_moveAction, but the target lane is
        // not changed, so UpdateHorizontalMove clears the action on the next frame.
        if ((m_rowType == ROW_TYPE.LEFT && action == ROLE_ACTION.ACTION_MOVE_LEFT) ||
            (m_rowType == ROW_TYPE.RIGHT && action == ROLE_ACTION.ACTION_MOVE_RIGHT))
        {
            return;
        }

        switch (m_rowType)
        {
            case ROW_TYPE.LEFT:
                // The raycast in canSlider finds cars or bridges alongside within 2 units; when
                // one is found the lane change is refused.
                if (!canSlider(new Vector3(1f, 0f, 0f)))
                {
                    m_TargetRowType = ROW_TYPE.MIDDLE;
                    playRightSliderAnim();
                }
                break;
            case ROW_TYPE.RIGHT:
                if (!canSlider(new Vector3(-1f, 0f, 0f)))
                {
                    m_TargetRowType = ROW_TYPE.MIDDLE;
                    playLeftSliderAnim();
                }
                break;
            case ROW_TYPE.MIDDLE:
                {
                    if (m_moveAction == ROLE_ACTION.ACTION_MOVE_LEFT)
                    {
                        if (!canSlider(new Vector3(-1f, 0f, 0f)))
                        {
                            m_TargetRowType = ROW_TYPE.LEFT;
                            playLeftSliderAnim();
                        }

                    }
                    else
                    {
                        if (!canSlider(new Vector3(1f, 0f, 0f)))
                        {
                            m_TargetRowType = ROW_TYPE.RIGHT;
                            playRightSliderAnim();
                        }
                    }
                }
                break;
        }

        if (IsGrounded() && m_characterState != CharacterState.Jumping)
        {
            heightWhenJump = transform.position.y;
        }
    }

    private void acceDownCmd(ROLE_ACTION action)
    {
        if (!m_bIsJumping || BInBounceState)
        {
            return;
        }

        m_verticalSpeed = 0.0f;
        m_gravity = 100.0f;
    }

	//向左换道
    private void playLeftSliderAnim()
    {
        #region PlaneAnim

        if (PlaneAnimFlag)
            return;

        #endregion

        // A real jump blocks lane-change animations unless a lane-change hop is already in
        // progress.
        if (m_bIsJumping && !InSlider)
        {
            return;
        }
		
        if (m_characterState != CharacterState.Jumping)
        {
            m_bCommandJumpSlider = true;
        }
        // If a lane-change animation is already playing, the run animation is restored first
        // (which clears InSlider and m_bIsJumping) and the call is made again, so the new change
        // starts cleanly; the recursion stops after one level because the run animation is now the
        // one playing.
        if (m_animation.IsPlaying("Jump2RightAnim") || m_animation.IsPlaying("Jump2LeftAnim"))
        {
            playRunAnim();
            playLeftSliderAnim();
            return;
        }
        if (IsGrounded())
        {
            InSlider = true;
        }
        m_animation["Jump2LeftAnim"].speed = m_runAnimationSpeed * m_animSliderSpeedRatio;
        m_animation["Jump2LeftAnim"].wrapMode = WrapMode.Once;
        m_animation.Play("Jump2LeftAnim");

        SoundController.m_pIns.PlaySoundByName("JumpToOtherRoad");

        if (BeInAir)
        {
            // On the glider no animation-end event returns to running, so the run animation is
            // scheduled after the clip length divided by playback speed.
            Invoke("playRunAnim", m_animation["Jump2LeftAnim"].length / (m_runAnimationSpeed * m_animSliderSpeedRatio));
        }
    }

	//向右换道
    private void playRightSliderAnim()
    {
        #region PlaneAnim

        if (PlaneAnimFlag)
            return;

        #endregion
		
        if (m_bIsJumping && !InSlider)
        {
            return;
        }
		
        if (m_characterState != CharacterState.Jumping)
        {
            m_bCommandJumpSlider = true;
        }
        if (m_animation.IsPlaying("Jump2LeftAnim") || m_animation.IsPlaying("Jump2RightAnim"))
        {
            playRunAnim();
            playRightSliderAnim();
            return;
        }
        if (IsGrounded())
        {
            InSlider = true;
        }
        m_animation["Jump2RightAnim"].speed = m_runAnimationSpeed * m_animSliderSpeedRatio;
        m_animation["Jump2RightAnim"].wrapMode = WrapMode.Once;
        m_animation.Play("Jump2RightAnim");

        SoundController.m_pIns.PlaySoundByName("JumpToOtherRoad");

        if (BeInAir)
        {
            Invoke("playRunAnim", m_animation["Jump2RightAnim"].length / (m_runAnimationSpeed * m_animSliderSpeedRatio));
        }
    }

    public void playRunAnim()
    {
		#region PlaneAnim
		if (PlaneAnimFlag)
            return;
        #endregion
        setRnuAnimConfig();
        m_animation.Play("run");
        InSlider = false;
        m_bIsJumping = false;
        TouchScreenInput.m_pIns.StartTimer = false;
		// This clears continuous attack on the static instance, not on this object, and assumes
		// this object is m_pIns.
		m_pIns.IsContinueAttack = false;
    }
	
	public void ContinueAnim()
	{
        if (curHeroType != GameRunningData.m_pIns.CurHeroType)
        {
            curHeroType = GameRunningData.m_pIns.CurHeroType;
        }
        // This hero type has two jump clips instead of the single "jump" clip, so speeds are set
        // on both.
        if (curHeroType == GameLogicNew.RoleLogicNew.HeroType.BHSon)
		{
            m_animation["jump1"].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
            m_animation["jump2"].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
		}
		else
        {
            m_animation["jump"].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
		}
        m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
        // Attack clips ignore m_animSpeedRatio and always use the fixed attack speed.
        m_animation["attack1"].speed = m_attackAnimationSpeed;
        m_animation["attack2"].speed = m_attackAnimationSpeed;
	}

	public void PauseAnim()
	{
        if (curHeroType == GameLogicNew.RoleLogicNew.HeroType.BHSon)
		{
            m_animation["jump1"].speed = 0;
            m_animation["jump2"].speed = 0;
		}
		else
		{
            m_animation["jump"].speed = 0;
		}
        m_animation["run"].speed = 0;
        m_animation["attack1"].speed = 0;
        m_animation["attack2"].speed = 0;
	}


    private void crossFadeRunAnim()
    {
		#region PlaneAnim
		if (PlaneAnimFlag)
            return;
        #endregion
		
        setRnuAnimConfig();
        m_animation.CrossFade("run");
    }

    private void setRnuAnimConfig()
    {
		
        m_characterState = CharacterState.Running;
        m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
        m_animation["run"].wrapMode = WrapMode.Loop;
    }

    public void PlayStartPaperAnim()
    {
        transform.parent = PaperPlaneObj.transform;
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            transform.localPosition = new Vector3(1.3f, 1.8f, -0.62f);
        }
        else
        {
            transform.localPosition = new Vector3(1.3f, 1.82f, 0f);
        }
        transform.localEulerAngles = new Vector3(0, -90, 0);  // 坐姿滑翔姿态
        PaperPlaneAnim.Play("run");
        PaperStartAnim.Play();
        Invoke("playIdle", PaperStartAnim.clip.length);
    }

    private void playIdle()
    {
        transform.parent = Graphics.transform;
        transform.localEulerAngles = Vector3.zero;
        PaperPlaneObj.transform.localEulerAngles = new Vector3(0, 90, 6);
        PaperPlaneAnim.Play("idle");
    }

    private void destroyPaperPlane()
    {
        RoleLogic.m_pIns.m_CurrentAnimEvent.transform.parent = RoleLogic.m_pIns.transform;
        RoleLogic.m_pIns.m_CurrentAnimEvent.transform.localPosition = Vector3.zero;
		RoleLogic.m_pIns.m_CurrentAnimEvent.transform.localRotation = Quaternion.identity;
        PaperPlaneObj.transform.parent = PlaneParentObj.transform;
        PaperPlaneObj.transform.localPosition = new Vector3(105.5f, 33.9f, -90.5f);
        PaperPlaneObj.transform.localEulerAngles = new Vector3(0f, 90, 6f);
        PaperPlaneObj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        PaperPlaneAnim.Play("idle");
    }

    private void playLandEffect()
    {
        if (EffectObj != null)
        {
            Object.Destroy(EffectObj);
        }
        EffectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PAPERPLANE_LAND);
        EffectObj.transform.parent = PaperPlaneObj.transform.GetChild(0);
        EffectObj.transform.localPosition = new Vector3(0, -1.2f, 0);
        // The landing effect is placed relative to the plane and then detached, so it stays in the
        // world while the plane moves away.
        EffectObj.transform.parent = null;
        Destroy(EffectObj, 0.8f);
    }

    private void turnCmd(ROLE_ACTION action)
    {
        if (null == SceneBuilder.m_pIns || m_bDash)
        {
            return;
        }

        Transform roadTransform = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
        Vector3 localPos = roadTransform.InverseTransformPoint(m_MyTransform.position);

        RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
        if (info == null)
        {
            return;
        }
        if (info.BCanCommanTurn(localPos) == false)
        {
            return;
        }

        m_turnAction = action;
    }

    private void jumpCmd(ROLE_ACTION action)
    {
        if (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.FinishKeyNode())
        {
        }
        else
        {
            if(TutorialJump.JumpTutorialFlag && !JumpTutorialFinishFlag)
            {
                if (action == ROLE_ACTION.ACTION_JUMP)
                {
                    TutorialJump.JumpTutorialFlag = false;
                    GameUIController.m_pIns.PauseGame(false);
                    JumpTutorialFinishFlag = true;
                }
                else
                {
                    return;
                }
            }

            if (TutorialManager.m_pIns.m_Enable && !JumpTutorialFinishFlag)
            {
                return;
            }
        }

        // A jump pressed mid-air is held in m_nextAction (only if nothing else is queued) and
        // replayed through EnableLastCommand when an animation ends.
        if (m_characterState == CharacterState.Jumping)
        {
            if (m_nextAction == ROLE_ACTION.ACTION_NONE)
            {
                m_nextAction = ROLE_ACTION.ACTION_JUMP;
            }
        }
        else
        {
            m_bCommandJump = true;
            SoundController.m_pIns.PlaySoundByName("Jump");
            RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetJumpSoundName());
            heightWhenJump = transform.position.y;
        }
    }

    private void attackCmd(ROLE_ACTION action)
    {
        if (TutorialSwitchRoad.LeftTutorialFlag && !MoveLeftTutorialFinishFlag ||
            TutorialSwitchRoad.RightTutorialFlag && !MoveRightTutorialFinishFlag || 
            TutorialJump.JumpTutorialFlag && !JumpTutorialFinishFlag)
        {
            return;
        }

        if (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.DialogIndex <= 9)
        {
            return;
        }

        if (BeInAir)
        {
            return;
        }

        // A normal attack made while not running is queued instead of played; a boss attack skips
        // this check so it can cut into other states.
        if(m_characterState != CharacterState.Running && !attackBoss)
        {
            if (m_nextAction == ROLE_ACTION.ACTION_NONE)
            {
                m_nextAction = ROLE_ACTION.ACTION_ATTACK;
            }
            return;
        }

        attackCDTimer = 0f;

        string attackAnimName = RoleLogic.m_pIns.GetAttackAnim();

        // The attack clip is only restarted when not already attacking, so repeated presses add
        // hits without restarting the animation.
        if(m_characterState != CharacterState.Attacking)
        {
            m_animation[attackAnimName].speed = m_attackAnimationSpeed;
            m_animation[attackAnimName].wrapMode = WrapMode.Once;
            m_animation.CrossFade(attackAnimName, 0.1f);
        }
        if (!attackBoss)
            CurAttackNum = 0;

        CurHero.Attack(RoleRunLogic.m_pIns.CurHeroPropertyLevelMap.GetValueByKey(RolePropertyType.Attack, 1), attackAnimName.Equals("attack1"));
        HaveWeaponInHand = true;

        m_characterState = CharacterState.Attacking;
    }

    public void ContinueAttack2()
    {
        CurAttackNum++; 
        // Hits continue until CurAttackNum reaches attactNumber; after that the code either loops
        // through continueAtt or goes back to running.
        if (CurAttackNum < attactNumber)
        {
            CurHero.Attack(RoleRunLogic.m_pIns.CurHeroPropertyLevelMap.GetValueByKey(RolePropertyType.Attack, 1), false);
            HaveWeaponInHand = true;
        }
        else
        {
            if (!attackBoss)
            {
                CurAttackNum = 0;
                attactNumber = 2; 
            }
            continueAtt();
        }
    }


    private void continueAtt()
    {
        if (IsContinueAttack)
        {
            if (NeedAttack && attackTimer > AttackSpace)
            {
                CurAttackNum++;
                CurHero.Attack(RoleRunLogic.m_pIns.CurHeroPropertyLevelMap.GetValueByKey(RolePropertyType.Attack, 1), false);
                HaveWeaponInHand = true;
                NeedAttack = false;
                attackTimer = 0;
            }
            else
            {
                // It polls every 0.01 s until the attack interval passes, and keeps polling as
                // long as IsContinueAttack stays true.
                Invoke("continueAtt", 0.01f);
            }
        }
        else
        {
            CurAttackNum = 0;
            if (m_characterState == CharacterState.Attacking && !attackBoss)
            {
                m_characterState = CharacterState.Running;
                playRunAnim();
            }

            if (attackBoss)
            {
                // 攻击boss的一轮结束
                CurAttackNum++;
                attackBoss = false;
            }
        }
    }

    private void EnableLastCommand()
    {
        if (m_nextAction != ROLE_ACTION.ACTION_NONE)
        {
            TouchScreenInput.m_pIns.SetLastCommand(m_nextAction);
            m_nextAction = ROLE_ACTION.ACTION_NONE;
        }
    }

    public void _event_Animation_End()
    {
        // Animation-end events are ignored while jumping; landing in ApplyJumping is what returns
        // the character to running.
        if (m_characterState == CharacterState.Jumping)
        {
            return;
        }
        m_characterState = CharacterState.Running;
        PlayRunAnim();
        EnableLastCommand();
    }

    public void PlayHurtAnim(int _hitHP = 1)
    {
        // Dash, death, invincibility and giant mode cancel damage completely; a shield absorbs a
        // single hit and is used up.
        if (m_bDash || m_bDead || RoleRunLogic.m_pIns.BeInvincible || beInTitanState)
            return;
        if (RoleRunLogic.m_pIns.BeInShield)
        {
            RoleRunLogic.m_pIns.BeInShield = false;
            return;
        }
        playHurtAnim(_hitHP);
    }

    private void playHurtAnim(int _hitHP = 1)
    {
        SoundController.m_pIns.PlaySoundByName("HitBarrier");
        m_animation["hurt"].speed = m_runAnimationSpeed * m_animSpeedRatio;
        m_animation["hurt"].wrapMode = WrapMode.Once;
        m_animation.CrossFade("hurt");
        Invoke("playRunAnim", m_animation["hurt"].length / (m_runAnimationSpeed * m_animSpeedRatio));
        playBloodEffect(_hitHP);

        Invoke("ChangeState", 1f);
    }

    public void PlayHurtAnimWithoutSoundAnim(int _hitHP = 1)
    {
        if (m_bDash || m_bDead || RoleRunLogic.m_pIns.BeInvincible || beInTitanState)
        {
            return;
        }
        if (RoleRunLogic.m_pIns.BeInShield)
        {
            RoleRunLogic.m_pIns.BeInShield = false;
            return;
        }
        m_animation["hurt"].speed = m_runAnimationSpeed * m_animSpeedRatio;
        m_animation["hurt"].wrapMode = WrapMode.Once;
        m_animation.CrossFade("hurt");
        Invoke("playRunAnim", m_animation["hurt"].length / (m_runAnimationSpeed * m_animSpeedRatio));
        RoleLogic.m_pIns.BeAttack(DEATH_TYPE.MONSTER, _hitHP);
        Invoke("ChangeState", 1f);
    }

    private void playBloodEffect(int _hitHP = 1)
    {
        GameObject _blood1 = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_BLOOD);
        _blood1.transform.position = m_MyTransform.position + new Vector3(0f, 0f, 0.8f);
        _blood1.transform.parent = m_MyTransform;
        RoleLogic.m_pIns.BeAttack(DEATH_TYPE.BLOCK, _hitHP);
    }

    private void ChangeState()
    {
    }

    public void PlayRunAnim()
    {
        InitAnim();
    }

    public void InitAnim()
    {
        m_characterState = CharacterState.Running;
        playRunAnim();
    }

    public CharacterState getCharacterState()
    {
        return m_characterState;
    }

	public float getRoleSpeed()
	{
		return m_runSpeed * SpeedManager.m_pIns.speed;
	}

    public void SetAnimSpeedRation(float ratio)
    {
        m_animSpeedRatio = ratio;
    }

    public void enterDeath(DEATH_TYPE inDeathType)
    {
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            PKProgressbar.m_pIns.UpdateRoleState(PKStatus.Dead);
            MudTrpLogic.m_pIns.ResetMud();
        }

        if (inDeathType.Equals(DEATH_TYPE.BLOCK))
        {
            CollectInfoManager.instance.DeadWays("BLOCK");
        }
        else if (inDeathType.Equals(DEATH_TYPE.MONSTER))
        {
            CollectInfoManager.instance.DeadWays("BOSS_BOMB");
        }


        RoadShapeType shape = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID).m_shapeType;
        string curSceneName = "Road";
        if (shape.Equals(RoadShapeType.ROAD_HIGH))
        {
            curSceneName = "Sea";
        }
        else if (shape.Equals(RoadShapeType.ROAD_WALL_TO_HIGH) || shape.Equals(RoadShapeType.ROAD_HIGH_TO_WALL))
        {
            curSceneName = "Rainbow";
        }

        CollectInfoManager.instance.DeadScene(curSceneName);

        // A revive skill or suit revive, if it is used, stops the death entirely; the statistics
        // above have already been recorded.
        if (RoleRunLogic.m_pIns.CurSkill.CurSkillType.Equals(SkillType.Revive)
            && ((SkillRevive)RoleRunLogic.m_pIns.CurSkill).UseReviveSkill())
        {
            return;
        }

        if (GameRunningData.m_pIns.HasReviveBuff() && SuitSkillLogic.m_pIns.UseSuitReviveSkill())
        {
            return;
        }

        // An IBDash item turns this death into a dash item instead of dying; in both branches the
        // local IBDash flag is set, which stops the fall check in UpdateIsDead.
        if (RoleRunLogic.m_pIns.IBDash)
        {
            RoleRunLogic.m_pIns.IBDash = false;
            RoleRunLogic.m_pIns.AddItem(GameLogicNew.ItemLogic.ItemType.IBDash);
            IBDash = true;
        }
        else
        {
            IBDash = true;
            if (!m_bDead) //为了避免一直死亡，调用死亡的条件
            {
                EnterRealDeath(inDeathType);
            }
        }
    }

    public void EnterRealDeath(DEATH_TYPE inDeathType = DEATH_TYPE.BLOCK)
    {
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            PKProgressbar.m_pIns.UpdateRoleState(PKStatus.RealDead);
        }

        m_bIsJumping = false;
        m_bCommandJump = false;
        m_nextAction = ROLE_ACTION.ACTION_NONE;
        m_bDead = true;
        // A car crash sends the character flying toward the camera; any other death moves the body
        // to ROLE_DEAD_POS and fixes the camera.
        if (m_bFlyToScreen)
        {
            playHitByCar();
        }
        else
        {
            CameraFocus.m_pIns.FixCamera();
            m_MyTransform.position = Common.ROLE_DEAD_POS;
        }
            RoleRunLogic.m_pIns.PlayHeroSound("Death");
            Shadow.m_pIns.SetRenderEnable(false);
            SpeedManager.m_pIns.SetEnable(false);
            GameUIController.m_pIns.EnterDeath(inDeathType, PKEND_TYPE.PlayerDeath);
            RoleLogic.m_pIns.EnterDeath();   
    }

    private void UpdateIsDead()
    {
        // Falling below y = -5 counts as a burn death, unless dashing, invincible or protected by
        // an IBDash.
        if (m_MyTransform.position.y < -5 && !m_bDead && !m_bDash && !IBDash && !RoleRunLogic.m_pIns.BeInvincible)
        {
            CameraFocus.m_pIns.FixCamera();
            enterDeath(DEATH_TYPE.BURN);
        }
    }

    private void changeTimeScale()
    {
        // Slow motion first cancels any giant-mode slip, so the two time-scale backups never hold
        // each other's values.
        ResetSlip();
        if (!bInSlow)
        {
            bInSlow = true;
            // The previous time scale is kept so it can be put back exactly; bInSlow stops nested
            // triggers from overwriting the backup with the slowed value.
            timeScaleBak = Time.timeScale;
            Time.timeScale = slowTimeScale;
        }
    }

    private bool bInSlow = false;

    void restoreTimeScale()
    {
        if (bInSlow)
        {
            bInSlow = false;
            Time.timeScale = timeScaleBak;
            timeScaleBak = 1.0f;
        }
    }

    void OnTriggerExit(Collider clder)
    {
        if (clder.gameObject.layer == Common.ROAD_TRIGGER && clder.gameObject.CompareTag(CommonStr.Instance.SlowActionStr))
        {
            restoreTimeScale();
        }
    }

    void OnTriggerEnter(Collider clder)
    {
        if (clder.gameObject.layer == Common.ROAD_TRIGGER)
        {
            if (clder.gameObject.CompareTag(CommonStr.Instance.SlowActionStr))
            {
                changeTimeScale();
                return;
            }
            else if (clder.gameObject.CompareTag("TriggerEnterPortal"))
            {
                ConditionController.m_pIns.SetPortalCondition();
            }
            else if (clder.gameObject.CompareTag("TriggerEnterSea")) 
            {
                  
                ConditionController.m_pIns.SetSeaCondition();
            }
            else if (clder.gameObject.CompareTag("TriggerEnterLand")) 
            {

                ConditionController.m_pIns.SetNormalCondition();
            }
            else if (clder.gameObject.CompareTag("TriggerEnterBeach"))
            {

                ConditionController.m_pIns.SetBeachCondition();
            }
            else if (clder.gameObject.CompareTag("TriggerEnterForest"))
            {

                ConditionController.m_pIns.SetForestCondition();
            }

            // In giant mode, touching a trick pad destroys it instead of triggering it.
            if(beInTitanState)
            {
                if (clder.gameObject.CompareTag(CommonStr.Instance.BounceTrickStr) || clder.gameObject.CompareTag(CommonStr.Instance.DeBounceTrickStr)
                  || clder.gameObject.CompareTag(CommonStr.Instance.AccelerateTrickStr) || clder.gameObject.CompareTag(CommonStr.Instance.DecelerateTrickStr)
                  || clder.gameObject.CompareTag(CommonStr.Instance.MudTrickStr))
                {
                    clder.gameObject.SetActive(false);
                    
                    CreateHitEffect(this.transform);

                    return;
                }     
            }
            if (clder.gameObject.CompareTag(CommonStr.Instance.BounceTrickStr))
            {
                BounceTrick tt = clder.transform.GetComponent<BounceTrick>();
                BounceTrickLogic.m_pIns.StartBounce(tt);
                clder.gameObject.GetComponentInChildren<Animation>().Play();
            }
            else if (clder.gameObject.CompareTag(CommonStr.Instance.DeBounceTrickStr))
            {
                BounceTrick tt = clder.transform.GetComponent<BounceTrick>();
                BounceTrickLogic.m_pIns.StartBounce(tt);
                clder.gameObject.GetComponentInChildren<Animation>().Play();
            }
            else  if (clder.gameObject.CompareTag(CommonStr.Instance.AccelerateTrickStr))
            {
                AccelerateTrick tt = clder.transform.GetComponent<AccelerateTrick>();
                AccelerateTrickLogic.m_pIns.StartAccelerate(tt);

                SoundController.m_pIns.PlaySoundByName("Sprint");
            }
            else if (clder.gameObject.CompareTag(CommonStr.Instance.DecelerateTrickStr))
            {
                DecelerateTrick tt = clder.transform.GetComponent<DecelerateTrick>();
                AccelerateTrickLogic.m_pIns.StartDecelerate(tt);

                SoundController.m_pIns.PlaySoundByName("Sprint");
            }
            else if(clder.gameObject.CompareTag(CommonStr.Instance.MudTrickStr))
            {
                MudTrp tt = clder.transform.GetComponent<MudTrp>();
                MudTrpLogic.m_pIns.StartErase(tt);
            }
        }
    }

    public void CreateHitEffect(Transform _trans)
    {
        GameObject effectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_MONSTER, _trans.position + new Vector3(0f, 0.5f, 3f), Quaternion.identity);
        Object.Destroy(effectObj, 2.0f);
        SoundController.m_pIns.PlaySoundByName("Destroy");
    }

    private void playHitByCar()
    {
        GameObject _effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_CAR);
        SoundController.m_pIns.PlaySoundByName("CarCrash");
        _effect.transform.position = m_MyTransform.position + new Vector3(0, 0, 1);
        _effect.transform.parent = m_MyTransform;

        m_animation["Dead"].speed = m_dieAnimationSpeed;
        m_animation["Dead"].wrapMode = WrapMode.ClampForever;
        m_animation.CrossFade("Dead");
        m_MyTransform.eulerAngles = new Vector3(-25, 180, 0);
    }

    private void stopHurtAnimation()
    {
        m_animation["hurt"].speed = 0f;
    }

    void flyToScreen()
    {
        Vector3 PPos = m_MyTransform.position;
        Vector3 PRot = m_MyTransform.eulerAngles;
        Vector3 Target = CameraFocus.m_pIns.m_ChildObj.transform.position;
        Vector3 ShiftPos = new Vector3(0, 1.5f, -1);
        Vector3 ShiftRot = new Vector3(-10f, 0, 0);

        PPos += ShiftPos * Time.deltaTime * flySpeed;
        PRot += ShiftRot * Time.deltaTime * rollSpeed;
        m_MyTransform.eulerAngles = PRot;
        m_MyTransform.position = PPos;

        if (m_MyTransform.position.z < Target.z + 1.5f)
        {
            Target.z += 1.5f;
            Target.y -= 1f;
            m_MyTransform.position = Target;

            m_MyTransform.eulerAngles = new Vector3(-25, 180, 0);
            m_bFlyToScreen = false;
            m_bSlideFromScreen = true;
            CameraFocus.m_pIns.FixCamera();
        }
    }
    void resetPlayerEulerAngles()
    {
        m_bFlyToScreen = false;
        m_bSlideFromScreen = false;
        m_MyTransform.localEulerAngles = new Vector3(0f,0f,0f);
        if (null != RoleLogic.m_pIns.m_CurrentAnimEvent)
            RoleLogic.m_pIns.m_CurrentAnimEvent.transform.localEulerAngles = Vector3.zero;
    }
    void slideFromScreen()
    {
        Vector3 PPos = m_MyTransform.position;
        Vector3 ShiftPos = new Vector3(0, -1, 0);
        PPos += ShiftPos * Time.deltaTime * slideSpeed;
        m_MyTransform.position = PPos;

        if (m_MyTransform.position.y < -10)
        {
            m_bSlideFromScreen = false;
        }
    }

    //tutorial 时间尺度
    public void TutorialSlowDown()
    {
        bakRunSpeed();
        if (slowDuwnObj == null)
        {
            slowDuwnObj = new SlowDown(tutorialLength,runSpeedBak);
        }
        else
        {
            slowDuwnObj.Init(tutorialLength,runSpeedBak);
        }
    }

    private void tutorialUpdate()
    {
        if(runSpeedBak > 0f)
        {
            m_runSpeed = slowDuwnObj.Update();
        }
    }

    private void bakRunSpeed()
    {
        runSpeedBak = m_runSpeed;
    }

    private void restoreRunSpeed()
    {
        if(runSpeedBak > 0f)
        {
            m_runSpeed = runSpeedBak;
            runSpeedBak = -1f;
        }
    }

    public void ShowAcceEff()
    {
        AccelerateEffect.SetActive(true);
    }

    public void HideAcceEff()
    {
        AccelerateEffect.SetActive(false);
    }


    private IEnumerator delayTest(PKControl _npcCtrl, float _delta)
    {
        yield return new WaitForSeconds(0.3f);

        _npcCtrl.CurAccLogic.RestoreSpeed();
        _npcCtrl.CurBounceLogic.RestoreSpeed();
        _npcCtrl.RunSpeed += _delta;
    }

    void OnControllerColliderHit(ControllerColliderHit clder)
    {
        if (clder.collider.CompareTag("PlaneCollider"))
        {
            return;
        }

        #region bossWeapon机制
        if (clder.collider.CompareTag(CommonStr.Instance.BossWeaponStr))
        {
            // The boss weapon stops colliding with the character after the first contact, so one
            // throw hurts only once.
            Physics.IgnoreCollision(clder.collider, collider);
            BossWeapon obstacle = (BossWeapon)clder.gameObject.GetComponent(typeof(BossWeapon));
            obstacle.BeHit(int.MaxValue);
            if (m_bDash == false && RoleRunLogic.m_pIns.BeInvincible == false && !BeTitaning)
                PlayHurtAnimWithoutSoundAnim(obstacle.HurtValue);
            ScoreMultipleLogic.m_pIns.ReduceMultiple();
            return;
        }
        #endregion
        if (clder.gameObject.CompareTag(CommonStr.Instance.DeathStr))
        {
            Physics.IgnoreCollision(m_controller.collider, clder.collider);
            return;
        }
        else if (clder.gameObject.CompareTag(CommonStr.Instance.WeaponStr))
        {
            // Turning the collider off and on again makes the character controller drop this
            // contact without ignoring the weapon for good.
            clder.collider.enabled = false;
            clder.collider.enabled = true;
            return;
        }
        #region PK碰撞检测
        else if (clder.gameObject.CompareTag(CommonStr.Instance.RivalStr))
        {
            if (m_bDash)
            {
                Physics.IgnoreCollision(m_controller.collider, clder.collider);
                return;
            }
            PKControl _npcCtrl = (PKControl)clder.gameObject.GetComponent(typeof(PKControl));
            _npcCtrl.CurAccLogic.RestoreSpeed();
            _npcCtrl.CurBounceLogic.RestoreSpeed();
            // When bumping the rival, the one behind is slowed by 2 and the one ahead is sped up
            // by 2; delayTest undoes this after 0.3 s.
            if (clder.gameObject.transform.position.z < transform.position.z)
            {
                if (!_npcCtrl.BeInTitan)
                {
                    _npcCtrl.RunSpeed -= 2;
                    StartCoroutine(delayTest(_npcCtrl, 2f));
                }
            }
            else
            {
                if (!_npcCtrl.BeInTitan)
                {
                    _npcCtrl.RunSpeed += 2;
                    StartCoroutine(delayTest(_npcCtrl, -2f));
                }
            }
            return;
        }
        #endregion

        if (BeFlying)
        {
            Physics.IgnoreCollision(m_controller.collider, clder.collider);
            return;
        }

        string _name = clder.gameObject.tag;

        if(beInTitanState)
        {
            if(tagHitHpMap.ContainsKey(_name) || _name.StartsWith(CommonStr.Instance.BridgeStr) || _name.Contains(CommonStr.Instance.CarStr)
            || _name.StartsWith(CommonStr.Instance.MuQiaoStr))
            {
                clder.gameObject.HideWholeGameobject();
                CreateHitEffect(this.transform);
            }
            return;
        }

        if (m_bDash)
        {
            if (tagHitHpMap.ContainsKey(_name) || _name.Contains(CommonStr.Instance.CarStr))
            {
                Physics.IgnoreCollision(m_controller.collider, clder.collider);
            }
            return;
        }

        //===============================车子死亡=================================

        if (_name.Contains(CommonStr.Instance.CarStr) &&
            m_bDash == false && RoleRunLogic.m_pIns.BeInvincible == false)
        {

			if (RoleRunLogic.m_pIns.BeInShield)
            {
                RoleRunLogic.m_pIns.BeInShield = false;
                clder.gameObject.HideWholeGameobject();
                return;
            }

            // Car damage grows with distance: 10 + 5 for every full 1000 m, capped at 1000; for
            // example at 4500 m it is 10 + 4 × 5 = 30.
            int _hitHp = this.computeHitHP(_name);
            if (hitCarComputeWhetherDeath(_hitHp))
            {
                ((CurStatistics)RoleRunLogic.m_pIns.CurStatisticsInfo).ComputeHP(_hitHp * (-1));
                // A fatal car hit also sets m_bFlyToScreen, which makes the check below call
                // enterDeath in the same collision.
                m_bFlyToScreen = true;
            }  
            ScoreMultipleLogic.m_pIns.ReduceMultiple();
        }
        //===============================车子死亡=================================


        //===============================边缘装饰物死亡=================================
        if (clder.gameObject.layer == Common.OFF_ROAD_BUILDING_COLLIDER || m_bFlyToScreen)
        {
            if (m_bDash == false && RoleRunLogic.m_pIns.BeInvincible == false)
            {
                CameraFocus.m_pIns.StartShake();
                enterDeath(DEATH_TYPE.BLOCK);          
            }
        }
        //===============================边缘装饰物死亡=================================

        //===============================特定玩物死亡=================================
        if (!tagHitHpMap.ContainsKey(_name) && !_name.Contains(CommonStr.Instance.CarStr))
        {
            return;
        }
        RoadHelpCollider _roadHelp = (RoadHelpCollider)clder.collider.gameObject.GetComponent(typeof(RoadHelpCollider));
        if (_roadHelp == null)
        {
            return;
        }

        //检查擦肩而过
        if (!m_bDead && passCheck())
        {
            return;
        }

        // Each obstacle hurts only once; it is marked hit and its collider is turned off before
        // damage is applied.
        if (_roadHelp.m_bHit)
        {
            return;
        }

        // 立即收回武器
        ImmeCollectWeapon();

        _roadHelp.SetBeHit(true);
        clder.collider.enabled = false;

        // Only road-block-layer obstacles do damage here; other tagged objects are just disabled.
        if (clder.gameObject.layer != Common.ROAD_BLOCK_COLLIDER || m_bDead)
        {
            return;
        }

        int _hitHP = this.computeHitHP(_name);
        PlayHurtAnim(_hitHP);
    }

    public void BindCurStatisticsInfoShow(CurStatistics _curStatisticsInfo)
    {
        _curStatisticsInfo.OnLengthChangeEvent += new System.Action<int>((int obj) =>
        {
            distance = obj;
            // The hard-mode animation plays at every exact multiple of 2000 m, which relies on the
            // length event giving whole values that hit those numbers.
            if (distance % 2000 == 0 && distance != 0)
            {
                HardAnim.Play();
            }
        });
    }

    private int computeHitHP(string _tag)
    {

        // Integer division leaves only whole thousands: a distance of 999 still gives 10.
        int _hitHP = (this.distance / 1000) * 5 + 10;
        if (_hitHP > 1000)
            _hitHP = 1000;
        return _hitHP;
    }

    public void ActiveJumpItem(float _jumpHeight)
    {
        shoeEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_JUMPSHOE);
        shoeEffect.transform.parent = ShoeRoot.transform;
        shoeEffect.transform.localPosition = Vector3.zero;
        shoeEffect.SetActive(false);
        shoeEffect2 = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_JUMPSHOE_ALWAYS);
        shoeEffect2.transform.parent = ShoeRoot.transform;
        shoeEffect2.transform.localPosition = new Vector3(0, 0, -0.29f);
        shoeEffect2.SetActive(true);
        m_jumpHeight = _jumpHeight;
        IsJumpShoeTime = true;
    }

    public void RestoreJump()
    {
        if (shoeEffect != null)
        {
            Object.Destroy(shoeEffect);
        }
        if (shoeEffect2 != null)
        {
            Object.Destroy(shoeEffect2);
        }
        IsJumpShoeTime = false;
        m_jumpHeight = normalJumpHeight;
    }

    bool passCheck()
    {
        if (!RoleRunLogic.m_pIns.CurSkill.CurSkillType.Equals(SkillType.SkillNew))
        {
            return false;
        }

        // The capsule switches between a thin near-miss size and the normal size; while shrunk, a
        // hit restores full size and delayRestore uses the skill 0.1 s later if no new shrink has
        // happened since.
        if (Mathf.Approximately(m_controller.radius, passFactorRadius))
        {
            if (map.ContainsKey(CurHero.HeroType))
            {
                m_controller.height = map[CurHero.HeroType].Height;
            }
            else
            {
                m_controller.height = oriHeight;
            }
            m_controller.radius = oriRadius;
            Invoke("delayRestore", 0.1f);
            return true;
        }

        m_controller.height = passFactorHeight;
        m_controller.radius = passFactorRadius;
        return false;
    }

    void delayRestore()
    {
        // If the radius is no longer the thin size, no second hit shrank it in that 0.1 s, so the
        // near miss counts and the capsule is shrunk again.
        if (Mathf.Approximately(m_controller.radius, passFactorRadius)== false)
        {
            Debug.LogError("擦肩而过");
            MainPanelLogic.m_pIns.PlayCaShenAnim();

            SoundController.m_pIns.PlaySoundByName("cashenerguo");

            ((SkillNew)RoleRunLogic.m_pIns.CurSkill).UseSkill();
            m_controller.height = passFactorHeight;
            m_controller.radius = passFactorRadius;
        }
    }

    private void checkRoleIsStuck()
    {
        if(m_runSpeed <= 1f)
        {
            return;
        }

        currentTime += Time.deltaTime;
        if(currentTime >= checkTime)
        {
            float zShift = transform.localPosition.z - lastPosZ;
            // If forward progress over 0.1 s is between 0 and 0.1, the character counts as stuck
            // and is lifted 1.5; a negative shift, such as after a reset, is ignored.
            if(zShift >= 0f && zShift < 0.1f)
            {
                Vector3 pos = transform.localPosition;
                pos.y += 1.5f;
                transform.localPosition = pos;
            }
            
            lastPosZ = transform.localPosition.z;
            currentTime = 0;
        }
    }

    public void InitPassLogic()
    {
        if (RoleRunLogic.m_pIns.CurSkill != null && RoleRunLogic.m_pIns.CurSkill.CurSkillType.Equals(SkillType.SkillNew))
        {
            m_controller.height = passFactorHeight;
            m_controller.radius = passFactorRadius;
        }
        else if (map != null && map.ContainsKey(CurHero.HeroType))
        {
            m_controller.height = map[CurHero.HeroType].Height;
            m_controller.center = map[CurHero.HeroType].Center;
        }
        else
        {
            m_controller.height = oriHeight;
            m_controller.radius = oriRadius;
        }
    }

    private void playAnimBeforeStart()
    {
        m_animation["Joke1"].speed = m_jokeAnimationSpeed * m_animSpeedRatio;
        m_animation["Joke1"].wrapMode = WrapMode.Loop;
        m_animation.CrossFade("Joke1");
    }

    public void PKGameSet()
    {
        PKLogic.m_pIns.PKGameSet(ref PKRunningLogic.m_pIns.TurnID, curHeroType, PKRunningLogic.m_pIns.CurModelID, GameRunningData.m_pIns.CurHeroInfo.RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP));
    }

    public void PKGameStart()
    {
        // The rival starts at pkNPCStartPos, while the progress bar places it in the right lane (x
        // = 2) alongside the player's current position.
        PKLogic.m_pIns.ClientSetCurNPC(PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].NPCLevel, new PKNPCType[] { PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].NPCType }, new Vector3[] { pkNPCStartPos });
        PKProgressbar.m_pIns.PKInit(new PKNPCInfo(PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].NPCType, this.transform.position.SetX(2f), PKStatus.Running), 
                                    new PKRoleInfo(GameRunningData.m_pIns.CurHeroType, this.transform.position, PKStatus.Running));
    }

    public Hero CurHero
    {
        get;
        private set;
    }

    public GameObject ShoeRoot
    {
        get;
        private set;
    }

    private void curModelChangeHandler(GameObject _curModel)
    {
        CurHero = _curModel.GetComponent<Hero>();
        ShoeRoot = CurHero.ShoeRoot;

        // The collider sizes for each hero type are built once, on the first model change; hero
        // types missing from the map keep the current capsule.
        if (map == null)
        {
            map = new Dictionary<int, CC>
            {
                {
                    GameLogicNew.RoleLogicNew.HeroType.BHSon,
                    new CC(1.7f, new Vector3(0f, 0.85f, 0.15f))
                },
                {
                    GameLogicNew.RoleLogicNew.HeroType.BHFather,
                    new CC(1.8f, new Vector3(0f, 0.88f, 0.15f))
                },
                {
                    GameLogicNew.RoleLogicNew.HeroType.BHMother,
                    new CC(1.7f, new Vector3(0f, 0.92f, 0.15f))
                },
                {
                    GameLogicNew.RoleLogicNew.HeroType.Sugar,
                    new CC(1.8f, new Vector3(0f, 0.94f, 0.20f))
                },
                {
                    GameLogicNew.RoleLogicNew.HeroType.XiaoMing,
                    new CC(1.6f, new Vector3(0f, 0.8f, 0.15f))
                },
                {
                    GameLogicNew.RoleLogicNew.HeroType.MeiXian,
                    new CC(2.24f, new Vector3(0f, 1.04f, 0.15f))
                },
                {
                    GameLogicNew.RoleLogicNew.HeroType.IronFaceMan,
                    new CC(2.4f, new Vector3(0f, 1.2f, 0.15f))
                },
                {  
                    GameLogicNew.RoleLogicNew.HeroType.Panada,
                    new CC(1.8f, new Vector3(0f, 0.9f, 0.10f))
                }
            };
        }

        if (map.ContainsKey(CurHero.HeroType))
        {
            m_controller.height = map[CurHero.HeroType].Height;
            m_controller.center = map[CurHero.HeroType].Center;
        }
    }

    struct CC
    {
        public float Height;
        public Vector3 Center;

        public CC(float _height, Vector3 _center)
        {
            Height = _height;
            Center = _center;
        }
    }

    void OnEnable()
    {
        ModelLogic.OnModelChangeEvent += curModelChangeHandler;
        RoleRunLogic.OnTitanStateChange += onTitanStateChangeHandler;
        RoleRunLogic.OnLightningStateChange += onLightningStateChangeHandler;
    }

    void OnDisable()
    {
        ModelLogic.OnModelChangeEvent -= curModelChangeHandler;
        RoleRunLogic.OnTitanStateChange -= onTitanStateChangeHandler;
        RoleRunLogic.OnLightningStateChange -= onLightningStateChangeHandler;
    }

    private void onLightningStateChangeHandler(bool _beInLightningState)
    {
        beInLightningState = _beInLightningState;
        if(beInLightningState)
        {
            RoleRunLogic.m_pIns.ShowLightningEffect();

            SoundController.m_pIns.PlaySoundByName("LightnDown");
            SwitchRoleTextureLogic.m_pIns.SwitchTexture();
            this.playHurtAnim(computeHitHP(CommonStr.Instance.CarStr));
            Invoke("postLightn", SoundController.m_pIns.GetSoundClipByName("LightnDown").length);
        }
        else
        {
            RoleRunLogic.m_pIns.ResetLightningEffect();
            RoleRunLogic.m_pIns.ResetLightningEffectAfter();
            CancelInvoke("postLightn");
        }
    }

    private void postLightn()
    {
        RoleRunLogic.m_pIns.ShowLightningEffectAfter();

        SoundController.m_pIns.PlaySoundByName("Vertigo");
    }

    private void onTitanStateChangeHandler(bool _beInTitanState)
    {
        beInTitanState = _beInTitanState;
        if (RoleRunLogic.m_pIns.IsResetTitan)
        {
            ShakeFactor = minShakeFactor;
            ResetTitan();
            return;
        }
        if (beInTitanState)
        {
            CameraFocus.m_pIns.SetPreTitanFollow();
            if (!BeDeTitaning && !BeTitaning)
            {
                // Scale and animation speed are stored only when not already growing or shrinking,
                // so a giant mode started again mid-shrink restores to the true original values.
                oriScale = transform.localScale;
                oriRunAnimSpeed = m_runAnimationSpeed;
            }
            
            if(ActiveRunAnimDelta == false)
            {
                m_runAnimationSpeed = RunSpeedInTitan;
                ContinueAnim();
            }
            
           
            // The slow-motion hit is only applied when giant mode begins fresh, not when it
            // restarts while already growing.
            if(!BeTitaning)
            {
                setSlip();
                activeSlipCount = true;
            }
            BeTitaning = true;
            BeDeTitaning = false;

            PKProgressbar.m_pIns.CouldShowPKHP = false;
        }
        else
        {
            if(ActiveRunAnimDelta == false)
            {
                m_runAnimationSpeed = oriRunAnimSpeed;
                ContinueAnim();
            }

            BeTitaning = false;
            if(!BeDeTitaning)
            {
                SoundController.m_pIns.PlaySoundByName("PostTitan");
            }    
            BeDeTitaning = true;

            PKProgressbar.m_pIns.CouldShowPKHP = true;
        }
    }

    private void setSlip()
    {
        restoreTimeScale();

        if (!beInSlip)
        {
            beInSlip = true;
            oriTimeScale = Time.timeScale;
            // The giant-mode slip sets the time scale to 0.08 for 0.15 s of scaled time, counted
            // in slipCount.
            Time.timeScale = slipTimeScaleWhenTitan;
        }
    }

    public void ResetSlip()
    {
        if (beInSlip)
        {
            beInSlip = false;
            Time.timeScale = oriTimeScale;
        }
        activeSlipCount = false;
        slipTimer = 0f;
    }

    private void slipCount()
    {
        if(!activeSlipCount)
        {
            return;
        }
        if (slipTimer < slipTime)
        {
            slipTimer += Time.deltaTime;
        }
        else
        {
            slipTimer = 0f;
            activeSlipCount = false;
            this.ResetSlip();
        }
    }

    private void titaning()
    {
        if (!BeTitaning)
        {
            return;
        }

        // Growth speed is 5 × deltaTime per frame until the x scale reaches TitanRate (3.5×) of
        // the original, where it is clamped exactly.
        if (transform.localScale.x / oriScale.x >= TitanRate)
        {
            ShakeFactor = maxShakeFactor;
            transform.localScale = oriScale * TitanRate;
            BeTitaning = false;

            if(ActiveRunAnimDelta == true)
            {
                m_runAnimationSpeed = RunSpeedInTitan;
                ContinueAnim();
            }
        }
        else
        {
            transform.localScale += Vector3.one * Time.deltaTime * TitaningRate;     //放大
            if (ShakeFactor <= maxShakeFactor)
            {
                ShakeFactor += Time.deltaTime * shakeFactorRate;
            }
            
            if(ActiveRunAnimDelta == true &&  m_runAnimationSpeed >= RunSpeedInTitan)                //跑的动画速度 
            {
                m_runAnimationSpeed -= Time.deltaTime * RunAnimDeltaSpeed;
            }
        }
    }

    private void deTitaning()
    {
        if(!BeDeTitaning)
        {
            return;
        }

        // Shrinking stops once the x scale ratio falls to 1 or below, and the scale is then
        // snapped back to the stored original.
        if(transform.localScale.x / oriScale.x <= 1f)
        {
            ShakeFactor = minShakeFactor;
            transform.localScale = oriScale;
            BeDeTitaning = false;

            if(ActiveRunAnimDelta == true)
            {
                m_runAnimationSpeed = oriRunAnimSpeed;
                ContinueAnim();
            }

            CameraFocus.m_pIns.SetPostTitanFollow();
        }
        else
        {
            transform.localScale -= Vector3.one * Time.deltaTime * TitaningRate;
            if (ShakeFactor >= minShakeFactor)
            {
                ShakeFactor -= Time.deltaTime * shakeFactorRate;
            }
            if(ActiveRunAnimDelta == true &&  m_runAnimationSpeed <= oriRunAnimSpeed)
            {
                m_runAnimationSpeed += Time.deltaTime * RunAnimDeltaSpeed;
            }
        }
    }
}
