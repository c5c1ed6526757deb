/*
 * Drives one computer-controlled opponent in a three-lane race against the player. Each unpaused
 * frame, Update runs movement and combat, then item modules, off-road simulation, dash-item
 * simulation, a stuck check, the lightning countdown and the titan grow and shrink steps.
 * CallUpdate moves the CharacterController forward and jumps over tagged obstacles ahead. It
 * changes lanes at x = -2, 0 or 2, either on a timer or to follow or avoid the player, and attacks
 * on a cooldown. Collisions, triggers and lightning feed damage into beAttack, which shield, titan
 * and dash states can intercept and which can end the match. Init must run after Awake and before
 * Start, and Reset re-applies the setting and property saved by Init.
 */
using System.Collections.Generic;
using GameLogicNew.ItemLogic;
using GameLogicNew.SkillLogic;
using UnityEngine;

/// <summary>
/// Awake dereferences the NPCSpeedManager, NPCAccelerateTrickLogic and NPCBounceTrickLogic found on
/// this GameObject, so those components must sit beside this one together with a
/// CharacterController.
/// </summary>
public class PKControl : MonoBehaviour
{
    public NPCSpeedManager CurSpeedManager;
    public CharacterController Controller;
    /// <summary>
    /// Holds the result of the last Controller.Move. IsGrounded tests its Below bit, correct skips
    /// lane centring on Sides, and CallUpdate applies gravity only when it is None.
    /// </summary>
    public CollisionFlags CollisionFlag;
    public Animation Anim;
    //------
    public NPCHero CurHeroInfo;
    //------
    public NPCAccelerateTrickLogic CurAccLogic;
    public NPCBounceTrickLogic CurBounceLogic;
    public NPCRoleAnimEvent CurAnimEvent;
    public RoleTexture CurRoleTexture;
    public NPCSwitchRoleTextureLogic CurRoleTextureLogic;
    public NPCProperty CurPropety;
    //------
    public float RunSpeed = 14;
    //test
    public float TimeLength4Switch = 5f;
    /// <summary>
    /// Percent chance per roll. Random.Range(0, 100) &lt;= 35 accepts 36 of the 100 possible
    /// values.
    /// </summary>
    public int SwitchPro = 35;
    /// <summary>
    /// Attacks fire once attackCDTimer reaches this value. Attack resets the timer, so the attack
    /// period is about this many seconds plus one frame.
    /// </summary>
    public float AttackCD = 0.9f;
    public bool BeCovered;
    /// <summary>
    /// Used both as the falling acceleration in applyGravity and as the gravity passed to
    /// Common.CalculateJumpVerticalSpeed, so jump heights scale with it.
    /// </summary>
    public float Gravity = 30;
    /// <summary>
    /// Its world position anchors the HP bar each frame at the end of CallUpdate.
    /// </summary>
    public GameObject HPRoot;
    private float runAnimSpeed = 1;
    private float jumpAnimSpeed = 1f;
    private float attackAnimSpeed = 1.8f;
    private float beAttackAnimSpeed = 1f;
    private float dieAnimSpeed = 1f;
    //test
    private PKNPCType curNPCType;
    /// <summary>
    /// Vertical velocity added to the forward move. Jump and bounces set it, applyGravity reduces
    /// it, and it is zeroed below y = 0.
    /// </summary>
    public float VerticalSpeed;
    //--------------
    public CharacterState CurCharacterState = CharacterState.Running;
    public NPCSkillBase CurSkill;
    public NPCSetting CurSettingBak;
    public NPCProperty CurPropetyBak;
    //--------------
    private float m_fAccelerationTime = 0;
    private float m_fTimer = 0;
    private bool m_bChangeSpeed = false;
    private bool beginRun = false;
    private bool startAnimPlay = false;
    private float jokeAnimationSpeed = 1f;
    /// <summary>
    /// Tolerance below which correct snaps x exactly onto the lane centre instead of lerping again.
    /// </summary>
    private float deltaCondition = 0.00001f;
    /// <summary>
    /// Rolled in SwitchAnimPlay("Attack") and then passed to CurHeroInfo.Attack.
    /// </summary>
    private bool isAttack1 = true;
    private float attackCDTimer = 0;
    //-------private params
    private static float lookBackCD = 5f;
    /// <summary>
    /// Counts up only while the look-back condition in CallUpdate holds. NPCLookBack resets it.
    /// </summary>
    private float lookBackTimer = 0f;
    //-------sEnd------------
    private bool beDead = false;
    //switch
    private float timeCounter4SwitchWay = 0f;
    //test
    private float farDis = 45f;
    /// <summary>
    /// Lower bound of the z gap that aiFunc reacts to. At 0, any positive gap up to farDis
    /// qualifies.
    /// </summary>
    private float nearDis = 0.0f;
    /// <summary>
    /// Seconds between follow checks in aiFunc while no lane change is under way. init overwrites
    /// it from the AI config.
    /// </summary>
    private float time4Follow = 1.5f;
    private float timeCounter4Follow = 0f;
    /// <summary>
    /// The side chosen when leaving the middle lane: 1 means left and 0 means right. It is
    /// re-rolled each time the NPC settles in the middle.
    /// </summary>
    private int Pro = 1;
    /// <summary>
    /// True while a lane change is still lerping. It stops correct from pulling the NPC back to its
    /// old lane, and it makes aiFunc skip its follow timer.
    /// </summary>
    private bool inSwitchWay = false;
    //end
    private bool bounceFlag = false;
    /// <summary>
    /// Set by GetTimeLength and consumed by Jump when bounceFlag is set.
    /// </summary>
    private float bounceHieght = 0f;
    /// <summary>
    /// Minimum clearance Jump uses over an obstacle. The static readonly initializer runs before
    /// any instance exists, so this starts at 2.5.
    /// </summary>
    private float m_jumpHeight = normalJumpHeight;
    private static readonly float normalJumpHeight = 2.5f;
    //itemModuleManager
    public bool IsJumpShoeTime = false;
    /// <summary>
    /// Not set in this class. While it is true, obstacle and player collisions are ignored, dash
    /// simulation pauses and lightning has no effect.
    /// </summary>
    public bool BeInDash = false;
    public bool BInBounceState;
    public bool BInAccelerateState;
    /// <summary>
    /// Owns the timed item effects. Update drives it each unpaused frame, and Reset ends all of
    /// them.
    /// </summary>
    private NPCItemModuleManager itemModuleManager = new NPCItemModuleManager();
    //---------
    //check role is pause!
    private float lastPosZ = 0;
    /// <summary>
    /// Interval in seconds between stuck checks.
    /// </summary>
    private float checkTime = 0.1f;
    private float currentTime = 0;
    //-----------shield-----------
    private GameObject shieldEffect;
    //dash process param
    private float dashCountTime = 4f;
    /// <summary>
    /// Maps an absolute DeltaDis threshold to a percent chance of granting a dash item, read in the
    /// listed ascending order; the first threshold not below the distance wins. For example, a
    /// DeltaDis of 120 matches 200 and gives 30.
    /// </summary>
    private IDictionary<float, int> dashSimulateConfigInfoMap = new Dictionary<float, int>()
    {
        {50, 0},
        {100, 15},
        {200, 30},
        {300, 50},
        {400,100}
    };
    /// <summary>
    /// Counts toward dashCountTime, and only while no dash is active and DeltaDis is not negative.
    /// </summary>
    private float dashCountTimer = 0f;
    //---------------------------
    //-------pass logic------
    private bool bInRoadTogger = true;
    /// <summary>
    /// simulateUpdate assigns this every unpaused frame from a downward raycast, so the setter acts
    /// as a transition detector. While off road it only accumulates time; on returning it re-rolls
    /// HP from the recorded value. Reset writes the backing field directly, so no HP roll happens
    /// there.
    /// </summary>
    public bool BInRoadTogger
    {
        get
        {
            return bInRoadTogger;
        }
        private set
        {
            // On the frame the NPC leaves the road, record the HP and start timing. That first
            // frame already counts.
            if(bInRoadTogger && !value)
            {
                hpTimer += Time.deltaTime;
                hpWhenOutRoad = CurPropety.NPCHP;
                bInRoadTogger = value;
            } else if(!bInRoadTogger && value)
            {
                // On the frame the NPC is back on the road, replace HP with a random value spread
                // around the recorded HP by the time spent away.
                CurPropety.NPCHP = simulateNPCHP(hpWhenOutRoad, hpTimer, CurPropetyBak.NPCHP);
                hpTimer = 0f;
                hpWhenOutRoad = 0;
                bInRoadTogger = value;
            } else if(!bInRoadTogger)
            {
                // Still off road: keep timing. Staying on road does nothing.
                hpTimer += Time.deltaTime;
            }
        }
    }
    /// <summary>
    /// Smaller capsule radius used while the SkillNew skill is equipped; it is swapped with the
    /// original shape by passCheck and initPassLogic.
    /// </summary>
    [SerializeField]
    private float passFactorRadius = 0.35f;
    /// <summary>
    /// Capsule height paired with passFactorRadius.
    /// </summary>
    [SerializeField]
    private float passFactorHeight = 2.8f;
    /// <summary>
    /// Captured in Start before initPassLogic may replace it, and restored by passCheck and
    /// initPassLogic.
    /// </summary>
    private float oriRadius;
    private float oriHeight;

