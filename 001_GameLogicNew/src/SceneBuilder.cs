using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 场景生成: lays the run's roads one after another along z, keeps ROAD_AHEAD_NUM roads built
/// ahead of the road the runner is on and one behind it (a revive puts the runner 30 units back),
/// and fills each road with what its RoadInfo lists. A turn flips the ground rather than the
/// runner, so the next road goes on straight from the turn point of the last one.
/// </summary>
public class SceneBuilder : MonoBehaviour
{
    public static SceneBuilder m_pIns = null;

    /// <summary>
    /// Study item type to its slot in PrefabInterface.m_StudyItemLst: the slots follow the order
    /// in which StudyItemType declares its types.
    /// </summary>
    public static readonly IDictionary<StudyItemType, int> SITypeIndexPairMap = createSITypeIndexPairMap();

    private static readonly int ROAD_AHEAD_NUM = 2;
    /// <summary>
    /// Outside the tutorial and versus mode, the road count from which the next hard level is
    /// used: roads 0-4 simple, 5-14 normal, 15-29 hard, then very hard.
    /// </summary>
    private static readonly int[] HARD_LEVEL_ROAD_NUM = { 5, 15, 30 };

    public CreateRoadInfo m_CurrentRoad = null;

    /// <summary>
    /// RoadScene number (1 snow, 2 sea, 3 beach, 4 forest) of the road after the current one.
    /// </summary>
    public int nextSceneTypeIndex = 0;

    public SceneBuilder4Plane PlaneSceneBuilder { get; private set; }

    private readonly List<CreateRoadInfo> m_RoadLst = new List<CreateRoadInfo>();
    private int m_RoadCount = 0;    // 本局已建的道路数
    private int m_RoadSerial = 0;   // 道路对象名的序号: MonsterManager tells roads apart by name

    void Awake()
    {
        m_pIns = this;
        PlaneSceneBuilder = new SceneBuilder4Plane(this);
    }

    private static IDictionary<StudyItemType, int> createSITypeIndexPairMap()
    {
        IDictionary<StudyItemType, int> map = new Dictionary<StudyItemType, int>();
        foreach (StudyItemType type in System.Enum.GetValues(typeof(StudyItemType)))
        {
            map.Add(type, map.Count);
        }
        return map;
    }

    public static int GetStudyItemIndex(StudyItemType _type)
    {
        return SITypeIndexPairMap[_type];
    }

    public RoadShapeType CurRoadType
    {
        get { return RoadInfoManager.GetSingleton().GetRoadInfo(m_CurrentRoad.m_ID).m_shapeType; }
    }

    public CreateRoadInfo GetCurrentRoad()
    {
        return m_CurrentRoad;
    }

    public void CreateFirstRoad()
    {
        ClearAllRoads();
        m_RoadCount = 0;
        m_CurrentRoad = appendRoad();
        fillAhead();
    }

    public void ClearAllRoads()
    {
        while (m_RoadLst.Count > 0)
        {
            removeRoad(m_RoadLst[0]);
        }
        m_CurrentRoad = null;
    }

    /// <summary>
    /// Called when the runner turns at the end of the current road: the next road becomes current,
    /// the one behind the runner goes and a new one is built ahead.
    /// </summary>
    public void MoveToDirection(ROLE_ACTION _action)
    {
        int index = m_RoadLst.IndexOf(m_CurrentRoad);
        m_CurrentRoad = m_RoadLst[index + 1];
        if (index > 0)
        {
            removeRoad(m_RoadLst[0]);
        }
        fillAhead();
    }

    /// <summary>
    /// A fruit in place of a monster, under the monster's parent.
    /// </summary>
    public GameObject GenerateFruit(Transform _monsterTrans)
    {
        StudyItemType fruit = StudyItemTool.RndOneFruit();
        GameObject prefab = pick(PrefabInterface.m_pIns.m_StudyItemLst, () => PrefabInterface.m_pIns.GetStudyItem(GetStudyItemIndex(fruit)));
        GameObject obj = prefab != null ? (GameObject)Instantiate(prefab) : new GameObject(fruit.ToString());
        obj.transform.parent = _monsterTrans.parent;
        obj.transform.localPosition = _monsterTrans.localPosition;
        return obj;
    }

    private void fillAhead()
    {
        while (m_RoadLst.Count - m_RoadLst.IndexOf(m_CurrentRoad) - 1 < ROAD_AHEAD_NUM)
        {
            appendRoad();
        }
        RoadInfo next = RoadInfoManager.GetSingleton().GetRoadInfo(m_RoadLst[m_RoadLst.IndexOf(m_CurrentRoad) + 1].m_ID);
        nextSceneTypeIndex = (int)endShape(next.m_shapeType);
    }

