using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 道路信息管理: builds each road's RoadInfo once, from DataManager's road id table and the road's
/// own table, and keeps it. A road id with no row is a versus-mode road that Imitation builds from
/// a normal road.
///
/// Each row of a road's own table (DataManager.SingleRoadIndex) places one thing on the road at
/// (PX, PY, PZ), road-local: ID1 says what it is, ID2 which type of it, Others an extra value.
///   1 coin list | 2 obstacle, ID2 ObstacleType | 3 trigger block, ID2 BlockID (only PZ is used)
///   4 item, ID2 slot in PrefabInterface.m_Item, Others the chance in percent
///   5 study item, ID2 StudyItemType, Others the chance in percent
///   6 speed-up strip, ID2 AccelerateType | 7 slow-down strip, ID2 DecelerateType
///   8 bounce pad, ID2 BounceType | 9 mud, ID2 MudTrpType
///   10 roadside monster, ID2 RoadSideMonsterType, Others MonsterAIType | 11 ornament, ID2 SceneObj_Base_Type
/// </summary>
public class RoadInfoManager
{
    private static RoadInfoManager m_Singleton = null;

    public static RoadInfoManager GetSingleton()
    {
        if (m_Singleton == null)
        {
            m_Singleton = new RoadInfoManager();
        }
        return m_Singleton;
    }

    private const int COIN = 1, OBSTACLE = 2, BLOCK = 3, ITEM = 4, STUDY_ITEM = 5, ACCELERATE = 6,
        DECELERATE = 7, BOUNCE = 8, MUD = 9, ROAD_SIDE_MONSTER = 10, ORNAMENT = 11;

    private readonly IDictionary<RoadID, RoadInfo> m_RoadInfoMap = new Dictionary<RoadID, RoadInfo>();
    private IDictionary<int, RoadIndexData> m_RoadIndexMap;

    private IDictionary<int, RoadIndexData> roadIndexMap
    {
        get
        {
            if (m_RoadIndexMap == null)
            {
                m_RoadIndexMap = new SortedDictionary<int, RoadIndexData>();
                foreach (RoadIndexData data in DataManager.RoadIndexs.RowMap.Values)
                {
                    m_RoadIndexMap.Add(data.Id, data);
                }
            }
            return m_RoadIndexMap;
        }
    }

    /// <summary>
    /// Null when the id has neither a row nor a versus-mode form.
    /// </summary>
    public RoadInfo GetRoadInfo(RoadID _id)
    {
        RoadInfo info;
        if (!m_RoadInfoMap.TryGetValue(_id, out info))
        {
            RoadIndexData data;
            if (roadIndexMap.TryGetValue((int)_id, out data))
            {
                info = loadRoad(data);
            }
            else
            {
                // Imitation clones the sections without measuring them.
                info = Singleton<Imitation>.Instance.InitRoadInfo(_id);
                if (info != null)
                {
                    info.CalRoadLength();
                }
            }
            m_RoadInfoMap[_id] = info;
        }
        return info;
    }

    /// <summary>
    /// The table's roads that _match accepts, in id order.
    /// </summary>
    public List<RoadID> FindRoads(System.Predicate<RoadInfo> _match)
    {
        List<RoadID> ids = new List<RoadID>();
        foreach (int id in roadIndexMap.Keys)
        {
            if (_match(GetRoadInfo((RoadID)id)))
            {
                ids.Add((RoadID)id);
            }
        }
        return ids;
    }

    private RoadInfo loadRoad(RoadIndexData _data)
    {
        RoadInfo info = new RoadInfo(_data);
        foreach (SingleRoadIndex row in DataManager.SingleRoadIndex(_data.Id).RowMap.Values)
        {
            Vector3 pos = new Vector3(row.PX, row.PY, row.PZ);
            switch (row.ID1)
            {
                case COIN: info.m_CoinList.Add(new CoinListPosInfoBase(pos)); break;
                case OBSTACLE: info.ObstacleInfoLst.Add(new ObstacleInfo((ObstacleType)row.ID2, pos)); break;
                case BLOCK: info.m_RoadBlockList.Add(new RoadBlock((BlockID)row.ID2, row.PZ)); break;
                case ITEM: info.m_ItemInfoList.Add(new ItemCreateInfo(pos, row.ID2, row.Others)); break;
                case STUDY_ITEM: info.m_StudyItemInfoLst.Add(new CreateInfo4SI(pos, (StudyItemType)row.ID2, row.Others)); break;
                case ACCELERATE: info.m_AccelerateTrickInfoList.Add(new AccelerateTrickInfo((AccelerateType)row.ID2, pos)); break;
                case DECELERATE: info.m_DecelerateTrickInfoList.Add(new DecelerateTrickInfo((DecelerateType)row.ID2, pos)); break;
                case BOUNCE: info.m_BounceTrickInfoList.Add(new BounceTrickInfo((BounceType)row.ID2, pos)); break;
                case MUD: info.m_MudTrickInfoList.Add(new MudTrickInfo((MudTrpType)row.ID2, pos)); break;
                case ROAD_SIDE_MONSTER: info.RoadSideMonsterInfoLst.Add(new RoadSideMonsterInfo((RoadSideMonsterType)row.ID2, pos, (MonsterAIType)row.Others)); break;
                case ORNAMENT: info.m_OrnamentPosList.Add(new OrnamentPos((SceneObj_Base_Type)row.ID2, pos)); break;
            }
        }
        info.CalRoadLength();
        info.IsInitFinished = true;
        return info;
    }
}
