using UnityEngine;
using System;

// Panel名
public enum PANEL_NAME
{
    INIT_PANEL,
    MAIN_PANEL,
    PAUSE_PANEL,
    OPTIONS_PANEL,
    DAILYLOG_PANEL,
    FINISH_PANEL,
    CHARACTER_PANEL,
    POWERUPS_PANEL,
    UPGRADE_PANEL,
    ITEMBEGIN_PANEL,
    LOTTERY_PANEL,
    QUESTION_PANEL,
    QINZI_PANEL,
    QINZIRESULT_PANEL,
    RANK_PANEL,
    PKENTERANCEPANEL,
    PKTREEVIEWPANEL,
    PKCONTRASTPANEL,
    PKCHAMPIONPANEL,
    PKLOSEORGIVEUPPANEL,
    MAIL_PANEL,
    MAILDETAIL_PANEL,
    LANTERNSHOPPANEL,
    NULL_PANEL,
}

/// <summary>
/// Backed by uint, so casts to int or other enums need an explicit conversion.
/// </summary>
public enum ALWAYS_ICON : uint//是IdelPanel等一系列道具，强调于一直存在，由WindowConfigManager管理
{
    BACKARROW,//后退键
    MAINMENU,
    PAUSE,//Pause键
    //可以继续增加
}

public enum ATTACHICON_TYPE//外接ICon按键统一管理
{
    MAIN,

    ATTACH,

    ALONE,
}

// 箱子类型
public enum BoxType
{
    /// <summary>
    /// Starts at 1, so a default (zero) BoxType is not a named value.
    /// </summary>
    A = 1,
    B,
    C,
    D,
    E,
    F,
    G,
    H,
    I,
    J,
    K,
    L,
    M,
    N,
    O,
    P,
    Q
}

// 金币列表数量
public enum CoinListLevel
{
    COIN_ONE = 1,
    COIN_TWO,
    COIN_THREE,
    COIN_FOUR,
    COIN_FIVE,
    COIN_SIX,
}

// 金币列表id
public enum CoinListID 
{
    COINLIST_ID_01 = 1,
    COINLIST_ID_02 ,
    COINLIST_ID_03 ,
    COINLIST_ID_04 ,
    COINLIST_ID_05 ,
    COINLIST_ID_06 ,
    COINLIST_ID_07,
    /// <summary>
    /// Values 8 and 9 are skipped; numbering resumes at 10, so ids are not contiguous.
    /// </summary>
    COINLIST_ID_10 = 10,
    COINLIST_ID_11,
    COINLIST_ID_12,
    COINLIST_ID_13,
    COINLIST_ID_14,
    COINLIST_ID_15,
    COINLIST_ID_16,
    COINLIST_ID_17,
    COINLIST_ID_18,
    COINLIST_ID_19,
    COINLIST_ID_20,
    COINLIST_ID_21,
    COINLIST_ID_22,
    COINLIST_ID_23,
    COINLIST_ID_24,
    COINLIST_ID_25,
    COINLIST_ID_26,
}


// 金币列表形态
public enum CoinListType
{
    COINLIST_STRAIGHT = 1,
    COINLIST_CURVE,
}

// 金币状态
public enum CoinState
{
    Coin_Wait = 1,
    Coin_Sorb,
}

// 掉落金币状态
public enum DropCoinState
{
    Coin_Wait = 1,
    Coin_Sorb,
}

// 掉落宝石状态
public enum DropGemState
{
    Gem_Wait = 1,
    Gem_Sorb,
}

// 宝石状态
public enum JewelState
{
    Jewel_Wait = 1,
    Jewel_Sorb,
}

// 装饰物id
public enum OrnamentID
{
    ORNAMENT_01 = 1,
    ORNAMENT_02,
}



// 角色移动方向
public enum ROW_TYPE
{
    LEFT,
    MIDDLE,
    RIGHT,
}


// 角色行为
public enum ROLE_ACTION
{
    ACTION_NONE,
    ACTION_JUMP,
    ACTION_TURN_LEFT,
    ACTION_TURN_RIGHT,
    ACTION_ATTACK,
    ACTION_MOVE_LEFT,
    ACTION_MOVE_RIGHT,
    ACTION_DOWN,
}

//宝箱怪的状态
public enum ChestMonsterState
{
    /// <summary>
    /// Written in hex but equal to 1; the following members are 2 to 6.
    /// </summary>
    StartAppear = 0x01,
    ConstantRate,
    SlowDownRate,
    StartRunAway,
    Dismiss,
    Dead,

}