    [SerializeField]
    private float hpParam = 120f;
    [SerializeField]
    private float lowerLimitHPParam = 0.2f;
    [SerializeField]
    private float upperLimitHPParam = 1f;
    private float hpTimer = 0f;
    private int hpWhenOutRoad = 0;
    /// <summary>
    /// Returns a random HP in [before - sub, before + sub], clamped to [20%, 100%] of the initial
    /// HP. Example: before 150, initial 200, 60 s away gives sub = 60/120*200 = 100, so the range
    /// 50..250 clamps to 50..200. The +1 on the result is needed because the int overload of
    /// Random.Range excludes its maximum.
    /// </summary>
    private int simulateNPCHP(int _hpBefore, float _dismissTime, int _initHP)
    {
        int sub = (int)(_dismissTime / hpParam * _initHP);
        int intercept_min = _hpBefore - sub;
        int lower_limit_hp = (int)(lowerLimitHPParam * _initHP); 
        if (intercept_min <= lower_limit_hp)
        {
            intercept_min = lower_limit_hp;
        }
        int intercept_max = _hpBefore + sub;
        int upper_limit_hp = (int)(upperLimitHPParam * _initHP);
        if(intercept_max >= upper_limit_hp)
        {
            intercept_max = upper_limit_hp;
        }
        return Random.Range(intercept_min, intercept_max + 1);
    }
    //---------------------------
    //------simulate logic-------
    private float numTimer = 0f, fruitTimer = 0f, coinTimer = 0f, monsterTimer = 0f;
    /// <summary>
    /// Runs only while the downward raycast misses. The theme id then picks one counter, and each
    /// time it reaches Factor.Key seconds it rolls against Factor.Value percent to credit a
    /// collected item with its buff, a coin or a monster kill to this NPC's entry in CurNPCMap.
    /// </summary>
    private void simulateUpdate(bool _pause)
    {
        if(_pause)
        {
            return;
        }
        // Cast straight down in world space from the NPC's pivot, up to 10 units.
        Ray _ray = new Ray(transform.position, new Vector3(0, -1, 0));
        RaycastHit _hitInfo;
        BInRoadTogger = Physics.Raycast(_ray, out _hitInfo, 10f);
        if (BInRoadTogger)
        {
            return;
        } 
        //number
        if (PKRunningLogic.m_pIns.ThemeID == 4)
        {
            numTimer += Time.deltaTime;
            // Key is the roll interval in seconds and Value the percent threshold. The timer
            // resets after every roll, whether the roll succeeds or not.
            if (numTimer >= CurPropety.NumFactor.Key)
            {
                if (Random.Range(0, 100) <= CurPropety.NumFactor.Value)
                {
                    // A number item grants both its configured buff and a collection count of one.
                    StudyItemType _type = StudyItemTool.RndOneNumer();
                    StudyItemBase _si = SIInfoManager.m_pIns.GetStudyItemConfigInfo(_type);
                    PKLogic.m_pIns.SI4NPCManager.GiveNPCBuff(PKLogic.m_pIns.CurNPCMap[CurNPCType], _si.BuffInfo);
                    PKLogic.m_pIns.CurNPCMap[CurNPCType].CurCollectionInfo.CollectItem(_type, 1);
                }
                numTimer = 0f;
            }
            return;
        } 
        //fruit
        if (PKRunningLogic.m_pIns.ThemeID == 3)
        {
            fruitTimer += Time.deltaTime;
            if (fruitTimer >= CurPropety.FruitFactor.Key)
            {
                if (Random.Range(0, 100) <= CurPropety.FruitFactor.Value)
                {
                    // Same flow as the number branch, drawing a random fruit instead.
                    StudyItemType _type = StudyItemTool.RndOneFruit();
                    StudyItemBase _si = SIInfoManager.m_pIns.GetStudyItemConfigInfo(_type);
                    PKLogic.m_pIns.SI4NPCManager.GiveNPCBuff(PKLogic.m_pIns.CurNPCMap[CurNPCType], _si.BuffInfo);
                    PKLogic.m_pIns.CurNPCMap[CurNPCType].CurCollectionInfo.CollectItem(_type, 1);
                }
                fruitTimer = 0f;
            }
            return;
        } 
        //coin
        if (PKRunningLogic.m_pIns.ThemeID == 2)
        {
            coinTimer += Time.deltaTime;
            if (coinTimer >= CurPropety.CoinFactor.Key)
            {
                if (Random.Range(0, 100) <= CurPropety.CoinFactor.Value)
                {
                    // Coins only increment the statistic; no buff is given.
                    PKLogic.m_pIns.CurNPCMap[CurNPCType].CurStatisticsInfo.Gold++;
                }
                coinTimer = 0f;
            }
            return;
        } 
        //monster
        if (PKRunningLogic.m_pIns.ThemeID == 5)
        {
            monsterTimer += Time.deltaTime;
            if (monsterTimer >= CurPropety.MonsterFactor.Key)
            {
                if (Random.Range(0, 100) <= CurPropety.MonsterFactor.Value)
                {
                    // Monster kills likewise only bump the statistic.
                    PKLogic.m_pIns.CurNPCMap[CurNPCType].CurStatisticsInfo.MonsterKill++;
                }
                monsterTimer = 0f;
            }
            return;
        }
    }
    //---------------------------
    //--------dash logic---------
    private void simulateDashUpdate(bool _pause)
    {
        if(_pause)
        {
            return;
        }
        if (BeInDash)
        {
            return;
        }
        if (PKProgressbar.m_pIns.DeltaDis < 0)
        {
            return;
        }
        dashCountTimer += Time.deltaTime;
        if (dashCountTimer >= dashCountTime)
        {
            // Stays 100 when the distance exceeds every threshold; for example, 450 gives a
            // certain dash.
            int _pro = 100;
            foreach (KeyValuePair<float, int> _kvp in dashSimulateConfigInfoMap)
            {
                if (Mathf.Abs(PKProgressbar.m_pIns.DeltaDis) <= _kvp.Key)
                {
                    _pro = _kvp.Value;
                    break;
                }
            }
            // Random.Range(0, 100) returns 0..99 and the test uses <=, so a chance of 0 still
            // succeeds 1 time in 100 and a chance of 100 always succeeds.
            if (Random.Range(0, 100) <= _pro)
            {
                AddItem(ItemType.ICPDash);
            }
            dashCountTimer = 0f;
        }

    }
    //---------------------------

