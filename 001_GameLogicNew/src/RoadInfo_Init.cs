using UnityEngine;
using System.Collections.Generic;

#if false // second copies of RoadType, RoadHardLevel, RoadShapeType: SectionData.cs (ROAD_BOTH_TURN, the from*10+to shapes) and EnumConfig.cs build
public enum RoadType
{
    ROAD_LEFT = 1,      // 向左转
    ROAD_RIGHT = 2,     // 向右转
    ROAD_INVALID = 0,   // 无效
}

public enum RoadHardLevel
{
    ROAD_SIMPLE = 1,     // 简单难度
    ROAD_NORMAL = 2,     // 普通难度
    ROAD_HARD = 3,       // 困难难度
    ROAD_VERYHARD = 4,   // 极难难度
    ROAD_INVALID = 0,    // 无效难度
}

public enum RoadShapeType
{
    ROAD_WALL = 1,                   // 城墙道路
    ROAD_HIGH = 2,                  // 高架道路
    ROAD_LOW = 3,                   // 低地道路
    ROAD_FOREST = 4,                // 森林道路
    ROAD_WALL_TO_LOW = 5,           // 城墙_低地 过渡道路
    ROAD_LOW_TO_WALL = 6,           // 低地_城墙 过渡道路
    ROAD_WALL_TO_FOREST = 7,        // 城墙_森林 过渡道路
    ROAD_FOREST_TO_WALL = 8,        // 森林_城墙 过渡道路
    ROAD_HIGH_TO_FOREST = 9,        // 高架_森林 过渡道路
    ROAD_FOREST_TO_HIGH = 10,       // 森林_高架 过渡道路
    ROAD_HIGH_TO_LOW = 11,          // 高架_低地 过渡道路
    ROAD_LOW_TO_HIGH = 12,          // 低地_高架 过渡道路
    ROAD_FOREST_TO_LOW = 13,        // 森林_低地 过渡道路
    ROAD_LOW_TO_FOREST = 14,        // 低地_森林 过渡道路
    ROAD_HIGH_TO_WALL = 15,         // 高架_城墙 过渡道路
    ROAD_WALL_TO_HIGH = 16,         // 城墙_高架 过渡道路
    ROAD_INVALID = 0,               // 无效
}
#endif

public class RoadInfo
{
    public RoadID m_ID;                         // 道路ID

    public RoadType m_type;                     // 道路类型

    public RoadShapeType m_shapeType;           // 道路形状

    public RoadHardLevel m_hardLevel;           // 道路难度

    public int m_SectionNum;

    public List<SectionInfo> m_SectionList;

    public float m_Length;

    public float m_TurnPoint; //计算从起点到转弯的距离

    public float m_LastSectionPos; //最后一小段出现的位置。

    public SectionType m_SectionType;

    public List<OrnamentPos> m_OrnamentPosList;                          //公路上的装饰物

    public List<CoinListPosInfoBase> m_CoinList;   //路面上的金币信息

    public List<RoadBlock> m_RoadBlockList;             //道路上的障碍列表

    public List<int> m_RoadStuffList;

    public List<int> m_RoadLuDengList;

    public List<Vector3> m_ItemPosList;
    public List<ItemCreateInfo> m_ItemInfoList;

    public List<CreateInfo4SI> m_StudyItemInfoLst;

    public List<ObstacleInfo> ObstacleInfoLst;  //新的障碍物列表

    public List<RoadSideMonsterInfo> RoadSideMonsterInfoLst;

    public List<AccelerateTrickInfo> m_AccelerateTrickInfoList;
    public List<DecelerateTrickInfo> m_DecelerateTrickInfoList;
    public List<BounceTrickInfo> m_BounceTrickInfoList;
    public List<MudTrickInfo> m_MudTrickInfoList;

    public bool IsInitFinished;    // 添加新的道路时用于做标记

    public RoadInfo(RoadIndexData _indexData)
    {
        // init runs first so every list exists before AddSection fills m_SectionList.
        init();
        m_ID = (RoadID)_indexData.Id;
        m_type = _indexData.RoadType.Convert2EnumType<RoadType>();
        m_hardLevel = _indexData.HardLevel.Convert2EnumType<RoadHardLevel>();
        m_shapeType = _indexData.ShapeType.Convert2EnumType<RoadShapeType>();
        m_SectionType = _indexData.SectionType.Convert2EnumType<SectionType>();
        m_SectionNum = _indexData.SectionNumber;
        // Sections whose type resolves to SECTION_NONE are skipped, so m_SectionList can end up
        // shorter than m_SectionNum until CalRoadLength resets the count.
        AddSection(m_SectionType, m_SectionNum);
        IsInitFinished = false;
    }