public enum MagicBoxType
{
    MBScore = 0x01,
    MBCoin,
    MBHurt,
}

public enum FourOptions
{
    A = 0x01,
    B,
    C,
    D,
}


public enum QuestionState
{
    REGULATION = 0x01,
    ANSWER,
    FINISH,
}

public enum QinZiState
{
    REGULATION = 0x01,
    GOAL,
    RESULT,
}

public enum QinZiGameTarget
{
    HIGHERSCORE = 0x01,
    MORECOINS,
    MOREFRUIT,
    MOREMONSTER,
    MORENUMBER,
}

public enum AnswerState
{
    BEFORE = 0x01,
    START,
}

public enum BuffType
{
    COIN_NUM = 0x01,    // 金币数量
    SCORE_NUM,          // 分数数量
}
//板块的类型
public enum RoadHardLevel
{
    ROAD_SIMPLE = 1,

    ROAD_NORMAL,

    ROAD_HARD,

    ROAD_TUTORIAL,

    ROAD_VERYHARD,

}


public enum MudTrpType
{
    MudTrp1 = 1,
    MudTrp2,
    MudTrp3,
    MudTrp4,
    MudTrp5,
}

public enum CharacterState
{
    Running = 1,
    Jumping,
    Attacking,
    Injuring,
    Dead,
}

// 游戏内常用事件
public delegate void EventResult(params string[] strs);
public delegate void EventResultNoParam();
public delegate void EventResultWithServerInfo(ServerInfo info);
/// <summary>
/// Both callbacks default to null, so handlers must check them before invoking.
/// </summary>
public delegate void EventResultWithPayItem(PayItem payItem, System.Action _callBack = null, System.Action _callBack4Pop = null);
public delegate void EventResultWithPayItemResult(PayItem payItem, bool success);

//摄像机跟随状态
public enum CameraState
{
    FOLLOW = 1,
    SHAKE,
    FIX,
    SHAKE_FOLLOW,
    START_ANIM,
    START_STAY,
    START_ANIM_END,
    //Titan出现的动画镜头
    PRE_TITAN_FOLLOW,
    //动画结束镜头
    SHAKE_FOLLOW_TITAN,
}

// 怪物行为类型
public enum MonsterAIType
{ 
    STAND = 1, //站立
    WALK, //左右走
    /// <summary>
    /// Comment says it crosses the road perpendicular, moving left and right.
    /// </summary>
    CORSSROAD, // 垂直马路左右穿
    WALKBACK, //左右走静帧前进后退
}

 // 怪物状态
public enum MonsterState
{ 
    ALIVE = 1,
    DEAD,
}

/// <summary>
/// 路边的怪物类型，要在每个板块预置要添加的障碍物的数量
/// </summary>
#if false // second copy of RoadSideMonsterType: the one in SectionData.cs builds (PrefabInterface's random slots 9 and 10)
public enum RoadSideMonsterType
{
    Dog_M = 0x01,
    Cat_W,
}
#endif

// 路边怪物
public interface IRoadSideMonster
{
    RoadSideMonsterType RoadSideMonsterType { get; set; }
    Vector3 Pos { get; set; }
    MonsterAIType AIType { get; set; }
}