    private void Awake()
    {
        // Components are looked up once here and cached for the whole life of the object.
        Controller = GetComponent(typeof(CharacterController)) as CharacterController;
        CurSpeedManager = GetComponent(typeof(NPCSpeedManager)) as NPCSpeedManager;
        // Uses the legacy Component.animation shortcut to the Animation on this GameObject.
        Anim = animation;
        CurHeroInfo = GetComponent<NPCHero>();
        //------ 
        CollisionFlag = CollisionFlags.None;
        //------
        CurAccLogic = GetComponent(typeof(NPCAccelerateTrickLogic)) as NPCAccelerateTrickLogic;
        CurBounceLogic = GetComponent(typeof(NPCBounceTrickLogic)) as NPCBounceTrickLogic;
        CurAnimEvent = GetComponent(typeof(NPCRoleAnimEvent)) as NPCRoleAnimEvent;
        CurRoleTexture = GetComponent(typeof(RoleTexture)) as RoleTexture;
        //------
        CurSpeedManager.ThisNPCControl = this;
        CurAccLogic.CurCtrl = this;
        CurBounceLogic.CurCtrl = this;
        // Created here because init calls CurRoleTextureLogic.Reset, which is why Init has to come
        // after Awake.
        CurRoleTextureLogic = new NPCSwitchRoleTextureLogic(this);
        //------
    }

    private void Update()
    {
        // Each step reads the same global pause flag, so all of them freeze together. Only
        // CallUpdate does anything while paused, namely the pre-start idle animation.
        CallUpdate(GameUIController.m_pIns.m_PauseGame);
        itemLogicUpdate(GameUIController.m_pIns.m_PauseGame);
        simulateUpdate(GameUIController.m_pIns.m_PauseGame);
        simulateDashUpdate(GameUIController.m_pIns.m_PauseGame);
        checkRoleIsStuck(GameUIController.m_pIns.m_PauseGame);
        #region lightning
        lightningCount(GameUIController.m_pIns.m_PauseGame);
        #endregion
        #region titan
        titaning(GameUIController.m_pIns.m_PauseGame);
        deTitaning(GameUIController.m_pIns.m_PauseGame);
        #endregion
    }
    //----
    public PKNPCType CurNPCType
    {
        get
        {
            return curNPCType;
        }
        // Setting the type also pushes it to NPCHero, so both components agree on which NPC map
        // entry this is.
        set
        {
            curNPCType = value;
            CurHeroInfo.CurNPCType = value;
        }
    }

    public void Init(PKNPCType _npcType, NPCSetting _setting, NPCProperty _property, ROW_TYPE _rowType)
    {
        // init needs CurRoleTextureLogic, which is created in Awake. backUp keeps a copy of the
        // property (a struct), so CurPropetyBak keeps the full HP that heal and revive go back to.
        init(_setting, _property);
        backUp(_setting, _property);
        // Assigned after init so that CurHeroInfo receives the type only once the stats are in
        // place.
        CurNPCType = _npcType;
        CurCharacterState = CharacterState.Running;
        playRunAnim();
        bounceFlag = false;
        bounceHieght = 0f;
        // The starting lane; correct centres on its x from the next frame on.
        CurRunWay = _rowType;
    }

    private void init(NPCSetting _setting, NPCProperty _property)
    {
        // Immediately replaced by the 22 boost in AccelerationReset; this configured value returns
        // in CallUpdate from CurPropety.
        RunSpeed = _property.NPCRunSpeed;
        AccelerationReset();
        // The AI tuning (switch cadence, attack cooldown, follow range) is looked up by the
        // property's AI level.
        NPCAI _ai = PKLogic.m_pIns.NPCConfigInfo.AIMap[_property.AILevel];
        TimeLength4Switch = _ai.SwitchCD;
        SwitchPro = _ai.SwitchPro;
        AttackCD = _ai.AtkCD;
        farDis = _ai.FarDis;
        time4Follow = _ai.FollowCD;
        CurSkill = null;
        CurSkill = NPCSkillLogicManager.m_pIns.GetSkill(_setting.CurSkillType);
        CurPropety = _property;
        // A static field, so the value is shared by every NPCSpeedManager rather than held per
        // NPC.
        NPCSpeedManager.m_spDelta = _property.NPCDeltaSpeed;
        // Going through the property also destroys any existing shield effect.
        BeInShield = false;
        if(BeInTitan)
        {
            // With isResetTitan set, the BeInTitan setter still raises OnTitanStateChange but
            // restores scale, radius and run-animation speed at once instead of starting the
            // shrink.
            isResetTitan = true;
            BeInTitan = false;
            isResetTitan = false;
        }
        //------lightning------
        enableLightning = false;
        lightningTimer = 0f;
        BeInLightning = false;
        CurRoleTextureLogic.Reset();
        //-----------
    }

    private void backUp(NPCSetting _setting, NPCProperty _property)
    {
        CurSettingBak = _setting;
        CurPropetyBak = _property;
    }

    public void Reset()
    {
        // Stops any grow or shrink in progress and hides all three lightning effects before the
        // stats are reinitialised.
        resetTitan();
        CollisionFlag = CollisionFlags.None;
        VerticalSpeed = 0f;
        CurCharacterState = CharacterState.Running;
        playRunAnim();
        bounceFlag = false;
        bounceHieght = 0f;
        // Uses the backed-up setting and property, so the HP is full again.
        init(CurSettingBak, CurPropetyBak);
        CurAccLogic.Reset();
        CurBounceLogic.Reset();
        CurSpeedManager.Reset();
        timeCounter4SwitchWay = 0f;
        attackCDTimer = 0f;
        beDead = false;
        // Clears the shared death flag that CallUpdate and other code read.
        RoleControl.m_pIns.NPCIsDead = false;
        ResetItemManager();
        //------simulate logic param
        numTimer = 0f;
        fruitTimer = 0f;
        coinTimer = 0f;
        monsterTimer = 0f;
        //------dash process
        dashCountTimer = 0f;
        //--param
        bInRoadTogger = true;
        hpTimer = 0f;
        hpWhenOutRoad = 0;
        beginRun = false;
        startAnimPlay = false;
        // Re-applies the capsule shape for the equipped skill, which init may have changed.
        initPassLogic();
        // The HP bar shows again once CallUpdate sees the real start.
        NPCViewLogic.m_pIns.HideHP();
    }

    /// <summary>
    /// 将缩放和物理属性置于初始状态
    /// </summary>
    private void resetTitaning()
    {
        // Uses the values captured when titan began; before any titan they are the defaults
        // Vector3.one and 0.2.
        transform.localScale = oriScale;
        Controller.radius = radiusBak;
        runAnimSpeed = oriRunAnimSpeed;
    }

    private void resetTitan()
    {
        // Either phase can be cut short; both restore the same captured values.
        if (BeTitaning)
        {
            BeTitaning = false;
            resetTitaning();
        }
        if (BeDeTitaning)
        {
            BeDeTitaning = false;
            resetTitaning();
        }
        resetLightningEffectBefore();
        resetLightningEffect();
        resetLightningEffectAfter();
    }

    private void Start()
    {
        // Start runs after Awake and, for objects created at runtime, after Init if Init is called
        // in the same frame. initPassLogic reads CurSkill, so Init must have run before this
        // point.
        oriHeight = Controller.height;
        oriRadius = Controller.radius;
        initPassLogic();
    }

    private void initPassLogic()
    {
        // SkillNew NPCs start with the pass capsule; every other skill keeps the shape captured in
        // Start.
        if (CurSkill.CurSkillType.Equals(SkillType.SkillNew))
        {
            Controller.height = passFactorHeight;
            Controller.radius = passFactorRadius;
        }
        else
        {
            Controller.height = oriHeight;
            Controller.radius = oriRadius;
        }
    }