    /// <summary>
    /// Roads built this way start with no sections and zero length; they are marked finished at
    /// once, unlike roads read from index data.
    /// </summary>
    public RoadInfo(RoadID id, RoadType type, RoadHardLevel hard, RoadShapeType shape = RoadShapeType.ROAD_WALL, int num = 0)
    {
        init();
        m_ID = id;
        m_type = type;
        m_hardLevel = hard;
        m_shapeType = shape;
        m_Length = 0;
        m_TurnPoint = 0;
        m_LastSectionPos = 0;

        IsInitFinished = true;
    }

    void init()
    {
        m_OrnamentPosList = new List<OrnamentPos>();
        m_CoinList = new List<CoinListPosInfoBase>();
        m_RoadBlockList = new List<RoadBlock>();
        m_SectionList = new List<SectionInfo>();
        m_RoadStuffList = new List<int>();
        m_RoadLuDengList = new List<int>();
        m_ItemPosList = new List<Vector3>();
        //math类型道具
        m_ItemInfoList = new List<ItemCreateInfo>();
        //问题类型道具
        m_StudyItemInfoLst = new List<CreateInfo4SI>();

        ObstacleInfoLst = new List<ObstacleInfo>();
        RoadSideMonsterInfoLst = new List<RoadSideMonsterInfo>();

        m_AccelerateTrickInfoList = new List<AccelerateTrickInfo>();
        m_DecelerateTrickInfoList = new List<DecelerateTrickInfo>();
        m_BounceTrickInfoList = new List<BounceTrickInfo>();
        m_MudTrickInfoList = new List<MudTrickInfo>();
    }

    /// <summary>
    /// Each section type passes through CorrectConfig first, so a road whose id names a PK shape
    /// gets that shape's section type whatever is passed in.
    /// </summary>
    public void AddSection(SectionType type, int _count = 1)
    {
        for (int i = 0; i < _count; ++i)
        {
            SectionInfo info = SectionFactory.GetSingleton().GetSectionInfo(Singleton<Imitation>.Instance.CorrectConfig(m_ID, type));

            if (info.m_type == SectionType.SECTION_NONE)
            {
                continue;
            }

            m_SectionList.Add(info);
        }
    }

    /// <summary>
    /// Replaces the section at index rather than inserting, so the count is unchanged. The bound is
    /// checked against m_SectionNum, not the list count, so a list shorter than m_SectionNum can
    /// still throw here.
    /// </summary>
    public void InsertSection(SectionType type, int index)
    {
        SectionInfo info = SectionFactory.GetSingleton().GetSectionInfo(Singleton<Imitation>.Instance.CorrectConfig(m_ID, type));
        if (info.m_type == SectionType.SECTION_NONE || index > m_SectionNum - 1)
        {
            return;
        }
        m_SectionList[index] = info;

    }

    /// <summary>
    /// Call after the section list changes; every turn and area check reads these cached values.
    /// Example with lengths 10, 20, 30 and a last-section turn z of 12: length 60, last section at
    /// 30, turn point 42.
    /// </summary>
    public void CalRoadLength()
    {
        m_SectionNum = m_SectionList.Count;

        m_Length = 0;
        m_TurnPoint = 0;
        m_LastSectionPos = 0;
        for (int i = 0; i < m_SectionList.Count; ++i)
        {
            m_Length += m_SectionList[i].m_length;
            // The last section adds only its turn point offset, not its full length, so the turn
            // point falls inside the final section.
            if (m_SectionList.Count - 1 == i)
            {
                m_TurnPoint += m_SectionList[i].m_turnPoint.z;
            }
            else
            {
                m_TurnPoint += m_SectionList[i].m_length;
                m_LastSectionPos += m_SectionList[i].m_length;
            }

        }
    }