// 障碍物类型
public enum ObstacleType
{
    /// <summary>
    /// Numbering is not unique: BRIDGE_SEA_LONG and MUQIAO_LONG are both 14, and BRIDGE_SEA is also
    /// 14 by counting on from BRIDGE_LONG at 13.
    /// </summary>
    STILL_CAR = 0x00, //狗车不动
    MOVING_CAR,   //狗车会动
    BRIDGE,         //简易砖桥
    FLOVER_BED,   //花坛
    SPILING_SHORT, //短砖桥
    SPILING_LONG, //长砖桥
    INDICATORBOARD, //路牌
    SEAOBSTACLE1,
    SEAOBSTACLE2,
    SEAOBSTACLE3,
    SEAOBSTACLE4,
    SEAOBSTACLE5,
    SEAOBSTACLE6,
    SEAOBSTACLE7,
    BRIDGE_LONG,    
    BRIDGE_SEA,
    BRIDGE_SEA_LONG = 14,
    /// <summary>
    /// Explicit 16 skips 15; NEWSTILL_CAR through MUQIAO continue as 18 to 23.
    /// </summary>
    SPILING_SHORT_STATIC = 16,
    SPILING_LONG_STATIC,
    NEWSTILL_CAR, //小笨飞熊不动
    NEWMOVING_CAR, //小笨飞熊会动
    FRUITSTILL_CAR, //水果车不动
    FRUITMOVING_CAR, //水果车会动
    SKATEBOARD, //滑板
    MUQIAO,//木桥短
    /// <summary>
    /// Reset back to 14, so a value of 14 cannot tell these apart, and switch statements cannot
    /// have a case for each.
    /// </summary>
    MUQIAO_LONG = 14,//木桥长
    /// <summary>
    /// Explicit 24 restarts the count after the reset to 14, so KEJIMOVING_CAR is 25 and INDICATOR
    /// is 29.
    /// </summary>
    KEJISTILL_CAR = 24, //机器人车不动
    KEJIMOVING_CAR, //机器人车会动
    ZHANCHAYAN, //栅栏眼
    FLOWERSTILL_CAR, //鲜花车不动
    FLOWERMOVING_CAR, //鲜花车会动
    INDICATOR, //交通灯

}

// 障碍物
public interface IObstacle
{
    ObstacleType ObstacleType { get; set; }
    Vector3 Pos { get; set; }
}

/// <summary>
/// 水滴碰障碍物时,是撞到什么而死
/// </summary>
public enum DEATH_TYPE
{
    BURN = 0x00, //遇到火
    MONSTER,     //遇到怪物
    BLOCK,       //遇到障碍物
}

/// <summary>
/// 若NPC发现水滴快跑远了 ,需要出现时,播放NPC的出现状态
/// </summary>
public enum DEATH_APPEAR_STATUS
{
    FAR_AWAY = 0x00,
    NEED_APPEAR,
    APPEARING,
    RUNNING_AWAY,
}

//proto中的PayType
public enum PayType
{
    /// <summary>
    /// Values follow the proto, so numbers must not be renumbered; names do not match values from
    /// Item22 onward, e.g. Item22 is 16.
    /// </summary>
    Test = 0x00,

    Item1 = 1,

    Item2 = 2,

    Item3 = 3,

    Item4 = 4,

    Item5 = 5,

    Item6 = 6,

    Item7 = 7,

    Item8 = 8,

    Item9 = 9,

    Item10 = 10,

    Item11 = 11,

    Item12 = 12,

    Item13 = 13,

    Item14 = 14,

    Item15 = 15,

    Item22 = 16,

    Item23 = 17,

    Item24 = 18,

    Item25 = 19,

    Item26 = 20,

    Item27 = 21,

    Item28 = 22,

    Item29 = 23,

    Item30 = 24,

    /// <summary>
    /// Item16 through Item21 sit in separate blocks at 100 and 200, out of step with the rest.
    /// </summary>
    Item16 = 100,

    Item17 = 101,

    Item18 = 102,

    Item19 = 200,

    Item20 = 201,

    Item21 = 202,

    // The names PGIAPManager.Init gives the same products (its second column is the number).
    PAY_TEST = Test,
    PAY_FREE = Item1,
    PAY_LOVE = Item2,
    PAY_SUPER = Item3,
    PAY_RICH = Item4,
    PAY_WEEK = Item5,
    PAY_PACK1 = Item6,
    PAY_PACK2 = Item7,
    PAY_PACK3 = Item8,
    PAY_DIAMOND1 = Item9,
    PAY_DIAMOND2 = Item10,
    PAY_DIAMOND3 = Item11,
    PAY_PROP = Item12,
    PAY_5 = Item13,
    PAY_6 = Item14,
    PAY_8 = Item15,
    PAY_9 = Item22,
    PAY_0 = Item23,
    PAY_10 = Item24,
    PAY_11 = Item25,
    PAY_12 = Item26,
    PAY_3 = Item27,
    PAY_4 = Item28,
    PAY_15 = Item29,
    PAY_14 = Item30,
    PAY_FISH1 = Item16,
    PAY_FISH2 = Item17,
    PAY_FISH3 = Item18,
    PAY_COMMON_PROP = Item19,
    PAY_151 = Item20,
    PAY_PROP2 = Item21,

}

