/// <summary>
/// Enumerations describing road sections: section layouts, road animation kinds, terrain shapes,
/// transitions between shapes, scene kinds and roadside monsters.
/// </summary>
public enum SectionType
{
    SECTION_NONE = 0, 	        // 既不是普通类型也不是对应地砖类型
    SECTION_NORMAL_COMPLETE,
    SECTION_NORMAL_LEFT_BROKEN,	
    SECTION_NORMAL_RIGHT_BROKEN,
    SECTION_NORMAL_LEFT_TURNING,	
    SECTION_NORMAL_RIGHT_TURNING,
    SECTION_NORMAL_BOTH_TURNING,
    SECTION_NORMAL_LINK,
    /// <summary>
    /// Implicit numbering gives this member the value 8. The 2 beside it matches
    /// SectionShapeType.HIGH, and the 3 on SECTION_LOW_COMPLETE, which is 14, matches LOW.
    /// </summary>
    SECTION_HIGH_COMPLETE,		//2
    SECTION_HIGH_LEFT_TURNING,
    SECTION_HIGH_RIGHT_TURNING,
    SECTION_HIGH_BOTH_TURNING,
    SECTION_HIGH_LINK,
    SECTION_HIGH_SLOPE,	        //上下坡
    SECTION_LOW_COMPLETE,		//3
    SECTION_LOW_LEFT_TURNING,
    SECTION_LOW_RIGHT_TURNING,
    SECTION_LOW_BOTH_TURNING,
    SECTION_LOW_LINK,
    SECTION_LOW_SLOPE,		//上下坡
    SECTION_SNOW_COMPLETE,
	
	SECTION_TRANS_1	= 31,       // 过度地砖
    SECTION_PLANE = 100         // 草地和云
}

/* 地表动画类型信息 */
public enum RoadType
{
    ROAD_NONE = 0,      // 没有地表动画
    ROAD_LEFT,          // 有左翻转动画
    ROAD_RIGHT,         // 右翻转动画
    ROAD_BOTH_TURN,     // 左右翻转动画 直线
}

/* section地形信息 */
public enum SectionShapeType
{
    WALL    = 1,    // 陡坡
    HIGH    = 2,    // 高台
    LOW     = 3,    // 低谷
    FOREST  = 4,    // 小树
}

/* 地表 路 shape类型信息 */
public enum RoadShapeType
{
    ROAD_NONE	        = 0,
    ROAD_WALL	        = 1,
    ROAD_HIGH	        = 2,
    ROAD_LOW	        = 3,
    ROAD_FOREST	        = 4,

    /// <summary>
    /// Transition values put the source shape in the tens digit and the target shape in the units
    /// digit, using SectionShapeType numbers; for example, WALL (1) to HIGH (2) gives 12.
    /// </summary>
    ROAD_WALL_TO_HIGH	        = 12,
    ROAD_WALL_TO_FOREST	        = 14,
    ROAD_WALL_TO_LOW            = 13,

    ROAD_LOW_TO_WALL	        = 31,
    ROAD_LOW_TO_HIGH	        = 32,
    ROAD_LOW_TO_FOREST	        = 34,

    ROAD_HIGH_TO_WALL	        = 21,
    ROAD_HIGH_TO_LOW	        = 23,
    ROAD_HIGH_TO_FOREST	        = 24,

    ROAD_FOREST_TO_WALL	        = 41,
    ROAD_FOREST_TO_LOW          = 43,
    ROAD_FOREST_TO_HIGH         = 42,
	
	ROAD_PLANE					= 500
}

public enum RoadScene
{
    SCENE_SNOW      = 1,
    SCENE_SEA       = 2,
    SCENE_BEACH     = 3,
    SCENE_FOREST    = 4,
    SCENE_PLANE     = 5,
	/// <summary>
	/// SCENE_PK has the same value, 5, as SCENE_PLANE, so the two compare equal and turning 5 back
	/// into a name can give either one.
	/// </summary>
	SCENE_PK	    = 5
}

public enum RoadSideMonsterType
{
    DRAGON = 0,
    WEREWOLF = 1,
    HEN = 2,
    RABBIT = 3,
    SeaHorse = 4,
    Starfish = 5,
    JellyFish = 6,
    LadyBird = 7,
    
    
    /// <summary>
    /// No member has the value 8; casting 8 to this type gives an unnamed value.
    /// </summary>
    RandomMonster1 = 9,
    RandomMonster2 = 10
}