    /// <summary>
    /// An empty road yields a SECTION_NONE placeholder instead of throwing, so the turn-area checks
    /// still run.
    /// </summary>
    SectionInfo getLastSectionInfo()
    {
        if (m_SectionList.Count <= 0) { return new SectionInfo(SectionType.SECTION_NONE); }
        return m_SectionList[m_SectionList.Count - 1];
    }

    /// <summary>
    /// Returns zero while fewer sections are loaded than m_SectionNum. The result is the start of
    /// the last section plus its left-turn offset.
    /// </summary>
    public Vector3 CalLeftTurnVector()
    {
        if (m_SectionList.Count < m_SectionNum)
        {
            return Vector3.zero;
        }

        // Start of the last section, measured from the road start along z.
        float yu = m_Length - m_SectionList[m_SectionNum - 1].m_length;

        Vector3 temp = new Vector3(0, 0, yu);
        temp += m_SectionList[m_SectionNum - 1].m_leftTurnPos;

        return temp;
    }

    public Vector3 CalRightTurnVector()
    {
        if (m_SectionList.Count < m_SectionNum)
        {
            return Vector3.zero;
        }

        float yu = m_Length - m_SectionList[m_SectionNum - 1].m_length;

        Vector3 temp = new Vector3(0, 0, yu);
        temp += m_SectionList[m_SectionNum - 1].m_rightTurnPos;

        return temp;
    }
    //计算参数pos在SectionList里面对应当前的下标
    public int CalPosInSectionIndex(Vector3 pos)
    {
        float temp = pos.z;
        for (int i = 0; i < m_SectionList.Count; ++i)
        {
            // Strict comparison: a point exactly on a section boundary belongs to the next
            // section.
            if (m_SectionList[i].m_length > temp)
            {
                return i;
            }

            temp -= m_SectionList[i].m_length;
        }

        return m_SectionNum - 1;
    }

    /// <summary>
    /// 判断是否到达拐点
    /// </summary>
    /// <param name="pos">当前位置坐标</param>
    /// <param name="step">当前位置坐标-上一个位置坐标的Vector3.z的值所绝对值</param>
    /// <returns></returns>
    public bool BReachTurnPoint(Vector3 pos, float step)
    {
        float temp = pos.z;
        if (temp > m_TurnPoint && temp - step < m_TurnPoint)
        {
            return true;
        }
        return false;
    }

    public bool BCanCommanTurn(Vector3 pos)
    {
        return true;
    }