// 支付渠道
public enum PAY_CHANNEL
{
    PC_SMS = 0x00,
    PC_GOOGLE,
    PC_APPLE,
    ZhangShangHuDong,       // 掌上互动 (Android)
    PC_CM,                  // China Mobile's game base (PGChannelType.CM)
    IAP_DEFAULT = PC_SMS,   // the channel a PGIAPManager has when none is set
}

/// <summary>
/// 激活BOSS的类型
/// </summary>

//BOSS状态类型
public enum BossType
{
    /// <summary>
    /// 灰太狼
    /// </summary>
    Wolf = 0x01,
    /// <summary>
    /// 山羊二代
    /// </summary>
    Bald = 0x02,
    /// <summary>
    /// 毒蛇
    /// </summary>
    Snake = 0x03,
}

/// <summary>
/// BOSS技能类型
/// </summary>
public enum BossSkillType
{
    NONE = 0x00,

    HURT = 0x01, //需要普通跳跃躲过去
    AVOID = 0x02,//需要特殊动作躲过去
}

//第一火炮 第二火柱 第三火龙头
public enum BossWeaponType
{
    Bomb1 = 0x01,
    Bomb2 = 0x02,
    Bomb3 = 0x03,
    Bomb4 = 0x04,
    Bomb5 = 0x05,
}

// BOSS AI逻辑
public interface IBossAILogic
{
    void LogicInfoInit();
    void StartTutorialHunting();
    void FnishTutorialHunting();
    void HeroTurningMsg(ROLE_ACTION inTurnAction);
    void ProcessBeAttackMsg(int inDamage);
    void CallUpdate();
    void BeAttack(int inDamage);
    void DropRewards(REWARD_TYPE type);
}

// BOSS掉落奖励
public interface IBossRewardLogic
{
    Transform Trans { get; set; }
    void DropRewards(REWARD_TYPE type);
}

//板块点物体类型--2016.6.28增加
public enum BlockID
{
    TRIGGER_ENTER_PORTAL = 0x00,

    TRIGGER_ENTER_SEA = 0x01,

    TRIGGER_ENTER_LAND = 0x02,

    TRIGGER_ENTER_BEACH = 0x03,

    TRIGGER_ENTER_FOREST = 0x04,
}


//回调函数类型
#if false // second copy of PANEL_FOLD_STATE: the one in UI_SlotMachine.cs builds
public enum PANEL_FOLD_STATE
{
    FOLD = 0x01,
    UNFOLD = 0x02,
}
#endif

//怪物攻击性
public enum AttackLevel
{
    Level_None = 0x00,//无法攻击
    Level_One = 0x01,//可在整个板块轨迹抓玩家
    Level_Two = 0x02,//可在自身轨迹抓玩家
    Level_Three = 0x03,//必须碰撞到才会攻击
}


// 山寨机特殊处理
public enum CONTROL_CHANNEL
{
    CC_NONE = 0x00,
    CC_GAME_BASE,
    CC_EGAME,
    CC_WOSTORE,
    CC_OPPO,
    /// <summary>
    /// Jumps to 101, leaving a gap after CC_OPPO at 4.
    /// </summary>
    CC_Muzhiwan = 101,
}

// 360 SDK 界面
public interface I360SDKLayout
{
    void SwitchIn360Mode(bool _beIn360Mode);
}

//BossAI的类型
public enum ConfigBossType
{
    A = 0x01,
    B = 0x02,
    C = 0x03,
    D = 0x04,
}

//是施放哪个物品的特效
public enum EFFECT_TYPE
{
    EFFECT_BASE = 0x00,

    EFFECT_BLOOD = 0x01,

    EFFECT_PICK = 0x02,

    EFFECT_HIT = 0x03,

    EFFECT_REVIVE = 0x04,

    EFFECT_GET_COIN = 0x05,

    EFFECT_HIT_MONSTER = 0x06,

    EFFECT_HIT_OBSTACLE = 0x07,

    EFFECT_HIT_BOSS = 0x08,

    EFFECT_SHIELD = 0x09,

    EFFECT_HEALHP = 0x0A,

    EFFECT_JUMPSHOE = 0x0B,

    EFFECT_JUMPSHOE_ALWAYS = 0x0C,

    EFFECT_GET_ITEM = 0x0D,

    EFFECT_GET_FRUIT = 0x0E,

    EFFECT_HIT_CAR = 0x0F,    //撞狗车

    EFFECT_PAPERPLANE_TAKEOFF = 0x10,

    EFFECT_PAPERPLANE_INAIR = 0x11,