    public void Jump()
    {
        // A titan NPC never jumps; it smashes obstacles in OnControllerColliderHit instead.
        if(BeInTitan)
        {
            return;
        }
        if (bounceFlag)
        {
            // A pending bounce launches even when airborne, since this runs before the ground
            // check.
            VerticalSpeed = Common.CalculateJumpVerticalSpeed(bounceHieght, Gravity);
            bounceFlag = false;
            bounceHieght = 0f;
        }
        if (!IsGrounded())
        {
            return;
        }
        // The probe points along world +z, not transform.forward, and reaches 5 units ahead.
        Ray _ray = new Ray(transform.position, new Vector3(0, 0, 1));
        RaycastHit _hit;
        if(Physics.Raycast(_ray, out _hit, 5f))
        {
            if(RoleControl.tagHitHpMap.ContainsKey(_hit.collider.gameObject.tag) ||
                _hit.collider.gameObject.tag.Equals("Car")) //process car
            {
                //check height
                Bounds _bounds = _hit.collider.bounds;
                float _colliderHieght = _bounds.size.y * 1f;
                // Obstacles taller than 3.5 are not jumped. Setting the counter to its limit makes
                // callSwitch, later in the same CallUpdate, roll for a lane change.
                if(_colliderHieght > 3.5f)
                {
                    timeCounter4SwitchWay = TimeLength4Switch;
                    return;
                }
                // Clears at least m_jumpHeight. Example: a 1.8 tall car with the normal 2.5 gives
                // 2.5 + 0.3 = 2.8.
                if (m_jumpHeight > _colliderHieght)
                {
                    _colliderHieght = m_jumpHeight;
                }
                VerticalSpeed = Common.CalculateJumpVerticalSpeed(_colliderHieght + 0.3f, Gravity);
                SwitchAnimPlay("Jump");
            }
        }
    }

    //--
    private void applyGravity()
    {
        // Only called from CallUpdate when the last Move reported no contact and y > 0.
        VerticalSpeed = IsGrounded() ? 0 : VerticalSpeed - Gravity * Time.deltaTime;
    }

    private void AccelerationReset( )
    {
        // Each init starts with a 2 s boost at speed 22. CallUpdate drops it back to the
        // configured run speed once m_fTimer passes 2.
        m_fAccelerationTime = 2.0f;
        m_fTimer = 0f;
        RunSpeed = 22f;
        m_bChangeSpeed = true;
    }

    public void PlayStartPaperAnim()
    {
        // Guarded by startAnimPlay so the NPC is parented to the player's paper plane only once
        // per run. Reset clears the flag.
        if (!startAnimPlay)
        {
            transform.parent = RoleRunLogic.m_pIns.ModelLogicObj.GetComponent<RoleControl>().PaperPlaneObj.transform;
            transform.localPosition = new Vector3(1.5f, 1.7f, 0.85f);
            transform.localEulerAngles = new Vector3(0f, -90f, 0f);
            startAnimPlay = true;
            // After 3.1 s playIdle detaches the NPC again.
            Invoke("playIdle", 3.1f);
        }
    }

    private void playIdle()
    {
        // Detached at its current world position and facing along world +z.
        transform.parent = null;
        transform.localEulerAngles = Vector3.zero;
    }

    private void playAnimBeforeStart()
    {
        // Invoked every paused frame on the main panel; CrossFade on an already-playing clip keeps
        // it going.
        Anim["Joke1"].speed = jokeAnimationSpeed;
        Anim["Joke1"].wrapMode = WrapMode.Loop;
        Anim.CrossFade("Joke1");
        PlayStartPaperAnim();
    }

    public void CallUpdate(bool _pause = false)
    {
        if(_pause)
        {
            // Before the real start, the NPC loops an idle clip and rides the paper plane.
            if(UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL && !CameraFocus.GameStartTruly)
            {
                playAnimBeforeStart();
            }
            return;
        }
        //has dead
        if (beDead || RoleControl.m_pIns.m_bDead)
        {
            return;
        }
        // Runs once per run, on the first unpaused frame after the real start.
        if(!beginRun && CameraFocus.GameStartTruly)
        {
            beginRun = true;
            playRunAnim();
            NPCViewLogic.m_pIns.ShowHP(1f);
        }
        m_fTimer += Time.deltaTime;
        // Ends the start boost. m_bChangeSpeed ensures it happens only once per init.
        if ( m_fTimer > m_fAccelerationTime && m_bChangeSpeed)
        {
            RunSpeed = CurPropety.NPCRunSpeed;
            m_bChangeSpeed = false;
        }
        //相对自己
        Jump();
        if(transform.position.y < 0)
        {
            VerticalSpeed = 0;
        }
        Vector3 _dir = transform.forward;
        Vector3 _moveDelta = _dir * RunSpeed * CurSpeedManager.speed
            + new Vector3(0, VerticalSpeed, 0);
        _moveDelta *= Time.deltaTime;
        // Forward motion follows transform.forward while the vertical part is in world space, and
        // the frame's collision flags are stored for grounding and lane logic.
        CollisionFlag = Controller.Move(_moveDelta);
        //---------------for real
        Vector3 _worldDir = _moveDelta;
        _worldDir.y = 0;
        // This NPC's length is the player's length plus the z gap scaled by 1.05. For example,
        // player length 500 and 10 units ahead gives 510.5.
        PKLogic.m_pIns.CurNPCMap[CurNPCType].CurStatisticsInfo.Length =
            RoleRunLogic.m_pIns.CurStatisticsInfo.Length + (transform.position.z - RoleControl.m_pIns.transform.position.z) * 1.05f;
        callSwitch();
        PKProgressbar.m_pIns.UpdateNPCPos(transform.position);
        if(BeInDash)
        {
            PKProgressbar.m_pIns.UpdateNPCState(PKStatus.Dashing);
        }
        // Returns the progress bar to Running once a dash ends.
        if(PKProgressbar.m_pIns.NPCInfo.CurStatus == PKStatus.Dashing && !BeInDash)
        {
            PKProgressbar.m_pIns.UpdateNPCState(PKStatus.Running);
        }
        if (CollisionFlag == CollisionFlags.None)
        {
            //用自由下落过程修复隆起物上的掉落
            if(transform.position.y > 0)
            {
                applyGravity();
            }
        } 
        correct();
        //==attack logic==
        if (attackCDTimer >= AttackCD)
        {
            Attack();
        }
        else
        {
            attackCDTimer += Time.deltaTime;
        }
        //test
        if(PKProgressbar.m_pIns.DeltaDis < -1f && PKProgressbar.m_pIns.DeltaDis > -50f)
        {
            if(lookBackTimer >= lookBackCD)
            {
                NPCLookBack();
            }
            else
            {
                lookBackTimer += Time.deltaTime;
            }
        }
        //--
        float _deltaZ = transform.position.z - CameraController.m_pIns.transform.position.z;
        NPCViewLogic.m_pIns.UpdateNPCHP(_deltaZ, HPRoot.transform.position);
    }
    //---------
    private void correct()
    {
        // Skipped mid-switch so it does not fight the lane change, and on side contact so it does
        // not push into a wall.
        if(inSwitchWay)
        {
            return;
        }
        if(CollisionFlag == CollisionFlags.Sides)
        {
            return;
        }
        if (CurRunWay == ROW_TYPE.LEFT)
        {
            if (Mathf.Abs(transform.position.x + 2) > deltaCondition)
            {
                smothMove(-2f);
            }
            else
            {
                transform.position = transform.position.SetX(-2.0f);
            }
        }
        else if (CurRunWay == ROW_TYPE.RIGHT)
        {
            if(Mathf.Abs(transform.position.x - 2) > deltaCondition)
            {
                smothMove(2f);
            }
            else
            {
                transform.position = transform.position.SetX(2f);
            }
        }
        else
        {
            if(Mathf.Abs(transform.position.x) > deltaCondition)
            {
                smothMove(0f);
            }
            else
            {
                transform.position = transform.position.SetX(0f);
            }
        }
    }

    public void Attack()
    {
        // Titan blocks attacks without resetting the cooldown timer.
        if(BeInTitan)
        {
            return;
        }
        attackCDTimer = 0f;
        SwitchAnimPlay("Attack");
        // Damage comes from the current property, so buffs to NPCAtk take effect at once.
        CurHeroInfo.Attack(CurPropety.NPCAtk, isAttack1);
    }

    //test
    private void NPCLookBack()
    {
        // The NPCLookBack component is fetched on each call and must exist on this GameObject.
        lookBackTimer = 0f;
        GetComponent<NPCLookBack>().LookBack(CurNPCType);
    }
    //-switch--
    public void SlideLeft()
    {
        // 1 selects left when leaving the middle lane; from a side lane, any call heads to the
        // middle.
        switchRunWay(1);
    }
    