    /// <summary>
    /// Bounds are exclusive, so standing exactly on the min or max edge does not count as inside.
    /// </summary>
    public bool BInTurnArea(Vector3 pos)
    {
        float temp = pos.z;
        SectionInfo info = getLastSectionInfo();
        float tempmin = m_LastSectionPos + info.m_turnMin.z;
        float tempmax = m_LastSectionPos + info.m_turnMax.z;
        if (temp > tempmin && temp < tempmax)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True when this frame is past the area start while the last frame was still before its end,
    /// so a single large step that jumps the whole area still counts.
    /// </summary>
    public bool BPassTurnArea(Vector3 lastPos, Vector3 thisPos)
    {
        SectionInfo info = getLastSectionInfo();
        float tempmin = m_LastSectionPos + info.m_turnMin.z;
        float tempmax = m_LastSectionPos + info.m_turnMax.z;
        if (thisPos.z > tempmin && lastPos.z < tempmax)
        {
            return true;
        }

        return false;
    }

    public Vector3 GetTurnAreaCenter(Vector3 thisPos)
    {
        SectionInfo info = getLastSectionInfo();
        // Midpoint of the turn area in road space. Example: last section at 30, min 10, max 14
        // gives 42.
        float center = (m_LastSectionPos * 2 + info.m_turnMin.z + info.m_turnMax.z) * 0.5f;
        return new Vector3(thisPos.x, thisPos.y, center);
    }
    /// <summary>
    /// Fires once, on the frame the distance to the turn area start first drops below objectDis.
    /// </summary>
    public bool ReachObjectDistanceFromTurnPoint(Vector3 lastPos, Vector3 thisPos, float objectDis)
    {
        SectionInfo info = getLastSectionInfo();
        float tempturn = m_LastSectionPos + info.m_turnMin.z;

        float temp1 = Mathf.Abs(lastPos.z - tempturn);
        float temp2 = Mathf.Abs(thisPos.z - tempturn);

        if (temp1 >= objectDis && temp2 < objectDis)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns on the first block that meets the condition, so several blocks crossed in one frame
    /// give a single true.
    /// </summary>
    public bool ReachObjectDistanceFromBlocks(Vector3 lastPos, Vector3 thisPos, float objectDis)
    {
        for (int i = 0; i < m_RoadBlockList.Count; ++i)
        {
            float tempRoadBlock = m_RoadBlockList[i].m_Depth;
            float temp1 = Mathf.Abs(lastPos.z - tempRoadBlock);
            float temp2 = Mathf.Abs(thisPos.z - tempRoadBlock);

            if (temp1 >= objectDis && temp2 < objectDis)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Clamps pos to the end of the turn area as well as reporting the overshoot.
    /// </summary>
    public bool LargeThanTurnMax(ref Vector3 pos)
    {
        float temp = pos.z;
        SectionInfo info = getLastSectionInfo();
        float tempmax = m_LastSectionPos + info.m_turnMax.z;
        if (temp > tempmax)
        {
            pos.z = tempmax;
            return true;
        }
        return false;
    }

    /// <summary>
    /// An index past the end is clamped to the section count, giving the full road length.
    /// </summary>
    public float getSectionPos(int index)
    {
        if (index > m_SectionList.Count)
        {
            index = m_SectionList.Count;
        }

        float pos = 0;
        for (int i = 0; i < index; ++i)
        {
            pos += m_SectionList[i].m_length;
        }

        return pos;
    }

    /// <summary>
    /// 使用路段和路的id，克隆一份路运用于地图中。
    /// </summary>
    /// <param name="_roadInfo">生成指定道路改造成的特殊版面</param>
    public void Clone(SectionType _st, RoadInfo _roadInfo)
    {
        m_SectionList.Clear();
        for (int i = 0; i < _roadInfo.m_SectionList.Count; ++i)
        {
            SectionInfo info = SectionFactory.GetSingleton().GetSectionInfo(_st);

            if (info.m_type == SectionType.SECTION_NONE)
            {
                continue;
            }

            m_SectionList.Add(info);
        }

        m_RoadBlockList = new List<RoadBlock>(_roadInfo.m_RoadBlockList);

        ObstacleInfoLst = new List<ObstacleInfo>(_roadInfo.ObstacleInfoLst);

        m_OrnamentPosList = new List<OrnamentPos>(_roadInfo.m_OrnamentPosList); //拷贝装饰位置信息
        m_CoinList = new List<CoinListPosInfoBase>(_roadInfo.m_CoinList);
        m_RoadStuffList = new List<int>(_roadInfo.m_RoadStuffList);
        m_ItemPosList = new List<Vector3>(_roadInfo.m_ItemPosList);
        m_ItemInfoList = new List<ItemCreateInfo>(_roadInfo.m_ItemInfoList);
        //问题类型道具
        m_StudyItemInfoLst = new List<CreateInfo4SI>(_roadInfo.m_StudyItemInfoLst);

        RoadSideMonsterInfoLst = new List<RoadSideMonsterInfo>(_roadInfo.RoadSideMonsterInfoLst);

        //小区域信息拷贝
        m_AccelerateTrickInfoList = new List<AccelerateTrickInfo>(_roadInfo.m_AccelerateTrickInfoList);
        m_DecelerateTrickInfoList = new List<DecelerateTrickInfo>(_roadInfo.m_DecelerateTrickInfoList);
        m_BounceTrickInfoList = new List<BounceTrickInfo>(_roadInfo.m_BounceTrickInfoList);
        m_MudTrickInfoList = new List<MudTrickInfo>(_roadInfo.m_MudTrickInfoList);
    }

    /// <summary>
    /// If the id has no road, ids below it are tried one by one down to 1. If none is found,
    /// nothing is cloned and the sections stay empty.
    /// </summary>
    public void Clone(SectionType _st, RoadID _roadId)
    {
        RoadID tempId = _roadId;
        int count = 0;
        bool start = true;
        while (RoadInfoManager.GetSingleton().GetRoadInfo(tempId) == null)
        {
            ++count;
            if ((int)_roadId > count)
            {
                tempId = (RoadID)((int)_roadId - count);
            }
            else
            {
                start = false;
                break;
            }
        }

        if (start)
        {
            Clone(_st, RoadInfoManager.GetSingleton().GetRoadInfo(tempId));
        }

    }
}