    EFFECT_PAPERPLANE_LAND = 0x12,

    /// <summary>
    /// Uses uppercase 0X; the value is still 0x13, continuing the sequence.
    /// </summary>
    EFFECT_SETTLE = 0X13,

    EFFECT_SETTLE_SMALL = 0X14, //飞的

    EFFECT_MYSTERIOUSBOX = 0x15,//神秘宝箱

    EFFECT_ROLELEVELUP = 0x16, //角色升级

    EFFECT_ROLELEVELUP2 = 0x17,

    EFFECT_LOTTORY = 0x18, //抽奖开奖

    EFFECT_MULTIPLE1 = 0x19, //卡片2倍以上特效

    EFFECT_MULTIPLE2 = 0x1A,

    EFFECT_MULTIPLE3 = 0x1B,

    EFFECT_DAILY = 0x1C,

    EFFECT_BOSS_BEATTACK = 0x1D,

    EFFECT_BOSS_DIE = 0x1E,

    EFFECT_BOSS_DROPDIEREWARD = 0x1F,

    EFFECT_BOSS_DROPNORMALREWARD = 0x20,

    EFFECT_BOSS_SKILLDODGE = 0x21,

    EFFECT_BOSS_SKILLHURT = 0x22,

    EFFECT_BOMB_EXPLODE = 0x23,

    EFFECT_BOMB_BEHIT = 0x24,

    EFFECT_INTO_DOOR = 0x25,

    EFFECT_POWERUP = 0x26,

    EFFECT_CRASHOBSTACLE = 0x27,    //通用撞击障碍物

    EFFECT_QINZI = 0x28,    //亲子模式

    EFFECT_PKDASH = 0x29,  //PK疾跑

    EFFECT_PKHP = 0x2A,   //PK吃血

    EFFECT_MAGIC = 0x2B,//魔方特效

    EFFECT_CASHENERGUO = 0x2C,//现金能量果

    EFFECT_LIGHTBEFORE = 0x2D,//现金能量果-开灯-放在角色脚下

    EFFECT_LIGHTAFTER = 0x2E,//现金能量果 -开灯-铺在地面

    EFFECT_LIGHTONHEAD = 0x2F,//现金能量果-开灯-放在角色头顶

    EFFECT_MUDFINISH = 0x30,//泥巴坑完成特效

    EFFECT_JUREN = 0x31,//巨人

    /// <summary>
    /// Comment says it acts like the 0x17 effect (EFFECT_ROLELEVELUP2) but has its own value.
    /// </summary>
    EFFECT_LEVELUP3 = 0x32,//相当于0x17 皮皮变身效果

}

// 游戏内容枚举
public enum OptionItem
{
    Prop,    // 道具
    Gold,    // 金币
    Candy,   // 糖果
    Package, // 礼包
}

// 角色状态
public enum HERO_STATE : uint
{
    /// <summary>
    /// Backed by uint; zero is UNLOCK, so a default HERO_STATE reads as UNLOCK.
    /// </summary>
    UNLOCK = 0x00,
    ACTIVE,
    EQUIP,
    // Other names of the not-yet-unlocked state that the panels compare against.
    LOCK = UNLOCK,
    ABSENT = UNLOCK,
}


/// <summary>
/// Starts at 1 and its DeathReward is 1, while REWARD_TYPE.DeathReward is 2, so the two enums
/// cannot be cast into each other.
/// </summary>
public enum RewardType
{
    DeathReward = 0x01,

    FallReward = 0x02,

    ExReward = 0x03,

    CommonReward = 0x04,

}

/// <summary>
/// This is the type used by IBossAILogic and IBossRewardLogic, not RewardType.
/// </summary>
public enum REWARD_TYPE
{
    HitReward = 0x00, //击中的

    SmallReward = 0x01, //击中的

    DeathReward = 0x02, //死掉的
}

// 奖励明细类型
public enum DetailRewardType
{
    None = 0,

    BigBigBigCoin = 1,

    BigBigCoin = 2,

    BigCoin = 3,

    Coin = 4,

    BigBigBigGem = 5,

    BigBigGem = 6,

    BigGem = 7,

    Gem = 8,

    CPDash = 9,

    CPMagnet = 10,

    CPHealHP = 11,

    CPPlane = 12,

    Lottery = 13,
}

//乐高光源状态
public enum LanTernOptionItems
{
    NewClothes = 0,

    SpringFestivalGift = 1,
}

