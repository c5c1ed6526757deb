/*
 * Holds shared static tuning values for the runner, including road width, coin layout, dash, fever
 * and collision layer numbers. Small helpers classify road sections and match turns to roads. The
 * key fields are all derived from KeyStr, and SetKey recomputes them together. Height lookups go
 * through two RoadShapeType tables, and the camera height for a section goes through
 * GetSectionShapeType.
 */
using com.ootii.Messages;
using GameLogicNew;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Common
{
    public static ShuffleBagManager<int> Shuffle_INT = new ShuffleBagManager<int>();
    public static float TURN_COMMAND_DISTANCE = 20f;

    public static float ROAD_WIDTH = 2.75f;
    public static float ACCLERATION_RANGE = 0.4f;
    public static float ACCLERATION_DELTA_THREHOLD = 0.04f;
    /// <summary>
    /// This is an instance field, unlike the rest, so it is only reachable through a Common object.
    /// </summary>
    public Vector3 MONSTER_LOOK_DIRECTION = new Vector3(0, 0, -1);

    //角色出发点
    public static Vector3 START_POS = new Vector3(0f, 15f, -76.5f);
    public static float COIN_INTERVAL = 1.5f;
    public static float COIN_SIDE_POS = 2.0f;
    public static float COIN_CENTER_POS = 0.0f;
    public static float COIN_HEIGHT = 0.8f;

    //冲刺速度
    public static float DASH_SPEED = 30f;
    //冲刺停止时间变慢程度,越接近1超慢
    public static float DASH_STOP_TIP = 1f;
    //冲刺停止距离远近,越小越近
    public static float DASH_STOP_DIS_TIP = 50f;
    public static bool Debug = false;

    //拖车与金币碰撞层
    public static readonly int COIN_LAYER = 9;

    //假人与道路碰撞层
    public static readonly int ROAD_BLOCK_COLLIDER = 10;
    //假人与侧行宫殿碰撞层
    public static readonly int OFF_ROAD_BUILDING_COLLIDER = 12;

    //假人与触发器碰撞层
    public static readonly int ROAD_TRIGGER = 13;

    public static string KeyStr = "YOUR_ENCRYPTION_KEY";
    /// <summary>
    /// First eight characters of the key, padded with 12345678 when the key is shorter; for a key
    /// "abc" this gives the bytes of "abc12345". Substring counts characters, so a non-ASCII key
    /// yields more than eight UTF-8 bytes.
    /// </summary>
    public static byte[] KeyChars1 = Encoding.UTF8.GetBytes((KeyStr + "12345678").Substring(0, 8));
    /// <summary>
    /// Last eight characters of 12345678 followed by the key; for "abc" this gives "45678abc".
    /// </summary>
    public static byte[] KeyChars2 = Encoding.UTF8.GetBytes(("12345678" + KeyStr).Substring(("12345678" + KeyStr).Length - 8, 8));
    public static int KeyInt = Math.Abs(KeyStr.GetHashCode());

    /// <summary>
    /// Named integers for stored profile values; ProfileOne and ProfileTrue are both 1.
    /// </summary>
    public static int ProfileMinusOne = -1;
    public static int ProfileZero = 0;
    public static int ProfileOne = 1;
    public static int ProfileTrue = 1;
    public static int ProfileFalse = 0;

    public static int MAX_HP = 3;
    public static int MAX_ATTACK = 3;
    public static int MAX_SOUL = 3;

    public static int MAX_FEVER = 100;
    public static int MIN_FEVER = 5;

    public static Vector3 ROLE_DEAD_POS = new Vector3(100000, -1000f, 100000);

    

    //金币吸取距离.
    public static float COIN_SORB_DIS = 5;
    
    //金币吸取速度.
    public static float COIN_SORB_SPEED = 25;

    /// <summary>
    /// A both-turn road accepts any action, even one that is not a turn. Left and right roads
    /// accept only the matching turn, so ROAD_LEFT with ACTION_TURN_RIGHT gives false.
    /// </summary>
    public static bool TURN_MATCH_ROAD(RoadType type, ROLE_ACTION act)
    {
        if (type == RoadType.ROAD_BOTH_TURN)
        {
            return true;
        }
        if (type == RoadType.ROAD_LEFT && act == ROLE_ACTION.ACTION_TURN_LEFT)
        {
            return true;
        }
        if (type == RoadType.ROAD_RIGHT && act == ROLE_ACTION.ACTION_TURN_RIGHT)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses v² = 2gh to get the launch speed that peaks at the given height; height 2 and gravity
    /// 20 give sqrt(80), about 8.94. Gravity must be a positive magnitude, or the square root is
    /// NaN.
    /// </summary>
    public static float CalculateJumpVerticalSpeed(float height, float gravity)
    {
        return Mathf.Sqrt(2 * height * gravity);
    }

    /// <summary>
    /// Swaps the left-broken and right-broken section types; every other type is returned
    /// unchanged.
    /// </summary>
    public static SectionType OppositeSectionType(SectionType type)
    {
        if (type == SectionType.SECTION_NORMAL_LEFT_BROKEN)
        {
            return SectionType.SECTION_NORMAL_RIGHT_BROKEN;
        }
        else if (type == SectionType.SECTION_NORMAL_RIGHT_BROKEN)
        {
            return SectionType.SECTION_NORMAL_LEFT_BROKEN;
        }

        return type;
    }

    /// <summary>
    /// Relies on SectionType declaring the normal, high and low families as contiguous ranges. A
    /// type outside all three ranges falls back to WALL.
    /// </summary>
    public static SectionShapeType GetSectionShapeType(SectionType type)
    {
        if (type >= SectionType.SECTION_NORMAL_COMPLETE && type <= SectionType.SECTION_NORMAL_LINK)
        {
            return SectionShapeType.WALL;
        }
        else if (type >= SectionType.SECTION_HIGH_COMPLETE && type <= SectionType.SECTION_HIGH_SLOPE)
        {
            return SectionShapeType.HIGH;
        }
        else if (type >= SectionType.SECTION_LOW_COMPLETE && type <= SectionType.SECTION_LOW_SLOPE)
        {
            return SectionShapeType.LOW;
        }

        return SectionShapeType.WALL;
    }

    //生成宫殿装饰
    public static bool GenerateSceneObj(SectionType type)
    {
        // Link and slope sections get no decoration; every other section type does.
        if (type == SectionType.SECTION_NORMAL_LINK || type == SectionType.SECTION_HIGH_LINK || type == SectionType.SECTION_HIGH_SLOPE
            || type == SectionType.SECTION_LOW_LINK || type == SectionType.SECTION_LOW_SLOPE)
        {
            return false;
        }

        return true;
    }

    private static readonly IDictionary<RoadShapeType, float> correctHeightMap = new Dictionary<RoadShapeType, float>
    {
        { RoadShapeType.ROAD_LOW, -0.2f },
        { RoadShapeType.ROAD_WALL, 0.0f },
        { RoadShapeType.ROAD_HIGH, 0.0f }
    };

    /// <summary>
    /// Assigning KeyStr directly leaves KeyChars1, KeyChars2 and KeyInt stale, so key changes must
    /// go through this method.
    /// </summary>
    public static void SetKey(string _key)
    {
        KeyStr = _key;
        KeyChars1 = Encoding.UTF8.GetBytes((KeyStr + "12345678").Substring(0, 8));
        KeyChars2 = Encoding.UTF8.GetBytes(("12345678" + KeyStr).Substring(("12345678" + KeyStr).Length - 8, 8));
        KeyInt = Math.Abs(KeyStr.GetHashCode());
        MyDebug.Log("---------Set Device Key---------" + Time.time);
    }

    private static readonly IDictionary<RoadShapeType, float> coinrootHeightMap = new Dictionary<RoadShapeType, float>
    {
        { RoadShapeType.ROAD_LOW, 0.0f },
        { RoadShapeType.ROAD_WALL, 0.0f },
        { RoadShapeType.ROAD_HIGH, 2.5f }
    };

    /// <summary>
    /// Levels 1, 2 and 3 give 9, 12 and 15; any other level, including 0, gives 5.
    /// </summary>
    public static int FeverNum(int level)
    {
        if (level == 1)
        {
            return 9;
        }
        else if (level == 2)
        {
            return 12;
        }
        else if (level == 3)
        {
            return 15;
        }

        return 5;
    }
    /// <summary>
    /// Looks up the offset for the road shape, passing 0 as the fallback for shapes missing from
    /// the table. Low roads get -0.2.
    /// </summary>
    public static float CorrectHeight(RoadShapeType _shapeType)
    {
        return correctHeightMap.GetValueByKey(_shapeType, 0.0f);
    }

    public static float Coins_Low_Road_Y_Adjust = -0.2f;
    public static float Coins_Normal_Road_Y_Adjust = 0;
    public static float Coins_High_Road_Y_Adjust = 2.05f;

    /// <summary>
    /// Same lookup for coin roots: high roads give 2.5 and the other shapes give 0.
    /// </summary>
    public static float GetCoinrootHeight(RoadShapeType _shapeType)
    {

        return coinrootHeightMap.GetValueByKey(_shapeType, 0.0f);
    }

    public static int[,] SLOTMACHINE = {   {500,800,1100,1400,1700}, 
                                            {100,150,200,250,300}, 
                                            {500,600,700,800,1000} };

    public static string[] SkillName = { "_HP", "_ATTACK", "_SOUL" };

    public static int[] HeroAttackPower = { 5, 10, 15 };

    public static int SLOT_NUM = 0;

    //判断是否为坡度处，获得其对应镜头焦距Y
    public static float GetSectionCameraHeight(SectionType type)
    {


        // Every branch returns CameraFocus.HeightOnLand, so the result is the same for every
        // section type.
        SectionShapeType shapType = GetSectionShapeType(type);

        if (shapType == SectionShapeType.WALL)
        {
            return CameraFocus.HeightOnLand;
        }
        else if (shapType == SectionShapeType.HIGH)
        {
            return CameraFocus.HeightOnLand;
        }
        else if (shapType == SectionShapeType.LOW)
        {
            return CameraFocus.HeightOnLand;
        }


        return CameraFocus.HeightOnLand;
    }

}
