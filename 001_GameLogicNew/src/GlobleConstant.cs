/// <summary>
/// Enumerations for scene object IDs, their base types, scene kinds, and tutorial states and
/// messages. Object IDs, base types and scene kinds start at 1, so their default value 0 has no
/// name; both tutorial enums start at 0.
/// </summary>
public enum SceneObj_ID 
{
	BUILDING_1 = 1,
    BUILDING_2 = 2,
    TREE_LARGE_1 = 3,
    TREE_LARGE_2 =4,
    TREE_LARGE_3 = 5,
    STONE_SMALL_1 = 6,
    STONE_MIDDLE_1 = 7,
    STONE_LARGE_1 = 8,
    STONE_LARGE_2 = 9,
    TORCH_SMALL_1 = 10,
    TORCH_MIDDLE_1 = 11,
    BIRD_1 = 12,
    CRYSTAL_1 = 13
};

public enum SceneObj_Base_Type
{
	OBJ_BIRD = 1,
    OBJ_TORCH = 2,
    OBJ_STONE1 = 3,
    OBJ_STONE2 = 4,
    OBJ_TREE = 5,
    OBJ_CRYSTAL = 6,
    OBJ_CARROUSEL = 7
}

public enum SceneType
{
	Normal = 1,
	Trans = 2,
	Sea = 3,
	Beach = 4,
	Forest = 5,
    Snow = 6
}

public enum TUTORIAL_STATE
{
    /// <summary>
    /// Because this member is 0, it is the value of any TUTORIAL_STATE field that has not been
    /// assigned.
    /// </summary>
    DISACTIVE = 0,      // 蒙板disactive
    PREPARE,
    DOING,
    FAILD,
    FINISH
}

public enum TUTORIAL_MESSAGE
{
    SHOW_TIP_UP = 0,
    SHOW_TIP_LEFT,
    SHOW_TIP_RIGHT,
    HERO_DIE,
    DEATH_DIE
}