// 语言类型
public enum LANGUAGE_TYPE
{
    ENGLISH = 0x00,
    CHINESE
}


/// <summary>
/// PK场景中的NPC类型
/// </summary>
public enum PKNPCType
{
    Role1 = 0x01,
    Role2 = 0x02,
    Role3 = 0x03,
    Role4 = 0x04,
    Role5 = 0x05,
    Role6 = 0x06,
    Role7 = 0x07,
    Role8 = 0x08,

}

// 抽奖物品类型, 现金币, 以前有的改代码, 小部分是新的
public enum LotteryItemType
{
    None = 0,

    ScoreAdd = 1,   // 分数加成

    CoinAdd = 2,    // 金币加成

    Revive = 3,     // 复活

    Gem = 4,        // 方块糖

    SmallCoin = 5,  // 小额金币

    BigCoin = 6,    // 大额金币

    Again = 7,      // 再来一次

    IBPlane = 8,    // 梦想启航

    IBDash = 9,     // 极限冲刺

    IBMoreHP = 10,  // 爱心鼓励

    /// <summary>
    /// Names match ChipType members but values differ, e.g. IPDash is 11 here and 0x0067 in
    /// ChipType, so convert by name, not by number.
    /// </summary>
    IPDash = 11,      // 火箭推进器

    IPShield = 12,   // 防御护盾

    IPHealHP = 13,  // 恢复糖浆

}

// 老虎机状态
#if false // second copy of MACHINE_STATE: the one in UI_SlotMachine.cs builds
public enum MACHINE_STATE
{
    SLOT_STOP = 0x00,
    SLOT_SPIN,
    SLOT_SLOW,
    SLOT_DISPLAY,
    SLOT_BEGINNING,
}
#endif

public enum DB_ENV
{
    PRD = 0x00,
    DEV
}

//页签类型
public enum PROP_TYPE
{
    DOUBLE_COIN = 0x00,

    DOUBLE_SOUL,

    BOOST_AHEAD,

}

//PK状态
public enum PKStatus
{
    Running = 0x01,

    Dashing = 0x02,

    BeAttack = 0x03,

    Dead = 0x04,

    Revive = 0x05,

    RealDead = 0x06,

}

//PK结算状态
public enum PKEND_TYPE
{
    PlayerDeath = 0x01,

    NPCDeath = 0x02,

    PlayerReachEnd = 0x03,

    NPCReachEnd = 0x04,

}

//金币和宝石的UI显示 0是大金币 1是大宝石
public enum CURRENCY_TYPE
{

    GOLD = 0,

    GEM = 1,

}

#if false // second copy of DRIVE_TYPE: the one in Timer.cs builds
public enum DRIVE_TYPE
{
    NONE = 0,

    ONCE = 1,

    TIMES,
}
#endif


#region Activity 广场活动
public interface IActivityView
{
    void OnActivityPreStart(TimeSpan _countDown);
    void OnActivityStart();
    void OnActivityPreFinish(TimeSpan _countDown);
    void OnActivityFinish();

    /// <summary>
    /// Takes both start and finish times, so a view can redraw its schedule without waiting for the
    /// other callbacks.
    /// </summary>
    void OnActivityChangeEvent(string _content, DateTime _startTime, DateTime _finishTime);
}

#endregion

//角色升级类型
public enum ProgressType
{
    None = 0,

    BPaperPlane, //飞机

    BDash, //冲刺

    PShield,  //斗胆获得盾牌

    CPJump, //超级跳

    CPMagnet, //磁铁

    CPPaperPlane, //飞机

    Dash, //西西行驶距离解锁冲刺

    Titan, //泥巴收集解锁冲刺

    Lightning, //皮皮行驶距离解锁闪电花
}

#region PlayFab UserData 存储
/// <summary>
/// Internal, so only visible inside this assembly; each Get takes a default returned when the key
/// is absent.
/// </summary>
internal interface IDataSaveLoad
{
    void SetInt(string _key, int _value);
    int GetInt(string _key, int _defaultValue);

    void SetString(string _key, string _value);
    string GetString(string _key, string _defaultValue);

    void SetFloat(string _key, float _value);
    float GetFloat(string _key, float _defaultValue);

    bool HasKey(string _key);
    void DeleteKey(string _key);
    void DeleteAll();
}
#endregion