    public void SlideRight()
    {
        // 0 selects right.
        switchRunWay(0);
    }
    //----
    public void BeAttack(int _hitPoint)
    {
        //in titan state
        if(BeInTitan)
        {
            // No damage is taken in titan.
            return;
        }
        //in shield state
        if(BeInShield)
        {
            // The shield absorbs exactly one hit and is removed by it.
            BeInShield = false;
            return;
        }
        beAttack(_hitPoint);
    }

    private void beAttack(int _hitPoint)
    {
        // Marks the hit on the progress bar before the HP change, including on lethal hits.
        PKProgressbar.m_pIns.UpdateNPCState(PKStatus.BeAttack);
        SwitchAnimPlay("BeAttack");
        // The hit is non-lethal only when HP strictly exceeds it. With 30 HP, a hit of 30 kills.
        if (CurPropety.NPCHP > _hitPoint)
        {
            CurPropety.NPCHP -= _hitPoint;
            // The bar shows the fraction of backed-up maximum HP, for example 150/200 = 0.75.
            NPCViewLogic.m_pIns.ShowHP(CurPropety.NPCHP * 1f / CurPropetyBak.NPCHP);
        }
        else
        {
            CurPropety.NPCHP = 0;
            //add anim
            PKProgressbar.m_pIns.UpdateNPCState(PKStatus.Dead);
            // The cast happens only when the skill is Revive. If UseReviveSkill returns true, the
            // NPC survives and RealDead is never sent.
            if(CurSkill.CurSkillType.Equals(SkillType.Revive)
                && ((NPCSkillRevive)CurSkill).UseReviveSkill(this))
            {
                return;
            }
            PKProgressbar.m_pIns.UpdateNPCState(PKStatus.RealDead);
            // Setting both death flags stops CallUpdate for this NPC from the next frame.
            beDead = true;
            RoleControl.m_pIns.NPCIsDead = true;
            SwitchAnimPlay("Dead");
            PKLogic.m_pIns.Accounts(CurNPCType);
            // Settles the match for this NPC type and ends the game through the death screen.
            GameUIController.m_pIns.EnterDeath(DEATH_TYPE.BURN, PKEND_TYPE.NPCDeath);
        }
    }

    public void HealHP(int _deltaHP)
    {
        // Healing is capped at the backed-up maximum. With 180 of 200 HP, healing 50 gives 200.
        if((CurPropety.NPCHP + _deltaHP) > CurPropetyBak.NPCHP)
        {
            CurPropety.NPCHP = CurPropetyBak.NPCHP;
        } 
        else
        {
            CurPropety.NPCHP += _deltaHP;
        }
    }

    public void Revive(float _rate)
    {
        PKProgressbar.m_pIns.UpdateNPCState(PKStatus.Revive);
        // The rate is a fraction of maximum HP; 0.5 of 200 gives 100.
        CurPropety.NPCHP = (int)(CurPropetyBak.NPCHP * _rate);
        // The revived NPC is placed at the middle lane so correct does not pull it elsewhere.
        transform.position = transform.position.SetX(0);
        CurRunWay = ROW_TYPE.MIDDLE;
        //添加复活后相关属性设置
        CollisionFlag = CollisionFlags.None;
        VerticalSpeed = 0f;
        CurCharacterState = CharacterState.Running;
        bounceFlag = false;
        bounceHieght = 0f;
        CurAccLogic.Reset();
        CurBounceLogic.Reset();
        timeCounter4SwitchWay = 0f;
        attackCDTimer = 0f;
        BeInShield = false;
        BeInTitan = false;
        BeInLightning = false;
        // Cancels a lightning countdown in progress and hides its warning effect.
        if(enableLightning)
        {
            enableLightning = false;
            lightningTimer = 0f;
            SoundController.m_pIns.StopSound("PreLightning");
            resetLightningEffectBefore();
        }
    }

    public bool IsGrounded()
    {
        return (CollisionFlag & CollisionFlags.Below) != 0;
    }

    private void callSwitch()
    {
        // On a successful roll the counter is not cleared, so the lane change advances one lerp
        // step on each later frame whose roll also succeeds. The counter resets when the change
        // completes or a roll fails.
        if (timeCounter4SwitchWay >= TimeLength4Switch)
        {
               if (Random.Range(0, 100) <= SwitchPro)
               {
                   switchRunWay();
               }
               else
               {
                   timeCounter4SwitchWay = 0f;
               }
        }
        else
        {
            timeCounter4SwitchWay += Time.deltaTime;
            //add ai
            aiFunc();
        }
    }

    private void aiFunc()
    {
        // Outside a lane change, the follow check runs only once per time4Follow seconds.
        if(!inSwitchWay)
        {
            if(timeCounter4Follow <= time4Follow)
            {
                timeCounter4Follow += Time.deltaTime;
                return;
            }
            else
            {
                timeCounter4Follow = 0f;
            }
        }
        // When sharing the player's lane and ahead by a gap within (nearDis, farDis), the NPC
        // moves aside. With farDis 45, being 10 units ahead triggers it.
        if (CurRunWay == RoleControl.m_pIns.GetCurRowType())
        {
            float _deltaZ = (transform.position.z - RoleControl.m_pIns.transform.position.z);
            if (_deltaZ > nearDis && _deltaZ < farDis)
            {
                switchRunWay();
                timeCounter4SwitchWay = 0f;
            }
        }
        else
        {
            // In another lane with the player ahead within range, the NPC steers toward the
            // player's lane.
            float _deltaZ = (RoleControl.m_pIns.transform.position.z - transform.position.z);
            if (_deltaZ > nearDis && _deltaZ < farDis)
            {
                if (RoleControl.m_pIns.GetCurRowType() == ROW_TYPE.RIGHT)
                {
                    switchRunWay(0);
                }
                else if (RoleControl.m_pIns.GetCurRowType() == ROW_TYPE.LEFT)
                {
                    switchRunWay(1);
                } else
                {
                    switchRunWay();
                }
                timeCounter4SwitchWay = 0f;
            }
        }
    }

    /// <summary>
    /// Only this class changes the lane, and only when a switch completes, in Init, or in Revive.
    /// </summary>
    public ROW_TYPE CurRunWay
    {
        get;
        private set;
    }

    /// <summary>
    /// Each call advances a lane change by one lerp step. -1 keeps the last Pro, and 1 or 0
    /// overrides it. Changes from a side lane always head to the middle, and any move is skipped if
    /// canSlider finds a car or bridge within 2 units.
    /// </summary>
    private void switchRunWay(int _pro = -1)
    {
        float _middle = 0.1f;
        if (CurRunWay == ROW_TYPE.MIDDLE)
        {
            if (_pro != -1)
            {
                Pro = _pro;
            }
            if (Pro == 1 && canSlider(new Vector3(-1.0f, 0, 0)))  //left
            {
                // x > -2 means the NPC has not yet reached the left lane.
                commonSwitchSide(transform.position.x > -2.0f, -2.0f, ROW_TYPE.LEFT);
            }
            else if (Pro == 0 && canSlider(new Vector3(1.0f, 0, 0)))  //right
            {
                commonSwitchSide(transform.position.x < 2.0f, 2.0f, ROW_TYPE.RIGHT);
            }
        } 
        else if (CurRunWay == ROW_TYPE.LEFT)
        {
            if(canSlider(new Vector3(1.0f, 0, 0)))
            commonSwitchMiddle(transform.position.x < 0.0f, _middle);
        } 
        else
        {
            if(canSlider(new Vector3(-1.0f, 0, 0)))
            commonSwitchMiddle(transform.position.x > 0.0f, _middle);
        }
    }

    private void commonSwitchMiddle(bool _state, float _factor)
    {
        // Keeps lerping until within _factor of x = 0 or past it, then snaps, clears the switch
        // flag and timer, and re-rolls Pro to 0 or 1.
        if (_state && Mathf.Abs(transform.position.x) > _factor)
        {
            inSwitchWay = true;
            smothMove(0);
        }
        else
        {
            inSwitchWay = false;
            CurRunWay = ROW_TYPE.MIDDLE;
            timeCounter4SwitchWay = 0f;
            transform.position = transform.position.SetX(0f);
            Pro = Random.Range(0, 2);
        }
    }

