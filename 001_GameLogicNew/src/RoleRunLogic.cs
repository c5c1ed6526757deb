/*
 * Holds the hero's per-run state as a scene singleton and ties together the other managers that
 * the game reaches through their static instances. It covers hit points and fever, gold, gems and
 * score, which hero is active, item use, invincibility, and the shield, titan and lightning
 * states. Awake publishes the instance. Start creates an empty property map, and that assignment
 * lazily builds the shared CurStatistics object and binds it to the panels. GameStart must then
 * run before play, because it picks the hero, its property map and its skill, and resets the
 * statistics. GameRealStart applies the begin items. Update ticks items, the lightning countdown,
 * invincibility and the attack-voice cooldown, except while the game is paused. At the end of a
 * run, UpdateCurStatisticsInfo settles the coin and score bonuses.
 */
using UnityEngine;
using ModelLogicNew;
using System;
using System.Collections.Generic;
using GameLogicNew;

/// <summary>
/// Role 控制器 主逻辑类 单例模式 唯一 将不同模块的功能进行聚集
/// </summary>
public class RoleRunLogic : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Assigned in Awake and read by the rest of the game. The CurHeroType setter reaches the model
    /// through this static instance, not through this.
    /// </summary>
    static public RoleRunLogic m_pIns = null;		// 唯一实体对象指针（全局）
    
	#region 属性

    #region 统计相关
    /// <summary>
    /// Stays null until the CurStatisticsInfo getter first runs init. Code across this class casts
    /// it to CurStatistics, which is always the concrete type initStatisticsInfo creates.
    /// </summary>
    private StatisticsInfoBase curStatisticsInfo;
    #endregion

    #region 英雄属性相关

    /// <summary>
    /// helpHeroType is recomputed every time CurHeroType is assigned. oriHeroType is saved by
    /// SwitchHelpHero and restored by Revive.
    /// </summary>
    private int helpHeroType;
    private int oriHeroType;
    private int curHeroType;

    /// <summary>
    /// Maps a property type key to a level value. HP, Attack and ScoreRatingTimes are read with the
    /// indexer, so those keys must be present. The buff keys are read through GetValueByKey with a
    /// default of 0.
    /// </summary>
    private IDictionary<int, float> curHeroPropertyLevelMap;

    /// <summary>
    /// Used in the tutorial until the key dialog node is finished. It holds only HP and Attack, so
    /// with the default BHSon tutorial hero, updateHeroScoreRatingTimes never reads
    /// ScoreRatingTimes from it.
    /// </summary>
    public static readonly IDictionary<int, float> TutorialHeroPropertyLevelMap = new Dictionary<int, float>{
        {RoleLogicNew.RolePropertyType.HP, 15},
        {RoleLogicNew.RolePropertyType.Attack, 3}
    };

    // 模型对象
    public ModelLogic ModelLogicObj;
    
    // 特效对象
    private GameObject magicEffect;

    /// <summary>
    /// Owns the active items. It is ticked each unpaused frame in Update, and EndAllItem clears it
    /// at game start and on death.
    /// </summary>
    private GameLogicNew.ItemLogic.ItemModuleManager itemModuleManager = new GameLogicNew.ItemLogic.ItemModuleManager();
    /// <summary>
    /// While true, UseItem applies item types of 1000 or more directly, skipping ItemClassManager's
    /// check, and then reports false.
    /// </summary>
    public bool DebugItemUse = true;

    public int TutorialHeroType = RoleLogicNew.HeroType.BHSon;

    /// <summary>
    /// Set when the paper plane item is used. GameRealStart clears it before the begin items are
    /// applied.
    /// </summary>
    public bool IBPaperPlane = false;

    /// <summary>
    /// effect holds the invincibility visual from showInvincibleEffect. shieldEffect holds the
    /// shield pickup visual, which is kept while the shield stays on.
    /// </summary>
    private GameObject effect;
    private GameObject shieldEffect;
    private bool beInShield;

    /// <summary>
    /// Ticked in Update. Its OnStateChange callback is swapped between the ground and flying effect
    /// handlers just before each activation.
    /// </summary>
    private InvincibleState invincibleStateObj = new InvincibleState(3);


    /// <summary>
    /// Is true only while GameStart clears an active titan state, so listeners of
    /// OnTitanStateChange can read it during that one callback.
    /// </summary>
    public bool IsResetTitan = false;
    private bool beInTitan;

    /// <summary>
    /// Raised only on an actual change, and before beInTitan is updated.
    /// </summary>
    public static event System.Action<bool> OnTitanStateChange;

    private bool beInLightning;

    /// <summary>
    /// The three lightning visuals are created once and then reused. Showing one reactivates and
    /// reparents it. Resetting detaches it and deactivates it.
    /// </summary>
    private GameObject lightningEffectBefore;

    private GameObject lightningEffect;

    private GameObject lightningEffectAfter;

    /// <summary>
    /// enableLightning marks a pending strike. lightningTimer counts up to LightningTime seconds
    /// before the strike lands.
    /// </summary>
    private bool enableLightning = false;
    private float lightningTimer = 0;
    public static readonly float LightningTime = 2.0f;

    /// <summary>
    /// Raised on every accepted assignment to BeInLightning, even when the value does not change.
    /// </summary>
    public static event System.Action<bool> OnLightningStateChange;

    #endregion

    #region 角色说话
    /// <summary>
    /// Indexed by hero type minus one in PlaySpecifyHeroSound, so the 13 names cover hero types 1
    /// to 13. For example, type 1 selects "BigHead_".
    /// </summary>
    public static readonly string[] HeroTypeNameArr = new string[] { "BigHead_", "Dad_", "Mum_", "CottonCandy_", "XiaoMing_", "MeiXian_", "IronFaceMan_", "PandaDuDu_", "Bobo_", "Bulu_", "Dudu_", "Tietie_", "Wangshu_" };
    /// <summary>
    /// Minimum number of seconds between attack voice lines. Update counts attackSoundSpaceTimer up
    /// to it and then sets couldPlayAttackSound again.
    /// </summary>
    private static float ATTACKTIMESPACE = 1.8f;
    private float attackSoundSpaceTimer = 0.0f;
    private bool couldPlayAttackSound = true;
    #endregion

    #region 计分分界
    // 距离的分值系数
    public static readonly int SCORE_AFFECT_DIS = 1;

    // 金币的分值系数
    public static readonly int SCORE_AFFECT_COINS = 0;

    // 怪物数的分值系数
    public static readonly int SCORE_AFFECT_GHOST = 50;

    /// <summary>
    /// Extra score accumulated through UpdateScore and added on top of the recomputed base score.
    /// GameStart zeroes it.
    /// </summary>
    private int SumDeltaScore;
    #endregion

    #region 排名奖励百分比

    /// <summary>
    /// The revive price in gold is RESURRECT_PRICE_BASE times RESURRECT_PRICE_EX raised to the
    /// revive count. For example, 0 revives cost 2000, 1 costs 4000 and 2 costs 8000.
    /// </summary>
    public static readonly int RESURRECT_PRICE_BASE = 2000;

    public static readonly float RESURRECT_PRICE_EX = 2F;

    /// <summary>
    /// Returns the next milestone that the distance has passed strictly, and moves the cursor past
    /// it, or returns -1. At most one milestone is reported per call. Starting from index 0, a
    /// distance of 600 returns 250 first, then 500 on the next call, and then -1, because 750 is
    /// not exceeded.
    /// </summary>
    public int ProcDistanceTip(int _inDis)
    {
        for (int i = lastDistanceTipIndex; i < distanceTips.Length; i++)
        {
            if (_inDis > distanceTips[i])
            {
                lastDistanceTipIndex = i + 1;
                return distanceTips[i];
            }
        }
        return -1;
    }

    /// <summary>
    /// Cursor into distanceTips. GameStart rewinds it so each run reports the milestones again.
    /// </summary>
    private int lastDistanceTipIndex = 0;
    /// <summary>
    /// Must stay in ascending order, because ProcDistanceTip only moves its cursor forward.
    /// </summary>
    private static readonly int[] distanceTips = new int[] { 250, 500,750, 1000
                                                           , 1500, 2000, 2500, 3000
                                                           , 4000, 5000, 7500, 10000
                                                           , 15000, 20000, 25000, 30000
                                                           , 35000, 40000, 45000, 50000
	                                                        , 55000, 60000, 65000, 70000
	                                                        , 75000, 80000, 85000, 90000
	                                                        , 95000, 100000, 110000, 120000
	                                                        , 130000, 140000, 150000, 160000
	                                                        , 170000, 180000, 190000, 200000
	                                                        , 250000, 300000, 350000, 400000
	                                                        , 450000, 500000, 750000, 1000000};

    #endregion
    #endregion

    #region 生命周期,外部驱动类
	// 构造函数
    public RoleRunLogic()
    {

    }

    // 唤醒函数
    private void Awake()
    {
        // Other scripts may read m_pIns from their Start methods, which Unity runs after every
        // Awake in the scene.
        m_pIns = this;
    }

    private void Start()
    {
        // Goes through the property setter, so it builds the statistics object on first access and
        // sets fever to 1. The empty map has no HP key, so SetHP is skipped.
        CurHeroPropertyLevelMap = new Dictionary<int, float>();
    }

	#endregion

    /// <summary>
    /// Tells RoleControl first, then assigns CurHeroType. The model is rebuilt only if the type
    /// differs from the current one.
    /// </summary>
    public void NotifeHeroChange(int _curHeroType)
    {
        RoleControl.m_pIns.SetCurHeroType(_curHeroType);
        CurHeroType = _curHeroType;
    }

    #region 计分、统计相关

    public StatisticsInfoBase CurStatisticsInfo
    {
        get {
            // 项目启动时 还未调用相关初始化逻辑
            if (curStatisticsInfo == null)
            {
                init();
            }
            return curStatisticsInfo; 
        }
    }

    #endregion

    #region 主角逻辑相关

    /// <summary>
    /// BHSon's partner is BHFather. Every other hero, BHFather included, gets BHSon as its partner.
    /// </summary>
    private void setHelpHeroType(int _curHeroType)
    {
        if (_curHeroType == RoleLogicNew.HeroType.BHSon)
        {
            helpHeroType = RoleLogicNew.HeroType.BHFather;
        }
        else
        {
            helpHeroType = RoleLogicNew.HeroType.BHSon;
        }
    }

    /// <summary>
    /// Set by SwitchHelpHero and cleared only in GameStart. Revive checks it to restore oriHeroType
    /// but does not clear it.
    /// </summary>
    public bool BeHelpHero { get; private set; }

    /// <summary>
    /// Saves the current hero and switches to its partner, which setHelpHeroType prepared when the
    /// hero was last assigned.
    /// </summary>
    public void SwitchHelpHero()
    {
        BeHelpHero = true;

        oriHeroType = this.CurHeroType;
        this.CurHeroType = helpHeroType;
    }

    private int CurHeroType
    {
        get { return curHeroType; }
        // The model is loaded by name, for example "role3" for type 3. It must be loaded before
        // the suit and HP tip transform are read from the new current model. setHelpHeroType runs
        // even when the type is unchanged.
        set
        {
            if (curHeroType != value)
            {
                curHeroType = value;
                ModelLogicObj.InitRoleModel("role" + value);

                m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager> ().ChangeSuit(Singleton<ChangeSuitManager>.Instance.ThisRoleNowSuitIndex(value));

                HPTipManager.m_pIns.SetWorldTrans(ModelLogicObj.CurrentHPTipTrans);
            }
            setHelpHeroType(curHeroType);
        }
    }

    public IDictionary<int, float> CurHeroPropertyLevelMap
    {
        get { return curHeroPropertyLevelMap; }
        // Assigning a map pushes its HP level into the statistics when the key exists, and always
        // resets fever to 1.
        private set
        {
            curHeroPropertyLevelMap = value;

            if (curHeroPropertyLevelMap.ContainsKey(RoleLogicNew.RolePropertyType.HP))
            {
                ((CurStatistics)CurStatisticsInfo).SetHP((int)curHeroPropertyLevelMap[RoleLogicNew.RolePropertyType.HP]);
            }
            ((CurStatistics)CurStatisticsInfo).SetFever(1);
        }
    }

    public bool IsMaxHP()
    {
        return ((CurStatistics)CurStatisticsInfo).IsMaxHP();
    }

    #endregion

    #region 主角技能相关
    /// <summary>
    /// Assigned in GameStart from the current hero's configured skill type. UpdateCurStatisticsInfo
    /// casts it by its CurSkillType, so GameStart must have run first.
    /// </summary>
    public SkillBase CurSkill
    {
        get;
        private set;
    }


    #endregion

    #region 队长外观相关
    public void UpdateHeroWing()
    {
        ModelLogicObj.SetHeroWing();
    }

    #endregion

    #region 游戏启动时相关初始化逻辑

    /// <summary>
    /// Resets one run in order: score and states, the model and items, then the hero and its
    /// property map, then skill, pass logic, invincibility and statistics, and finally the optional
    /// begin item, score multiplier and wing. When _useBeginItem is true, an extra-HP item is used
    /// after the statistics reset, so that reset does not wipe it.
    /// </summary>
    public void GameStart(bool _useBeginItem = false) {
        // 分数重置
        SumDeltaScore = 0;
        // 角色重置
        BeHelpHero = false;
        IBDash = false;
        BeInShield = false;
        if (BeInTitan)
        {
            // IsResetTitan is raised only around this assignment, so the titan-change listeners
            // can tell a run reset from a titan that ends during play.
            IsResetTitan = true;
            BeInTitan = false;
            IsResetTitan = false;
        }
        // Cancels any pending strike or active lightning and hides all three lightning visuals.
        BeInLightning = false;
        enableLightning = false;
        lightningTimer = 0;
        resetLightningEffectBefore();
        ResetLightningEffect();
        ResetLightningEffectAfter();
        // 清除道具管理器
        ModelLogicObj.GameStart();
        
        // The laser effect may not exist, so it is hidden only when present.
        if(ModelLogicObj.CurrentLaserEffect != null)
        ModelLogicObj.CurrentLaserEffect.renderer.enabled = false;
		
		// Ends the items left over from a previous run before the new hero is set up.
		ResetItemManager();

        // In the tutorial, the property map is assigned before the hero. Once the key dialog node
        // is finished, the map is the real levels of TutorialHeroType; before that, it is the
        // fixed tutorial map. The global current hero is also overwritten.
        if (TutorialManager.m_pIns.m_Enable)
        {
            if (TutorialDialogManager.m_pIns.FinishKeyNode())
            {
                CurHeroPropertyLevelMap = RolePropertyManager.m_pIns.GetHeroPropertyLevelMap(TutorialHeroType);
            }
            else
            {
                CurHeroPropertyLevelMap = TutorialHeroPropertyLevelMap;
            }

            GameRunningData.m_pIns.CurHeroType = TutorialHeroType;
            CurHeroType = TutorialHeroType;
        }
        else
        {
            // Outside the tutorial, the hero comes from GameRunningData, and the map is then
            // loaded for that hero, so the hero must be set first.
            CurHeroType = GameRunningData.m_pIns.CurHeroType;
            CurHeroPropertyLevelMap = RolePropertyManager.m_pIns.GetHeroPropertyLevelMap(CurHeroType);
        }

        // The skill follows GameRunningData's current hero info, which the tutorial branch has
        // just pointed at the tutorial hero.
        CurSkill = SkillLogicManager.m_pIns.GetSkill(GameRunningData.m_pIns.CurHeroInfo.RoleConfigInfoObj.SType);

        RoleControl.m_pIns.InitPassLogic();
        // Lets ProcDistanceTip report every milestone again in the new run.
        lastDistanceTipIndex = 0;
        ResetInvincibleState();
        RoleLogic.m_pIns.LogicInfoInit();

        // 重置屏幕数据统计信息
        Reset();
        // Reset needs the HP key from the property map assigned above, so it must come after the
        // hero setup.
        MainPanelLogic.m_pIns.Init();

        if (_useBeginItem)
        {
            useIBMaxHP();
        }

        // Reads curHeroType, so it must run after the hero is assigned.
        updateHeroScoreRatingTimes();
        UpdateHeroWing();
    }

    /// <summary>
    /// Clears the paper plane flag, then, only when _gameStartFlag is true, uses the dash and plane
    /// begin items and starts the invincibility state.
    /// </summary>
    public void GameRealStart(bool _gameStartFlag)
    {
        IBPaperPlane = false;
        if (_gameStartFlag)
        {
            beginItemLogic();

            InitInvincibleState();
        }
    }

    /// <summary>
    /// Resets the statistics to the hero's HP level, which throws if the map has no HP key, and
    /// resets the main panel and the HP tip. The lottery buff is optional, so its flag is reset
    /// only when one exists.
    /// </summary>
    public void Reset()
    {
        ((CurStatistics)CurStatisticsInfo).Reset
            ((int)CurHeroPropertyLevelMap[RoleLogicNew.RolePropertyType.HP]
            , false);

        MainPanelLogic.m_pIns.Reset();
        HPTipManager.m_pIns.Reset();

        if (LotteryManager.m_pIns.LBuff != null)
        {
            LotteryManager.m_pIns.LBuff.ResetBuffFlag();
        }
    }

    #endregion

    #region 血量值增加逻辑

    /// <summary>
    /// 通过指定值 增加最大血量值
    /// </summary>
    public void AddUpperHP (int _deltaHP)
    {
        ((CurStatistics)CurStatisticsInfo).SetMaxHP(_deltaHP);
    }
    
    /// <summary>
    /// 通过指定比例 增加最大血量值
    /// </summary>
    public void AddUpperHP(float _deltaHPRate)
    {
        // Takes a fraction of current HP and truncates it. For example, with HP 80 and a rate of
        // 0.25, the value 20 is passed to the integer overload.
        int deltaHP = (int)(((CurStatistics)CurStatisticsInfo).HP * _deltaHPRate);
        AddUpperHP(deltaHP);
    }

    /// <summary>
    /// 通过指定值 增加血量值
    /// </summary>
    public void HealHP(int _deltaHP)
    {
        ((CurStatistics)CurStatisticsInfo).ComputeHP(_deltaHP);
        // After the HP change, shows a "+n" popup and attaches a heal effect to the RoleControl
        // object for three seconds.
        HPTipManager.m_pIns.ShowAdd("+" + _deltaHP.ToString());

        GameObject effectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HEALHP);
        effectObj.transform.parent = RoleControl.m_pIns.transform;
        effectObj.transform.localPosition = new Vector3(0.58f, 0, 0);
        Destroy(effectObj, 3);
    }

    /// <summary>
    /// Records one lantern in the collection and plays the lantern animation on the main panel.
    /// </summary>
    public void addLantern(int _addDelta)
    {
        GameRunningData.m_pIns.CollectionManager.CollectItem(StudyItemType.LANTERN, 1);
        MainPanelLogic.m_pIns.PlayLanternAnim();
    }

    /// <summary>
    /// 通过指定比例 增加血量值
    /// </summary>
    public void HealHP(float _deltaHPRate)
    {
        // Unlike AddUpperHP, the fraction is taken of MaxHP. For example, with MaxHP 200 and a
        // rate of 0.1, the hero heals 20.
        int deltaHP = (int)(((CurStatistics)CurStatisticsInfo).MaxHP * _deltaHPRate);
        HealHP(deltaHP);
    }

    #endregion 
    #region 复活相关

    /// <summary>
    /// 获取当前模型的位置与动画事件 并返回攻击属性值
    /// </summary>
	public int LogicInfoInit(ref Transform _trans, ref RoleAnimEvent _roleAnimEvent)
    {
        ((CurStatistics)CurStatisticsInfo).SetFever(Common.MIN_FEVER);

        // Hands the current model's position transform and animation event back through the ref
        // parameters, after fever is set to its minimum.
        _trans = ModelLogicObj.CurrentRolePosTransform;
        _roleAnimEvent = ModelLogicObj.CurrentAnimEvent;

        // Indexes the Attack key directly, so the property map must contain it.
        return (int)CurHeroPropertyLevelMap[RoleLogicNew.RolePropertyType.Attack];
    }

    /// <summary>
    /// 复活 状态恢复
    /// </summary>
    public void Revive(float _rate = 1f)
    {
        ((CurStatistics)CurStatisticsInfo).Reset(((CurStatistics)CurStatisticsInfo).MaxHP, (int)(((CurStatistics)CurStatisticsInfo).MaxHP * _rate), true);
        // The line above resets the statistics with MaxHP and with MaxHP times _rate, truncated;
        // for example, MaxHP 200 and a rate of 0.5 give 100. Invincibility then starts with the
        // ground effect, and a help hero is swapped back to the saved hero.
        UseInvincibleState();

        if (BeHelpHero)
        {
            CurHeroType = oriHeroType;
        }

        // Clears all timed states. A pending strike is also cancelled here, with its warning sound
        // stopped and its visual hidden.
        BeInLightning = false;
        BeInShield = false;
        BeInTitan = false;
        if (enableLightning)
        {
            lightningTimer = 0;
            enableLightning = false;
            SoundController.m_pIns.StopSound("PreLightning");
            resetLightningEffectBefore();
        }
    }

    #endregion

    #region 道具相关-道具配置
    // 添加道具至LIST中 _type道具类型
    public void AddItem(int _type)
    {
        // The paper plane item is dropped while the hero is in the air. Other items are added at
        // the level from ItemTypeLevelMap, or at -1 when that map has no entry.
        if (FlyControl.m_pIns.BeInAir)
        {
            if (_type == GameLogicNew.ItemLogic.ItemType.ICPPlane)
                return;
        }
        itemModuleManager.AddItem(_type, (int)ExMethod.GetValueByKey(ItemClassManager.m_pIns.ItemRunningObj.ItemTypeLevelMap, _type, -1));
    }

    /// <summary>
    /// Turns coin absorption on or off, together with the laser renderer. The magic effect is
    /// created once and kept while absorption is on, and destroyed when it is turned off.
    /// </summary>
    public void SetEnableSorbCoin(bool _able)
    {
        itemModuleManager.SorbCoin = _able;
        ModelLogicObj.CurrentLaserEffect.renderer.enabled = _able;

        if (_able)
        {
            if (magicEffect == null)
            {
                magicEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MAGIC, Vector3.zero, Quaternion.identity);

                magicEffect.transform.parent = transform;
                magicEffect.transform.localPosition = new Vector3(0, 0.7f, 0);
            }
        }
        else
        {
            if (magicEffect != null)
            {
                Destroy(magicEffect);
                magicEffect = null;
            }
        }
    }

    public bool BeSorbCoin()
    {
        return itemModuleManager.SorbCoin;
    }

    // 判断道具是否可以生成
    public bool BeCanCreateItem(int _roadID)
    {
        return itemModuleManager.BeCanCreateItem(_roadID);
    }

    public void ResetItemManager()
    {
        itemModuleManager.EndAllItem();
    }

    /// <summary>
    /// Returns true only when ItemClassManager accepts the item. Dash sets the IBDash flag instead
    /// of adding an item module. The paper plane also sets IBPaperPlane before being added.
    /// </summary>
    public bool UseItem(int _itemType)
    {
        if (TutorialManager.m_pIns.m_Enable)
        {
            // Before tutorial dialog 16, the plane, extra-HP and dash items are refused, so the
            // begin items stay inactive during the early tutorial.
            if (TutorialDialogManager.m_pIns.DialogIndex < 16)
            {
                if (_itemType == GameLogicNew.ItemLogic.ItemType.IBPlane
                    || _itemType == GameLogicNew.ItemLogic.ItemType.IBMoreHP
                    || _itemType == GameLogicNew.ItemLogic.ItemType.IBDash)
                {
                    return false;
                }
            }
        }


        if (DebugItemUse)
        {
            // Debug path: the item is applied without ItemClassManager's check, but false is still
            // returned.
            if (_itemType >= 1000)
            {
                Debug.LogError("!!!!!!!!!!!!!!!!!!DebugItemUse");
                if (_itemType == GameLogicNew.ItemLogic.ItemType.IBDash)
                    IBDash = true;
                else
                {
                    // 如果是纸飞机
                    if (_itemType == GameLogicNew.ItemLogic.ItemType.IBPlane)
                        IBPaperPlane = true;

                    AddItem(_itemType);
                }

                return false;
            }
        }

        // 如果道就配置管理判定开启失败
        if (!ItemClassManager.m_pIns.UseItem(_itemType))
        {
            return false;
        }



        if (_itemType == GameLogicNew.ItemLogic.ItemType.IBDash)
            IBDash = true;
        else
        {
            // 如果是纸飞机
            if (_itemType == GameLogicNew.ItemLogic.ItemType.IBPlane)
                IBPaperPlane = true;

            AddItem(_itemType);
        }

        return true;
    }

    public bool UseItem(string _itemTypeName)
    {
        // Resolves the name through ItemType.GetTypeByName and then follows the same rules as the
        // integer overload.
        int _itemType = GameLogicNew.ItemLogic.ItemType.GetTypeByName(_itemTypeName);
        return UseItem(_itemType);
    }

    /// <summary>
    /// 开始时候 道具影响角色
    /// </summary>
    private void beginItemLogic()
    {
        // Tries dash, then the paper plane. Each one takes effect only if UseItem accepts it, and
        // the results are ignored.
        UseItem(GameLogicNew.ItemLogic.ItemType.IBDash);
        UseItem(GameLogicNew.ItemLogic.ItemType.IBPlane);
    }

    private void useIBMaxHP()
    {
        UseItem(GameLogicNew.ItemLogic.ItemType.IBMoreHP);
    }

    /// <summary>
    /// Set by UseItem for the dash item and cleared by GameStart.
    /// </summary>
    public bool IBDash { get; set; }

    #endregion

    #region 无敌状态
    /// <summary>
    /// Nothing here advances while the game is paused, so item durations, the lightning countdown
    /// and invincibility all freeze.
    /// </summary>
    private void Update() {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        itemModuleManager.Update();
        lightningCount();
        invincibleStateObj.CallUpdate();
        // Attack voice cooldown: once GetAttackAnimName plays a line, another one is allowed only
        // after ATTACKTIMESPACE seconds of unpaused time.
        if (!couldPlayAttackSound)
        {
            attackSoundSpaceTimer += Time.deltaTime;
            if (attackSoundSpaceTimer >= ATTACKTIMESPACE)
            {
                couldPlayAttackSound = true;
                attackSoundSpaceTimer = 0.0f;
            }
        }


    }

    public void InitInvincibleState()
    {
        invincibleStateObj.Init();
    }

    public void UseInvincibleState()
    {
        // The callback is set before activation, so the state changes from this activation go to
        // the ground handler, which creates the shield visual.
        invincibleStateObj.OnStateChange = showInvincibleEffect;
        invincibleStateObj.ActiveState();
    }

    public void UseInvincibleStateWhenFly()
    {
        // The flying variant uses a handler that creates no visual on entry and only removes an
        // existing one on exit.
        invincibleStateObj.OnStateChange = showInvincibleEffectWhenFly;
        invincibleStateObj.ActiveState();
    }

    public void ResetInvincibleState()
    {
        invincibleStateObj.Reset();
    }

    /// <summary>
    /// Mirrors the state into BeInvincible, which BeInLightning checks. On entry, a shield effect
    /// is attached to RoleControl. On exit, it is destroyed if present.
    /// </summary>
    private void showInvincibleEffect(bool _state)
    {
        BeInvincible = _state;

        if (_state)
        {
            effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SHIELD, transform.position, Quaternion.identity);
            effect.transform.parent = RoleControl.m_pIns.transform;
            effect.transform.localPosition = new Vector3(0, 1, -0.5f);
        }
        else
        {
            if (effect != null)
            {
                Destroy(effect);
            }
        }
    }

    private void showInvincibleEffectWhenFly(bool _state)
    {
        BeInvincible = _state;

        if (!_state)
        {
            if (effect != null)
            {
                Destroy(effect);
            }
        }
    }

    public bool BeInvincible { get; private set; }

    #endregion

    #region 统计信息相关

    /// <summary>
    /// 初始化
    /// </summary>
    private void init()
    {
        initStatisticsInfo();
    }

    /// <summary>
    /// 初始化当前s所有统计信息
    /// </summary>
    private void initStatisticsInfo()
    {
        // The line above builds the statistics object. It is bound to the main panel and to
        // RoleControl, reset with an HP of 1, and the game number display is refreshed. The field
        // is already set, so these getter calls do not run init again.
        curStatisticsInfo = new CurStatistics(0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 0);

        MainPanelLogic.m_pIns.BindCurStatisticsInfoShow((CurStatistics)CurStatisticsInfo);
        RoleControl.m_pIns.BindCurStatisticsInfoShow((CurStatistics)CurStatisticsInfo);
        ((CurStatistics)CurStatisticsInfo).Reset(1, false);
        GameUIController.m_pIns.UpdateGameNumberDisplay();
    }

    /// <summary>
    /// Lets a finish panel display the same statistics object.
    /// </summary>
    public void RegistFinishPanel(FinishPanelLogic _finishPanelLogic)
    {
        _finishPanelLogic.BindCurStatisticsInfoShow((CurStatistics)CurStatisticsInfo);
    }


    #endregion

    #region 英雄技能响应

    /// <summary>
    /// Reseeds Unity's global random generator from the level time. Range(0,100) &gt; 65 passes for
    /// 34 of its 100 values; when it passes, one of Cheer1 to Cheer3 is played.
    /// </summary>
    private void playSound()
    {
        UnityEngine.Random.seed = (int)(Time.timeSinceLevelLoad * 1468);
        if (UnityEngine.Random.Range(0, 100) > 65)
        {

            UnityEngine.Random.seed = (int)(Time.timeSinceLevelLoad * 643);
            PlayHeroSound("Cheer" + UnityEngine.Random.Range(1, 4).ToString());
        }
    }

    /// <summary>
    /// The cheer can still play during a dash, but the +5 fever is skipped while RoleControl
    /// reports a dash.
    /// </summary>
    public void AddFever()
    {
		playSound();

        if (RoleControl.m_pIns.m_bDash)
            return;

        ((CurStatistics)CurStatisticsInfo).ComputeFever(5);
    }

    public void AddCoin(int _coinValue)
    {
		CurStatisticsInfo.Gold += _coinValue;
    }

    public void AddGem(int _gemValue)
    {
		CurStatisticsInfo.Gem += _gemValue;

    }

    /// <summary>
    /// Turning the shield on reuses any existing visual and places it on this object. Turning it
    /// off destroys the visual and resets the main panel's shield progress when the panel exists.
    /// Unity's overloaded null check treats a destroyed object as null, so a later activation
    /// creates a new visual.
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

            if (beInShield)
            {
                if (null == shieldEffect)
                {
                    shieldEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SHIELD, Vector3.zero, Quaternion.identity);
                }
                shieldEffect.transform.parent = transform;
                shieldEffect.transform.localPosition = new Vector3(0f, 1.34f, -0.5f);
            }
            else
            {
                if (shieldEffect != null)
                    Destroy(shieldEffect);
                if (MainPanelLogic.m_pIns != null)
                    MainPanelLogic.m_pIns.ResetShieldProgress();
            }
        }
    }

    /// <summary>
    /// Listeners run before beInTitan changes, so they still read the old value. Entering titan
    /// sets lightningTimer to LightningTime, which makes a pending countdown finish on its next
    /// tick. That strike is then refused by BeInLightning's titan check.
    /// </summary>
    public bool BeInTitan
    {
        get { return beInTitan; }
        set
        {
            if (beInTitan != value)
            {
                if (OnTitanStateChange != null)
                    OnTitanStateChange(value);

                beInTitan = value;

                if (beInTitan)
                {
                    lightningTimer = LightningTime;
                }
            }

        }
    }

    public bool BeInLightning
    {
        get
        {
            return beInLightning;
        }
        set
        {
            // A strike is ignored during titan, invincibility, a dash or flight. If a shield is
            // up, the strike uses it up instead and beInLightning stays unchanged. Clearing the
            // state is always accepted.
            if (value)
            {
                if (BeInTitan || BeInvincible || RoleControl.m_pIns.m_bDash || RoleControl.m_pIns.BeInAir)
                {
                    return;
                }

                if (BeInShield)
                {
                    BeInShield = false;
                    return;
                }
            }

            beInLightning = value;
            if (OnLightningStateChange != null)
                OnLightningStateChange(value);
        }
    }

    private void resetLightningEffectBefore()
    {
        if (lightningEffectBefore != null)
        {
            lightningEffectBefore.transform.parent = null;
            lightningEffectBefore.SetActive(false);
        }
    }

    /// <summary>
    /// Parented to the current model and placed 0.25 above its HP tip root. It is reparented on
    /// every call because the model can change between strikes.
    /// </summary>
    private void showLightningEffectBefore()
    {
        if (null == lightningEffectBefore)
        {
            lightningEffectBefore = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LIGHTBEFORE);
        }

        lightningEffectBefore.SetActive(true);
        lightningEffectBefore.transform.parent = ModelLogicObj.CurrentModel.transform;
        lightningEffectBefore.transform.localPosition = ModelLogicObj.CurrentAnimEvent.HPTipRootTrans.localPosition + new Vector3(0, 0.25f, 0);
    }

    public void ResetLightningEffect()
    {
        if (lightningEffect != null)
        {
            lightningEffect.transform.parent = null;
            lightningEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Placed on this object at a fixed head offset. The after visual below uses the same offset.
    /// </summary>
    public void ShowLightningEffect()
    {

        if (null == lightningEffect)
        {
            lightningEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LIGHTONHEAD);
        }

        lightningEffect.SetActive(true);
        lightningEffect.transform.parent = transform;
        lightningEffect.transform.localPosition = new Vector3(0, 1.2f, -0.24f);
    }



    public void ResetLightningEffectAfter()
    {
        if (lightningEffectAfter != null)
        {
            lightningEffectAfter.transform.parent = null;
            lightningEffectAfter.SetActive(false);
        }
    }

    public void ShowLightningEffectAfter()
    {

        if (null == lightningEffectAfter)
        {
            lightningEffectAfter = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LIGHTAFTER);
        }

        lightningEffectAfter.SetActive(true);
        lightningEffectAfter.transform.parent = transform;
        lightningEffectAfter.transform.localPosition = new Vector3(0, 1.2f, -0.24f);
    }

    /// <summary>
    /// Starts a strike countdown unless the hero is in titan. The timer is not zeroed here, so it
    /// continues from its current value.
    /// </summary>
    public void PreLightning()
    {
        if (BeInTitan)
            return;

        enableLightning = true;

        showLightningEffectBefore();
    }

    /// <summary>
    /// Runs each unpaused frame. The warning sound is requested every frame until the timer reaches
    /// LightningTime, which takes about 120 frames at 60 fps. Then the strike is applied through
    /// BeInLightning's guards and the countdown is cleared.
    /// </summary>
    private void lightningCount()
    {
        if (!enableLightning)
            return;

        if (lightningTimer < LightningTime)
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

    public bool WhetherDeath(int _hitHP)
    {
        // Asks JudgeHP about a change of minus the hit and returns the opposite, so true means the
        // hit would be fatal.
        return !((CurStatistics)CurStatisticsInfo).JudgeHP(_hitHP * -1);
    }

    /// <summary>
    /// 被攻击
    /// </summary>
    public void BeAttack(DEATH_TYPE _deathType, int _hitHP)
    {
        // Damage is first adjusted by MBSystem, and the popup shows the adjusted amount. When
        // ComputeHP reports failure, the death sound, a camera shake and RoleControl's death
        // handling follow. Otherwise, the hero's hurt sound plays, and the PK progress bar is
        // updated in PK mode.
        _hitHP = MBSystem.m_pIns.GetCurHurt(_hitHP);

        HPTipManager.m_pIns.ShowReduce("-" + _hitHP.ToString());

        if (!((CurStatistics)CurStatisticsInfo).ComputeHP(_hitHP * -1))
        {
            PlayHeroSound("Death");
            CameraFocus.m_pIns.StartShake();

            RoleControl.m_pIns.enterDeath(_deathType);
        }
        else
        {
            PlayHeroSound(HeroManager.Instance.GetHeroInfo(CurHeroType).GetBeAttackSoundName());

            if (PKRunningLogic.m_pIns.BeInPKModel)
            {
                PKProgressbar.m_pIns.UpdateRoleState(PKStatus.BeAttack);
            }
        }
    }

    public void EnterDeath()
    {
        // Ends every active item when the hero dies.
        ResetItemManager();
    }

    public void PlayHeroSound(string _soundName)
    {
        PlaySpecifyHeroSound(CurHeroType, _soundName);
    }

    public void PlaySpecifyHeroSound(int _hero, string _soundName)
    {
        // Throws for a hero type outside 1 to 13.
        string _heroName = HeroTypeNameArr[_hero - 1];
        SoundPlayerController.m_pIns.PlaySoundByName(_heroName, _soundName);
    }

    public string GetAttackAnimName(int _attackLevelAllow)
    {
        // During the voice cooldown, the result is always "attack1". Otherwise Range(1,4) picks
        // from 1 to 3: 1 gives "attack1" with Attack1, and 2 or 3 give "attack2" with Attack2,
        // after which the cooldown starts.
        int _whichAnim = 1;
        if (couldPlayAttackSound)
        {
            _whichAnim = UnityEngine.Random.Range(1, 4);

            if (_whichAnim == 1)
            {
                PlayHeroSound("Attack1");
            }
            else
            {
                PlayHeroSound("Attack2");
            }
            couldPlayAttackSound = false;
        }
        if (_whichAnim == 1)
        {
            return "attack1";
        }
        else
        {
            return "attack2";
        }
    }

    /// <summary>
    /// 计算分数
    /// </summary>
    private int computeScore(int _length, int _coins, int monsterKill)
    {
        // For example, a length of 1200 with 300 coins and 4 kills gives 1200 + 0 + 200 = 1400.
        return _length * SCORE_AFFECT_DIS
        + _coins * SCORE_AFFECT_COINS
        + monsterKill * SCORE_AFFECT_GHOST;
    }

    /// <summary>
    /// 更新分数
    /// </summary>
    public void UpdateScore(int _deltaScore = 0)
    {
        // The base score is recomputed from scratch on every call, and the accumulated extras are
        // added on top. For example, with base 1400 and SumDeltaScore 100 from a previous call,
        // UpdateScore(50) stores 1550.
        SumDeltaScore += _deltaScore;
        CurStatisticsInfo.Score = computeScore((int)CurStatisticsInfo.Length
                                        , CurStatisticsInfo.Gold
                                        , CurStatisticsInfo.MonsterKill) + SumDeltaScore;
    }

    /// <summary>
    /// 游戏结束时某次游戏记录
    /// </summary>
    private void sumbitRecord(StatisticsInfoBase _curStatisticsInfo)
    {
        // Run totals and currency are always recorded. Single-run records are skipped in the
        // tutorial and in QinZi mode.
        GameRunningData.m_pIns.UpdateTotalStatisticsInfo(_curStatisticsInfo);
        if (!TutorialManager.m_pIns.m_Enable && !QinZiLogic.m_pIns.IsInQinZiMode)
        {
            GameRunningData.m_pIns.UpdateSingleStatisticsInfo(_curStatisticsInfo);
        }
        GameRunningData.m_pIns.UpdateCurrencyInfo(_curStatisticsInfo);
		GameRunningData.m_pIns.UpdateLotteryCoinCount(((CurStatistics)_curStatisticsInfo).LotteryCoinCount);
    }

    private void sumbitRecord()
    {
        sumbitRecord(CurStatisticsInfo);
    }

    public void UpdateCurStatisticsInfo()
    {
        // Folds the panel's pending delta score into the score before the bonuses are computed.
        // The delta is zeroed later, so a second call does not add it again.
        UpdateScore(MainPanelLogic.m_pIns.SumDeltaScore);

        int skillCoinValue = 0;
        int skillScoreValue = 0;
        float skillCoinBuff = 0;
        float skillScoreBuff = 0;
        // Only the skill matching CurSkillType contributes. Its bonus amount and its percentage
        // divided by 100 are sent to the finish panel.
        if (CurSkill.CurSkillType.Equals(SkillType.CoinBuff))
        {
            skillCoinValue = ((SkillCoinBuff)CurSkill).UseCoinBuffSkill(CurStatisticsInfo.Gold);
            skillCoinBuff = ((SkillCoinBuff)CurSkill).SkillEV / 100f;
        }
        if (CurSkill.CurSkillType.Equals(SkillType.ScoreBuff))
        {
            skillScoreValue = ((SkillScoreBuff)CurSkill).UseScoreBuffSkill(CurStatisticsInfo.Score);
            skillScoreBuff = ((SkillScoreBuff)CurSkill).SkillEV / 100f;
        }

        //队长技能
        int roleScoreValue = (int)(ExMethod.GetValueByKey(CurHeroPropertyLevelMap, RoleLogicNew.RolePropertyType.ScoreBuff, 0f) / 100f * CurStatisticsInfo.Score);
        int roleCoinValue = (int)(ExMethod.GetValueByKey(CurHeroPropertyLevelMap, RoleLogicNew.RolePropertyType.CoinBuff, 0f) / 100f * CurStatisticsInfo.Gold);
        float roleScoreBuff = ExMethod.GetValueByKey(CurHeroPropertyLevelMap, RoleLogicNew.RolePropertyType.ScoreBuff, 0f) / 100f;
        float roleCoinBuff = ExMethod.GetValueByKey(CurHeroPropertyLevelMap, RoleLogicNew.RolePropertyType.CoinBuff, 0f) / 100f;

        //抽奖技能
        int lotteryCoinValue = LotteryManager.m_pIns.GetCoinAddValue(CurStatisticsInfo.Gold);
        int lotteryScoreValue = LotteryManager.m_pIns.GetScoreAddValue(CurStatisticsInfo.Score);
        float lotteryCoinBuff = LotteryManager.m_pIns.LBuff.RunningCoinBuff;
        float lotteryScoreBuff = LotteryManager.m_pIns.LBuff.RunningScoreBuff;

        //称号奖励部分

        int monsterCoinTmp = MBSystem.m_pIns.GetCurCoin(CurStatisticsInfo.Gold) - CurStatisticsInfo.Gold;
        int monsterScoreTmp = MBSystem.m_pIns.GetCurScore(CurStatisticsInfo.Score) - CurStatisticsInfo.Score;
        float monsterCoinBuffTmp = MBSystem.m_pIns.GetCurCoinBuff();
        float monsterScoreBuffTmp = MBSystem.m_pIns.GetCurScoreBuff();
        //怪物奖励--结束


        int CoinSettlement = 0;
        int ScoreSettlement = 0;
        // Every bonus was computed from the gold before settlement. Only gold is written back; the
        // settled score goes to the finish panel, and CurStatisticsInfo.Score keeps its value.
        CoinSettlement = CurStatisticsInfo.Gold + roleCoinValue + lotteryCoinValue + monsterCoinTmp + skillCoinValue;
        CurStatisticsInfo.Gold = CoinSettlement;
        ScoreSettlement = CurStatisticsInfo.Score + roleScoreValue + lotteryScoreValue + monsterScoreTmp + skillScoreValue;
        
        FinishPanelLogic.m_pIns.SetTotalScore(ScoreSettlement);

        MainPanelLogic.m_pIns.SumDeltaScore = 0;
        
        FinishPanelLogic.m_pIns.SetEachCoinBuffValue(skillCoinBuff, roleCoinBuff, lotteryCoinBuff, monsterCoinBuffTmp);
        FinishPanelLogic.m_pIns.SetEachScoreBuffValue(skillScoreBuff, roleScoreBuff, lotteryScoreBuff, monsterScoreBuffTmp);
        FinishPanelLogic.m_pIns.ShowNewRecord();
        // Clears MBSystem only after its coin and score adjustments have been read above.
        MBSystem.m_pIns.Reset();

    }

    private CurrencyTypeValuePair computeReviveNeedCurrency(int _curReviveTimes)
    {
        // Example: on the third revive, with _curReviveTimes at 2, the price is 2000 × 2² = 8000
        // gold.
        return new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD
             , (int)(RESURRECT_PRICE_BASE * Mathf.Pow(RESURRECT_PRICE_EX, _curReviveTimes)));
    }

    public void updateHeroScoreRatingTimes(){
        int scoreRatingTimes = 0;
        // BHSon and BHMother get a multiplier count of 0. Every other hero reads ScoreRatingTimes
        // with the indexer, so its property map must contain that key.
        if (curHeroType != RoleLogicNew.HeroType.BHSon && curHeroType != RoleLogicNew.HeroType.BHMother)
        {
            scoreRatingTimes = (int)CurHeroPropertyLevelMap[RoleLogicNew.RolePropertyType.ScoreRatingTimes];
        }

        ScoreMultipleLogic.m_pIns.StartGameUpdateMultileNumber(scoreRatingTimes);
    }
}