    private CreateRoadInfo appendRoad()
    {
        RoadInfoManager manager = RoadInfoManager.GetSingleton();
        CreateRoadInfo last = m_RoadLst.Count > 0 ? m_RoadLst[m_RoadLst.Count - 1] : null;
        RoadInfo lastInfo = last != null ? manager.GetRoadInfo(last.m_ID) : null;
        RoadShapeType shape = lastInfo != null ? endShape(lastInfo.m_shapeType) : RoadShapeType.ROAD_WALL;
        Vector3 pos = Vector3.zero;
        if (last != null)
        {
            pos = last.m_Obj.transform.TransformPoint(lastInfo.m_type == RoadType.ROAD_RIGHT ? lastInfo.CalRightTurnVector() : lastInfo.CalLeftTurnVector());
        }

        CreateRoadInfo road = CreateRoad(nextRoadID(shape), pos);
        if (last != null)
        {
            placeBlocks(last, lastInfo, manager.GetRoadInfo(road.m_ID).m_shapeType);
        }
        m_RoadLst.Add(road);
        ++m_RoadCount;
        return road;
    }

    private void removeRoad(CreateRoadInfo _road)
    {
        MonsterManager.m_pIns.RemoveMonster(_road.m_Obj.name);
        Destroy(_road.m_Obj);
        m_RoadLst.Remove(_road);
    }

    private RoadID nextRoadID(RoadShapeType _startShape)
    {
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            return nextPKRoadID(_startShape);
        }
        RoadInfoManager manager = RoadInfoManager.GetSingleton();
        if (TutorialManager.m_pIns.m_Enable)
        {
            List<RoadID> tutorialRoads = manager.FindRoads(info => info.m_hardLevel == RoadHardLevel.ROAD_TUTORIAL);
            if (m_RoadCount < tutorialRoads.Count)
            {
                return tutorialRoads[m_RoadCount];
            }
        }
        RoadHardLevel hard = RoadHardLevel.ROAD_VERYHARD;
        if (m_RoadCount < HARD_LEVEL_ROAD_NUM[0]) { hard = RoadHardLevel.ROAD_SIMPLE; }
        else if (m_RoadCount < HARD_LEVEL_ROAD_NUM[1]) { hard = RoadHardLevel.ROAD_NORMAL; }
        else if (m_RoadCount < HARD_LEVEL_ROAD_NUM[2]) { hard = RoadHardLevel.ROAD_HARD; }