    private void commonSwitchSide(bool _state, float _condition, ROW_TYPE _rowType)
    {
        float _middle = 0.1f;
        // Same completion rule as commonSwitchMiddle, against the target side x, but Pro is left
        // unchanged.
        if (_state && Mathf.Abs(transform.position.x - _condition) > _middle)
        {
            inSwitchWay = true;
            smothMove(_condition);
        }
        else
        {
            inSwitchWay = false;
            CurRunWay = _rowType;
            timeCounter4SwitchWay = 0f;
            transform.position = transform.position.SetX(_condition);
        }
    }

    private void smothMove(float _x)
    {
        float _speed = 5f;
        Vector3 _targetPos = new Vector3(_x, transform.position.y, transform.position.z);
        // Moves a fraction deltaTime*5 of the remaining gap each frame. At 60 fps, going from 0
        // toward -2 covers about 0.17 in the first step. The motion only approaches the target,
        // which is why callers snap within a tolerance.
        transform.position = Vector3.Lerp(transform.position, _targetPos, Time.deltaTime * _speed);
    }

    private bool canSlider(Vector3 _direction)
    {
        // Casts 2 units sideways; only car, bridge and the third tagged collider type block the
        // move, and any other hit still allows it.
        Ray _ray = new Ray(transform.position, _direction);
        RaycastHit _hitInfo;
        if (Physics.Raycast(_ray, out _hitInfo, 2f))
        {
            string _tag = _hitInfo.collider.gameObject.tag;
            if (_tag.Contains(CommonStr.Instance.CarStr) ||
                _tag.StartsWith(CommonStr.Instance.BridgeStr) ||
                _tag.StartsWith(CommonStr.Instance.MuQiaoStr))
            {
                return false;
            }
        }
        return true;
    }

    //------
    private int computeHitHP(string _tag)
    {
        // Damage grows by 5 for each full 1000 units of |z| from 10. At z = 3500 the hit is 25,
        // and it reaches the 1000 cap at z = 198000.
        float _deltaZ = Mathf.Abs(transform.position.z);
        int _hitHP = 10 + (int)(_deltaZ / 1000) * 5;
        if(_hitHP > 1000)
        {
            _hitHP = 1000;
        }
        return _hitHP;
    }

    private void OnControllerColliderHit(ControllerColliderHit clder)
    {
        string _tag = clder.gameObject.tag;
        // In titan, obstacles, bridges and cars are hidden on contact and cause no damage.
        if(BeInTitan)
        {
            if(RoleControl.tagHitHpMap.ContainsKey(_tag) || 
                _tag.StartsWith(CommonStr.Instance.BridgeStr) || _tag.Contains(CommonStr.Instance.CarStr) ||
                _tag.StartsWith(CommonStr.Instance.MuQiaoStr))
            {
                clder.gameObject.HideWholeGameobject();
                RoleControl.m_pIns.CreateHitEffect(transform);
            }
            return;
        }
        if (RoleControl.tagHitHpMap.ContainsKey(_tag) || _tag.Contains(CommonStr.Instance.CarStr))
        {
            // While dashing, further contact with this collider is ignored for the rest of its
            // life.
            if(BeInDash)
            {
                Physics.IgnoreCollision(Controller.collider, clder.collider);
                return;
            }
            RoadHelpCollider _roadHelp = clder.collider.gameObject.GetComponent(typeof(RoadHelpCollider)) as RoadHelpCollider;
            if (_roadHelp != null)
            {
                // A SkillNew NPC may pass through without damage; see passCheck.
                if(passCheck())
                {
                    return;
                }
                // Each road-help collider damages at most once, and the pair stops colliding
                // afterwards.
                if (!_roadHelp.m_bHit)
                {
                    Physics.IgnoreCollision(clder.collider, Controller.collider);
                    _roadHelp.SetBeHit(true);
                    int _hitHP = computeHitHP(_tag);
                    BeAttack(_hitHP);
                }
            }
        }
        else if (clder.gameObject.CompareTag(CommonStr.Instance.PlayerStr))
        {
            if(BeInDash)
            {
                Physics.IgnoreCollision(Controller.collider, clder.collider);
                return;
            }
            // Touching the player cancels the player's acceleration and bounce tricks.
            AccelerateTrickLogic.m_pIns.RestoreSpeed();
            BounceTrickLogic.m_pIns.RestoreSpeed();
            // If the player is level or ahead, the player gets +2 run speed, otherwise -2. The
            // coroutine undoes it after 0.3 s, and none of this happens while the player is in
            // titan.
            if (clder.gameObject.transform.position.z >= transform.position.z)
            {
                if(!RoleRunLogic.m_pIns.BeInTitan)
                {
                    RoleControl.m_pIns.m_runSpeed += 2f;
                    StartCoroutine(delayTest(-2f));
                }
            }
            else
            {
                if(!RoleRunLogic.m_pIns.BeInTitan)
                {
                    RoleControl.m_pIns.m_runSpeed -= 2f;
                    StartCoroutine(delayTest(2f));
                }
            }
        }
        }

    /// <summary>
    /// Restores the tricks again and adds the opposite delta, so the player's speed returns to its
    /// earlier value unless something else changed it meanwhile.
    /// </summary>
    private System.Collections.IEnumerator delayTest(float _delta)
    {
        yield return new WaitForSeconds(0.3f);
        AccelerateTrickLogic.m_pIns.RestoreSpeed();
        BounceTrickLogic.m_pIns.RestoreSpeed();
        RoleControl.m_pIns.m_runSpeed += _delta;
    }