#region 可视化编辑器相关枚举
//每秒行驶距离枚举
public enum AccelerateType
{
    Accelerate1 = 1,
    Accelerate2 = 2,
    Accelerate3 = 3,
    Accelerate4 = 4,
    Accelerate5 = 5,
    Accelerate6 = 6,
    Accelerate7 = 7,
}
//急停类型
public enum DecelerateType
{
    Decelerate1 = 1,
    Decelerate2 = 2,
    Decelerate3 = 3,
    Decelerate4 = 4,
    Decelerate5 = 5,
}

//BossPropertyType
public enum BossPropertyType
{
    HP = 1,
    RunAwayDistance = 2,
    RunAwayTime = 3,
}


//ChestMonsterType
public enum ChestMonsterType
{
    A = 1,
    B = 2,
    C = 3,
    D = 4,
    E = 5,
}

//掩体点击后出现的界面类型
public enum BounceType
{
    Bounce1 = 1,
    Bounce2 = 2,
    Bounce3 = 3,
    Bounce4 = 4,
    Bounce5 = 5,
    Bounce6 = 6,
    Bounce7 = 7,
    Bounce8 = 8,
    Bounce9 = 9,
    Bounce10 = 10,
}

//道具类型
public enum ChipType
{
    /// <summary>
    /// 无
    /// </summary>
    None = 0x0000,       

    /// <summary>
    /// 金币
    /// </summary>
    [EnumDesc("金币")]
    Coin = 0x0001,       

    /// <summary>
    /// 棒棒糖
    /// </summary>
    [EnumDesc("棒棒糖")]
    Gem = 0x0002,       

    /// <summary>
    /// 极限冲刺
    /// </summary>
    [EnumDesc("极限冲刺")]
    IBDash = 0x0064,

    /// <summary>
    /// 爱心鼓励
    /// </summary>
    [EnumDesc("爱心鼓励")]
    IBMoreHP = 0x0065,

    /// <summary>
    /// 梦想起航
    /// </summary>
    [EnumDesc("梦想起航")]
    IBPlane = 0x0066,

    /// <summary>
    /// 火箭推进器
    /// </summary>
    [EnumDesc("火箭推进器")]
    IPDash = 0x0067,

    /// <summary>
    /// 恢复糖浆
    /// </summary>
    [EnumDesc("恢复糖浆")]
    IPHealHP = 0x0068,

    /// <summary>
    /// 防御护盾
    /// </summary>
    [EnumDesc("防御护盾")]
    IPShield = 0x0069,

    /// <summary>
    /// 妈妈
    /// </summary>
    [EnumDesc("波波碎片")]
    MotherChip = 0x07D0, 

    /// <summary>
    /// 爸爸
    /// </summary>
    [EnumDesc("布鲁碎片")]
    FatherChip = 0x07D1, 

    /// <summary>
    /// 小明
    /// </summary>
    [EnumDesc("王叔碎片")]
    XiaoMingChip = 0x07D2, 

    /// <summary>
    /// 糖糖
    /// </summary>
    [EnumDesc("贴贴碎片")]
    SugarChip = 0x07D3,     

    /// <summary>
    /// 梅仙
    /// </summary>
    [EnumDesc("梅仙碎片")]
    MeiXianChip = 0x07D4,  

    /// <summary>
    /// 熊猫
    /// </summary>
    [EnumDesc("熊猫碎片")]
    PanadaChip = 0x07D5,    

    /// <summary>
    /// 灯笼
    /// </summary>
    [EnumDesc("魔方")]
    Lantern = 0x0FA0,       

    /// <summary>
    /// 小度熊的钢铁侠装
    /// </summary>
    [EnumDesc("小度熊的钢铁侠装")]
    SonCloth = 0x1388, 

    /// <summary>
    /// 波波的猫女装
    /// </summary>
    [EnumDesc("波波的猫女装")]
    MotherCloth = 0x1389, 

    /// <summary>
    /// 王叔的蝙蝠侠装
    /// </summary>
    [EnumDesc("王叔的蝙蝠侠装")]
    XiaoMingCloth = 0x138A, 

    /// <summary>
    /// 贴贴的蜘蛛侠装
    /// </summary>
    [EnumDesc("贴贴的蜘蛛侠装")]
    SuagrCloth = 0x138B, 

    /// <summary>
    /// 嘟嘟的服装
    /// </summary>
    [EnumDesc("嘟嘟的服装")]
    PandaCloth = 0x138C,    
}
#endregion