        List<RoadID> ids = manager.FindRoads(info => info.m_hardLevel == hard && startShape(info.m_shapeType) == _startShape);
        if (ids.Count == 0)
        {
            // No road of this level starts with this shape: any level but the tutorial's will do.
            ids = manager.FindRoads(info => info.m_hardLevel != RoadHardLevel.ROAD_TUTORIAL && startShape(info.m_shapeType) == _startShape);
        }
        return ids[Random.Range(0, ids.Count)];
    }

    /// <summary>
    /// Versus mode takes its roads from the theme; every RoadNumberToChange roads it moves on to
    /// another scene through a transition road that starts with the current shape.
    /// </summary>
    private RoadID nextPKRoadID(RoadShapeType _startShape)
    {
        PKRunningLogic pk = PKRunningLogic.m_pIns;
        RoadShapeType shape = _startShape;
        if (m_RoadCount > 0 && m_RoadCount % PKLogic.m_pIns.GetRoadNum2Change(pk.CurModelID, pk.TurnID) == 0)
        {
            RoadHardLevel hard = PKLogic.m_pIns.GetRoadHardLevel(pk.CurModelID, pk.TurnID, m_RoadCount);
            foreach (RoadShapeType key in PKLogic.m_pIns.GetThemeInfo(pk.ThemeID).PeriodRoadMap[hard].Keys)
            {
                if (key != _startShape && startShape(key) == _startShape)
                {
                    shape = key;
                    break;
                }
            }
        }
        return PKLogic.m_pIns.RndRoadID(pk.CurModelID, pk.ThemeID, pk.TurnID, m_RoadCount, shape);
    }

    /// <summary>
    /// A transition shape is from * 10 + to; a plain shape starts and ends with itself.
    /// </summary>
    private static RoadShapeType startShape(RoadShapeType _shape)
    {
        return (int)_shape < 10 ? _shape : (RoadShapeType)((int)_shape / 10);
    }

    private static RoadShapeType endShape(RoadShapeType _shape)
    {
        return (int)_shape < 10 ? _shape : (RoadShapeType)((int)_shape % 10);
    }

    /// <summary>
    /// Builds the road's object at _pos with everything its RoadInfo lists, except the trigger
    /// blocks: those wait for the next road, whose scene the last one of them enters.
    /// </summary>
    public CreateRoadInfo CreateRoad(RoadID _id, Vector3 _pos)
    {
        RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(_id);
        PrefabInterface prefabs = PrefabInterface.m_pIns;
        GameObject road = new GameObject("Road_" + (int)_id + "_" + (m_RoadSerial++));
        road.transform.parent = transform;
        road.transform.position = _pos;

        for (int i = 0; i < info.m_SectionList.Count; ++i)
        {
            place(Resources.Load<GameObject>("Prefabs/Roads/" + info.m_SectionList[i].m_type), road, new Vector3(0f, 0f, info.getSectionPos(i)));
        }
        foreach (ObstacleInfo obstacle in info.ObstacleInfoLst)
        {
            place(prefabs.getRoadObstacle(obstacle.ObstacleType), road, obstacle.Pos);
        }
        Vector3 coinRoot = new Vector3(0f, Common.GetCoinrootHeight(info.m_shapeType), 0f);
        foreach (CoinListPosInfoBase coin in info.m_CoinList)
        {
            place(pick(prefabs.m_CoinArray, () => prefabs.getCoinPrefab(prefabs.getCoinListLevel())), road, coin.m_Pos + coinRoot);
        }
        if (RoleLogic.m_pIns.BeCanCreateItem((int)_id))
        {
            foreach (ItemCreateInfo item in info.m_ItemInfoList)
            {
                if (Random.Range(0, 100) < item.Rate)
                {
                    place(pick(prefabs.m_Item, () => prefabs.GetItem(item.ItemType)), road, item.ItemPos);
                }
            }
        }
        foreach (CreateInfo4SI si in info.m_StudyItemInfoLst)
        {
            if (Random.Range(0, 100) < si.Rate && SITypeIndexPairMap.ContainsKey(si.SIType))
            {
                place(pick(prefabs.m_StudyItemLst, () => prefabs.GetStudyItem(GetStudyItemIndex(si.SIType))), road, si.ItemPos);
            }
        }
        foreach (AccelerateTrickInfo trick in info.m_AccelerateTrickInfoList)
        {
            GameObject obj = place(prefabs.AccelerateTrickPrefab, road, trick.Pos);
            if (obj != null) { obj.GetComponentInChildren<AccelerateTrick>().Init(TrickConfig.Instance.AccelerateTrickInfoMap[trick.Type]); }
        }
        foreach (DecelerateTrickInfo trick in info.m_DecelerateTrickInfoList)
        {
            GameObject obj = place(prefabs.DecelerateTrickPrefab, road, trick.Pos);
            if (obj != null) { obj.GetComponentInChildren<DecelerateTrick>().Init(TrickConfig.Instance.DecelerateTrickInfoMap[trick.Type]); }
        }
        foreach (BounceTrickInfo trick in info.m_BounceTrickInfoList)
        {
            // A pad with a backward speed is the one that throws the runner back.
            BounceInfo bounce = TrickConfig.Instance.BounceTrickInfoMap[trick.Type];
            GameObject obj = place(bounce.ZSpeed < 0 ? prefabs.DeBounceTrickPrefab : prefabs.BounceTrickPrefab, road, trick.Pos);
            if (obj != null) { obj.GetComponentInChildren<BounceTrick>().Init(bounce); }
        }
        foreach (MudTrickInfo trick in info.m_MudTrickInfoList)
        {
            GameObject obj = place(prefabs.MudTrickPrefab, road, trick.Pos);
            if (obj != null) { obj.GetComponentInChildren<MudTrp>().Init(TrickConfig.Instance.MudTrickInfoMap[trick.Type]); }
        }
        foreach (OrnamentPos ornament in info.m_OrnamentPosList)
        {
            SectionType sectionType = info.m_SectionList[info.CalPosInSectionIndex(ornament.m_Pos)].m_type;
            if (Common.GenerateSceneObj(sectionType))
            {
                place(pick(prefabs.m_OrnamentArray, () => prefabs.GetSceneObj(ornament.m_Type, sectionType, ornament.m_Pos.x < 0)), road, ornament.m_Pos);
            }
        }

        CreateRoadInfo created = new CreateRoadInfo(_id, road);
        RoadSideMonsterManager.m_pIns.CreateMonsters(created, info);
        return created;
    }

    /// <summary>
    /// The blocks of the road's last section stand at its turn, so they enter the next road's scene.
    /// </summary>
    private void placeBlocks(CreateRoadInfo _road, RoadInfo _info, RoadShapeType _nextShape)
    {
        foreach (RoadBlock block in _info.m_RoadBlockList)
        {
            BlockID id = block.m_Depth >= _info.m_LastSectionPos ? Singleton<Imitation>.Instance.CorrectTriggerType(_nextShape, block.m_ID) : block.m_ID;
            place(PrefabInterface.m_pIns.getRoadBlock(id), _road.m_Obj, new Vector3(0f, 0f, block.m_Depth));
        }
    }

    /// <summary>
    /// Null when the prefab is missing: nothing is placed then.
    /// </summary>
    private static GameObject place(GameObject _prefab, GameObject _road, Vector3 _localPos)
    {
        if (_prefab == null)
        {
            return null;
        }
        GameObject obj = (GameObject)Instantiate(_prefab);
        obj.transform.parent = _road.transform;
        obj.transform.localPosition = _localPos;
        return obj;
    }

    /// <summary>
    /// A PrefabInterface list left empty in the scene places nothing.
    /// </summary>
    private static GameObject pick(GameObject[] _lst, System.Func<GameObject> _get)
    {
        return _lst.Length > 0 ? _get() : null;
    }
}