    /// <summary>
    /// Maps logical names to clips. One-shot clips schedule playRunAnim after clip length divided
    /// by speed; a 0.9 s attack at speed 1.8 returns to run after 0.5 s. Names not listed do
    /// nothing.
    /// </summary>
    public void SwitchAnimPlay(string _animName)
    {
        if(_animName.Equals("Run"))
        {
            _animName = "run";
            Anim[_animName].speed = runAnimSpeed;
            Anim[_animName].wrapMode = WrapMode.Loop;
            Anim.CrossFade(_animName);
            CurCharacterState = CharacterState.Running;
            // Returning to run also clears the lane-switch flag, so a lane change in progress is
            // treated as finished by correct.
            inSwitchWay = false;
        }
        else if(_animName.Equals("BeAttack"))
        {
            _animName = "hurt";
            Anim[_animName].speed = beAttackAnimSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);
            //test
            Invoke("playRunAnim", Anim[_animName].clip.length / Anim[_animName].speed);
        }
        else if(_animName.Equals("Attack"))
        {
            // Random.Range(1, 3) yields 1 or 2, so each value of isAttack1 is equally likely.
            isAttack1 = Random.Range(1, 3) == 1 ? true : false;
            if(isAttack1)
            {
                _animName = "attack1";
            }
            else
            {
                _animName = "attack1";
            }
            Anim[_animName].speed = attackAnimSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);
            //test
            Invoke("playRunAnim", Anim[_animName].clip.length / Anim[_animName].speed);
            CurCharacterState = CharacterState.Attacking;
        }
        else if(_animName.Equals("Jump"))
        {
            // Role1 has its own jump clip.
            if(CurNPCType == PKNPCType.Role1)
            {
                _animName = "jump1";
            }
            else
            {
                _animName = "jump";
            }
            Anim[_animName].speed = jumpAnimSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);
            Invoke("playRunAnim", Anim[_animName].clip.length / Anim[_animName].speed);
            CurCharacterState = CharacterState.Jumping;
        } 
        else if(_animName.Equals("Dead"))
        {
            // Here the logical name doubles as the clip name. No run animation is scheduled, so
            // the NPC stays in the dead pose.
            Anim[_animName].speed = dieAnimSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);
        }
    }

    private void playRunAnim()
    {
        SwitchAnimPlay("Run");
    }

    private void OnTriggerEnter(Collider clder)
    {
        //titan logic
        if(BeInTitan)
        {
            // In titan, trick pads are switched off on contact and have no effect. Any other
            // trigger still falls through to the checks below.
            if (clder.gameObject.CompareTag(CommonStr.Instance.BounceTrickStr) ||
                clder.gameObject.CompareTag(CommonStr.Instance.DeBounceTrickStr) ||
                clder.gameObject.CompareTag(CommonStr.Instance.AccelerateTrickStr) ||
                clder.gameObject.CompareTag(CommonStr.Instance.DecelerateTrickStr) ||
                clder.gameObject.CompareTag(CommonStr.Instance.MudTrickStr))
            {
                clder.gameObject.SetActive(false);
                RoleControl.m_pIns.CreateHitEffect(transform);
                return;
            }
        }
        //--
        if (clder.gameObject.layer == Common.ROAD_TRIGGER)
        {
            if (clder.gameObject.CompareTag(CommonStr.Instance.BounceTrickStr))
            {
                BounceTrick _bounceTrick = clder.transform.GetComponent<BounceTrick>();
                // Bounce and de-bounce pads share one path; the BounceTrick component on the pad
                // decides the effect.
                CurBounceLogic.StartBounce(_bounceTrick);
                clder.gameObject.GetComponentInChildren<Animation>().Play();
            }
            else if (clder.gameObject.CompareTag(CommonStr.Instance.DeBounceTrickStr))
            {
                BounceTrick _bounceTrick = clder.transform.GetComponent<BounceTrick>();
                CurBounceLogic.StartBounce(_bounceTrick);
                clder.gameObject.GetComponentInChildren<Animation>().Play();
            }
            else if (clder.gameObject.CompareTag(CommonStr.Instance.AccelerateTrickStr))
            {
                AccelerateTrick _accTrick = clder.transform.GetComponent<AccelerateTrick>();
                CurAccLogic.StartAccelerate(_accTrick);
                //audio
                SoundController.m_pIns.PlaySoundByName("Sprint");
            }
            else if (clder.gameObject.CompareTag(CommonStr.Instance.DecelerateTrickStr))
            {
                DecelerateTrick _decTrick = clder.transform.GetComponent<DecelerateTrick>();
                CurAccLogic.StartDecelerate(_decTrick);
                //audio
                SoundController.m_pIns.PlaySoundByName("Sprint");
            }
        }
    }

    //------------------------------------
    //this method need use start speed
    public float GetTimeLength(float _height)
    {
        // Stored so the next Jump after ActiveJump launches to this height.
        bounceHieght = _height;
        // The launch speed divided by gravity is the time gravity takes to cancel it, that is, the
        // time to the apex.
        return Common.CalculateJumpVerticalSpeed(_height, Gravity) / Gravity;
    }

    public void ActiveJump()
    {
        // Consumed by the next Jump call, even in mid-air.
        bounceFlag = true;
    }

    public void ActiveJumpItem(float _jumpHeight)
    {
        // Raises the minimum obstacle clearance until RestoreJump.
        m_jumpHeight = _jumpHeight;
        IsJumpShoeTime = true;
    }

    public void RestoreJump()
    {
        IsJumpShoeTime = false;
        m_jumpHeight = normalJumpHeight;
    }

    public void AddItem(int _type)
    {
        // The item module scales its effect by this NPC's item level.
        itemModuleManager.AddItem(_type, CurPropety.ItemLevel, this);
    }

    public void SetEnableSorbCoin(bool _able)
    {
        itemModuleManager.SorbCoin = _able;
    }

    public bool BeSorbCoin()
    {
        return itemModuleManager.SorbCoin;
    }

    /// <summary>
    /// Raised by the BeInTitan setter on every change, including resets, and before the field takes
    /// the new value.
    /// </summary>
    public event System.Action<bool> OnTitanStateChange;
    public void ResetItemManager()
    {
        itemModuleManager.EndAllItem();
    }

    private void itemLogicUpdate(bool _pause)
    {
        if(_pause)
        {
            return;
        }
        itemModuleManager.Update();
    }

    private void checkRoleIsStuck(bool _pause)
    {
        if(_pause)
        {
            return;
        }
        // Every 0.1 s, a z advance between 0 and 0.1 is treated as stuck and the NPC is lifted 1.5
        // up. At RunSpeed 14 and a speed factor of 1, normal running covers 1.4 units per check
        // and passes. Moving backward is not treated as stuck.
        currentTime += Time.deltaTime;
        if (currentTime >= checkTime)
        {
            float _res = transform.localPosition.z - lastPosZ;
            if (_res >= 0.0f && _res < 0.1f)
            {
                Vector3 _vec = transform.localPosition;
                _vec.y += 1.5f;
                transform.localPosition = _vec;
            }
            lastPosZ = transform.localPosition.z;
            currentTime = 0f;
        }
    }

    //-----------
    private bool passCheck()
    {
        // Only SkillNew NPCs can pass through obstacles.
        if(!CurSkill.CurSkillType.Equals(SkillType.SkillNew))
        {
            return false;
        }
        // In the pass shape, switch back to the original capsule, report a pass so no damage is
        // taken, and re-check in 0.1 s. In any other shape, the pass shape is set and the hit
        // counts.
        if(Mathf.Approximately(Controller.radius, passFactorRadius))
        {
            Controller.height = oriHeight;
            Controller.radius = oriRadius;
            Invoke("delayRestore", 0.1f);
            return true;
        }
        Controller.height = passFactorHeight;
        Controller.radius = passFactorRadius;
        return false;
    }

    private void delayRestore()
    {
        // If nothing has restored the pass shape within 0.1 s, the skill is used and the pass
        // shape is set again.
        if(!Mathf.Approximately(Controller.radius, passFactorRadius))
        {
            ((NPCSkillNew)CurSkill).UseSkill(this);
            Controller.height = passFactorHeight;
            Controller.radius = passFactorRadius;
        }
    }

    //shield
    private bool beInShield = false;
    /// <summary>
    /// Setting it true creates the effect once and parents it; setting it false destroys it. A
    /// destroyed object compares equal to null in Unity, so the next activation creates a fresh
    /// effect.
    /// </summary>
    public bool BeInShield
    {
        get
        {
            return beInShield;
        }
        set
        {
            beInShield = value;
            if(beInShield)
            {
                //initial
                if (null == shieldEffect)
                {
                    shieldEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SHIELD, Vector3.zero, Quaternion.identity);
                }
                shieldEffect.transform.parent = transform;
                shieldEffect.transform.localPosition = new Vector3(0f, 0.7f, -0.5f);
            } else
            {
                if(shieldEffect != null)
                {
                    Destroy(shieldEffect);
                }
            }
        }
    }
    #region ------------titan-------
    /// <summary>
    /// When true, the BeInTitan setter only restores scale, radius and run-animation speed instead
    /// of starting the shrink.
    /// </summary>
    private bool isResetTitan = false;
    private bool beInTitan = false;
    /// <summary>
    /// Acts only when the value changes. The event fires first, then the field updates, and
    /// BeTitaning and BeDeTitaning pick the per-frame grow or shrink phase.
    /// </summary>
    public bool BeInTitan
    {
        get
        {
            return beInTitan;
        }
        set
        {
            if(beInTitan != value)
            {
                //将事件放在这里执行，按理来说，应该置于外部代码中执行
                if(OnTitanStateChange != null)
                {
                    OnTitanStateChange(value);
                }
                beInTitan = value;
                //retire role state to initial values
                if(isResetTitan)
                {
                    resetTitaning();
                    return;
                }

                if (beInTitan)
                {
                    // The original scale and radius are captured only when neither phase is
                    // running, so re-entering mid-shrink does not record an enlarged scale.
                    if(!BeDeTitaning && !BeTitaning)
                    {
                        oriScale = transform.localScale;
                        radiusBak = Controller.radius;
                    }
                    // Without gradual run-animation change, the titan run speed applies at once.
                    // With it, titaning switches it at the end of the growth.
                    if(!RoleControl.m_pIns.ActiveRunAnimDelta)
                    {
                        oriRunAnimSpeed = runAnimSpeed;
                        runAnimSpeed = RoleControl.m_pIns.RunSpeedInTitan;
                        playRunAnim();
                    }
                    BeDeTitaning = false;
                    BeTitaning = true;
                } else
                {
                    if(!RoleControl.m_pIns.ActiveRunAnimDelta)
                    {
                        runAnimSpeed = oriRunAnimSpeed;
                        playRunAnim();
                    }
                    // The exit sound plays only when no shrink is already under way.
                    if (!BeDeTitaning)
                    {
                        SoundController.m_pIns.PlaySoundByName("PostTitan");
                    }
                    BeTitaning = false;
                    BeDeTitaning = true;
                }
            }
        }
    }

    //titan param
    private float oriRunAnimSpeed = 1f;
    /// <summary>
    /// At most one of these two is true. Each is cleared when its phase reaches its target scale.
    /// </summary>
    public bool BeTitaning = false;
    public bool BeDeTitaning = false;

    private void titaning(bool _pause)
    {
        if (_pause)
        {
            return;
        }
        if (!BeTitaning)
        {
            return;
        }

        // Growth is judged on x alone and stops at TitanRate times the original scale. For
        // example, from scale 1 to rate 3 at TitaningRate 2 takes about one second.
        if (transform.localScale.x / oriScale.x >= RoleControl.m_pIns.TitanRate)
        {
            transform.localScale = oriScale * RoleControl.m_pIns.TitanRate;
            // The radius is set to a fixed 0.12 at full size, and deTitaning restores radiusBak.
            Controller.radius = 0.12f;
            BeTitaning = false;
            if(RoleControl.m_pIns.ActiveRunAnimDelta)
            {
                oriRunAnimSpeed = runAnimSpeed;
                runAnimSpeed = RoleControl.m_pIns.RunSpeedInTitan;
                playRunAnim();
            }
        }
        else
        {
            transform.localScale += Vector3.one * Time.deltaTime * RoleControl.m_pIns.TitaningRate;
            if (RoleControl.m_pIns.ActiveRunAnimDelta && runAnimSpeed >= RoleControl.m_pIns.RunSpeedInTitan)
            {
                runAnimSpeed -= Time.deltaTime * RoleControl.m_pIns.RunAnimDeltaSpeed;
            }
        }
    }

    private void deTitaning(bool _pause)
    {
        if (_pause)
        {
            return;
        }
        if (!BeDeTitaning)
        {
            return;
        }

        // The shrink stops once x is within 1.2 times the original and snaps the rest of the way.
        if (transform.localScale.x / oriScale.x <= 1.2f)
        {
            transform.localScale = oriScale;
            BeDeTitaning = false;
            Controller.radius = radiusBak;
            if(RoleControl.m_pIns.ActiveRunAnimDelta)
            {
                runAnimSpeed = oriRunAnimSpeed;
                playRunAnim();
            }
        }
        else
        {
            transform.localScale -= Vector3.one * Time.deltaTime * RoleControl.m_pIns.TitaningRate;
            // In gradual mode the run-animation speed climbs back toward its original value during
            // the shrink.
            if (RoleControl.m_pIns.ActiveRunAnimDelta && runAnimSpeed <= oriRunAnimSpeed)
            {
                runAnimSpeed += Time.deltaTime * RoleControl.m_pIns.RunAnimDeltaSpeed;
            }
        }
    }

    //param
    float radiusBak = 0.2f;
    /// <summary>
    /// Defaults used by resetTitaning until a titan phase has captured real values.
    /// </summary>
    Vector3 oriScale = Vector3.one;

    #endregion
    #region ------lightning------
    private bool beInLightning = false;
    /// <summary>
    /// Acts only on change. A strike is ignored in titan or dash and is absorbed by a shield; in
    /// those cases the field stays false, so a later strike can still land. A landed strike deals
    /// the same damage as a car hit at the current z.
    /// </summary>
    public bool BeInLightning
    {
        get
        {
            return beInLightning;
        }
        set
        {
            if(beInLightning != value)
            {
                if (value)
                {
                    //seize box & dash role
                    if (BeInTitan || BeInDash)
                    {
                        return;
                    }
                    if (BeInShield)
                    {
                        BeInShield = false;
                        return;
                    }
                    showLightningEffect();
                    SoundController.m_pIns.PlaySoundByName("LightnDown");
                    //change role texture
                    CurRoleTextureLogic.SwitchTexture();
                    //action on role
                    beAttack(computeHitHP(CommonStr.Instance.CarStr));
                    // The stun effect and its sound start when the strike sound finishes.
                    Invoke("postLightn", SoundController.m_pIns.GetSoundClipByName("LightnDown").length);
                }
                else
                {
                    // Clearing also cancels a stun effect that has not appeared yet.
                    resetLightningEffect();
                    resetLightningEffectAfter();
                    CancelInvoke("postLightn");
                }
                beInLightning = value;
            }
        }
    }

    private void postLightn()
    {
        showLightningEffectAfter();
        SoundController.m_pIns.PlaySoundByName("Vertigo");
    }

    private void resetLightningEffectBefore()
    {
        // Effects are detached and deactivated rather than destroyed, so the show methods can
        // reuse them.
        if (lightningEffectBefore != null)
        {
            lightningEffectBefore.transform.parent = null;
            lightningEffectBefore.SetActive(false);
        }
    }

    private void showLightningEffectBefore()
    {
        //initial
        if (null == lightningEffectBefore)
        {
            // Created on first use and reused afterwards.
            lightningEffectBefore = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LIGHTBEFORE);
        }
        lightningEffectBefore.SetActive(true);
        //show
        lightningEffectBefore.transform.parent = transform;
        // Placed 0.25 above the HP tip root so the warning sits over the NPC's head.
        lightningEffectBefore.transform.localPosition = CurAnimEvent.HPTipRootTrans.localPosition + new Vector3(0f, 0.25f, 0f);
    }

    private void resetLightningEffect()
    {
        if(lightningEffect != null)
        {
            lightningEffect.transform.parent = null;
            lightningEffect.SetActive(false);
        }
    }

    private void showLightningEffect()
    {
        //initial
        if (null == lightningEffect)
        {
            // Each effect is created lazily, once per controller.
            lightningEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LIGHTONHEAD);
        }
        lightningEffect.SetActive(true);
        lightningEffect.transform.parent = transform;
        lightningEffect.transform.localPosition = new Vector3(0f, 1.2f, -0.24f);
    }

    private void resetLightningEffectAfter()
    {
        if(lightningEffectAfter != null)
        {
            lightningEffectAfter.transform.parent = null;
            lightningEffectAfter.SetActive(false);
        }
    }

    private void showLightningEffectAfter()
    {
        //initial
        if (null == lightningEffectAfter)
        {
            lightningEffectAfter = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LIGHTAFTER);
        }
        lightningEffectAfter.SetActive(true);
        lightningEffectAfter.transform.parent = transform;
        lightningEffectAfter.transform.localPosition = new Vector3(0f, 1.2f, -0.24f);
    }

    /// <summary>
    /// Warning effect shown during the countdown, then hidden when the strike lands.
    /// </summary>
    private GameObject lightningEffectBefore;
    private GameObject lightningEffect;
    private GameObject lightningEffectAfter;
    /// <summary>
    /// True while the countdown started by PreLightning is running.
    /// </summary>
    private bool enableLightning = false;
    private float lightningTimer = 0;

    //-----
    public void PreLightning()
    {
        // A titan NPC never starts the countdown.
        if(BeInTitan)
        {
            return;
        }
        enableLightning = true;
        showLightningEffectBefore();
    }

    private void lightningCount(bool _pause)
    {
        if(_pause)
        {
            return;
        }
        if(!enableLightning)
        {
            return;
        }
        // Counts up to the shared RoleRunLogic.LightningTime, requesting the warning sound each
        // frame, then strikes through BeInLightning and clears the countdown.
        if (lightningTimer < RoleRunLogic.LightningTime)
        {
            lightningTimer += Time.deltaTime;
            SoundController.m_pIns.PlaySoundByName("PreLightning");
        }
        else
        {
            lightningTimer = 0;
            BeInLightning = true;
            enableLightning = false;
            SoundController.m_pIns.StopSound("PreLightning");
            resetLightningEffectBefore();
        }
    }
#endregion
}
