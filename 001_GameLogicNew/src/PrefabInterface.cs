/// <summary>
/// 预制件对象
/// </summary>
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Serves as the scene's central prefab lookup: prefab arrays filled in the Inspector are picked by
/// section type, coin level, obstacle, block, weapon or plain index, and a few trick prefabs are
/// loaded from Resources on first use. Awake publishes the instance through the static m_pIns so
/// other scripts can reach it, and Start registers each obstacle tag in RoleControl.tagHitHpMap.
/// Several lookups branch on the integer value of SectionType: 1–7 use normal arrays, 8–13 high or
/// sea arrays, 14 low, 20 snow, and 31 yields nothing. Random picks use UnityEngine.Random except
/// for roadside monsters.
/// </summary>
public class PrefabInterface : MonoBehaviour {
    public GameObject m_EmptyObj = null;
    public GameObject[] m_MonsterArray = null;
    public GameObject[] m_OrnamentArray = null;
    public GameObject[] m_OrnamentHighArray = null;
    public GameObject[] m_OrnamentLowArray = null;
    public GameObject[] m_OrnamentSnowArray = null;
    public GameObject[] m_OrnamentLuDeng = null;
    public GameObject[] m_CoinArray = null;
    public GameObject[] m_AnimCoinArray = null;
    public GameObject[] m_SectionPrefabArray = null;
    public GameObject[] m_EffectList = null;
    public GameObject[] m_BlockList = null;
    public GameObject[] m_StuffList = null;
    public GameObject[] m_SeaStuffList = null;
    public GameObject[] m_Item = null;
    public GameObject[] m_JewelArray = null;
    public GameObject[] m_Vista = null;
    public GameObject[] m_ObstacleLst = null;
    public GameObject[] m_RoadSideMonsterLst = null;      //路边怪物的路径,如跳楼人，裸奔汉
    public GameObject[] m_WeaponLst = null;
    public GameObject[] m_StudyItemLst = null;

    /// Prefab share
    GameObject bounceTrickPrefab = null;
    GameObject deBounceTrickPrefab = null;
    GameObject accelerateTrickPrefab = null;
    GameObject decelerateTrickPrefab = null;
    GameObject mudTrickPrefab = null;

    /// <summary>
    /// Loaded lazily and cached; Resources.Load returns null when no asset exists at the path, so
    /// in that case the load is retried on every access. The four trick properties below follow the
    /// same pattern.
    /// </summary>
    public GameObject BounceTrickPrefab {
        get {
            if(bounceTrickPrefab == null) {
                bounceTrickPrefab = Resources.Load<GameObject>("Prefabs/Tricks/Bounce");
            }
            return bounceTrickPrefab;
        }
    }

    public GameObject DeBounceTrickPrefab {
        get {
            if(deBounceTrickPrefab == null) {
                deBounceTrickPrefab = Resources.Load<GameObject>("Prefabs/Tricks/DeBounce");
            }
            return deBounceTrickPrefab;
        }
    }

    public GameObject AccelerateTrickPrefab {
        get {
            if(accelerateTrickPrefab == null) {
                accelerateTrickPrefab = Resources.Load<GameObject>("Prefabs/Tricks/Accelerate");
            }
            return accelerateTrickPrefab;
        }
    }

    public GameObject DecelerateTrickPrefab {
        get {
            if(decelerateTrickPrefab == null) {
                decelerateTrickPrefab = Resources.Load<GameObject>("Prefabs/Tricks/Decelerate");
            }
            return decelerateTrickPrefab;
        }
    }

    public GameObject MudTrickPrefab {
        get {
            if(mudTrickPrefab == null) {
                mudTrickPrefab = Resources.Load<GameObject>("Prefabs/Tricks/Mud");
            }
            return mudTrickPrefab;
        }
    }

    /// <summary>
    /// No bounds check, so an index outside m_Vista throws IndexOutOfRangeException;
    /// GetJewelPrefab, GetItem and GetStudyItem behave the same way.
    /// </summary>
    public GameObject GetVistaPrefab(int index) {
        return m_Vista[index];
    }

    public GameObject GetJewelPrefab(int index) {
        return m_JewelArray[index];
    }

    /// <summary>
    /// Assigned in Awake, so with more than one instance the last one to wake is the one returned.
    /// </summary>
    public static PrefabInterface m_pIns = null;
    /// <summary>
    /// Maps each section type to a slot in m_SectionPrefabArray, so several types share one prefab,
    /// for example every HIGH complete or turning variant uses slot 5. The array needs at least 14
    /// entries, because the highest slot is 13.
    /// </summary>
    private static readonly Dictionary<SectionType, int> SectionTypeRoadMap = new Dictionary<SectionType, int>(){
        {SectionType.SECTION_NORMAL_COMPLETE, 0},
        {SectionType.SECTION_NORMAL_LINK, 3},
        {SectionType.SECTION_NORMAL_LEFT_TURNING, 1},
        {SectionType.SECTION_NORMAL_RIGHT_TURNING, 1},
        {SectionType.SECTION_NORMAL_LEFT_BROKEN, 2},
        {SectionType.SECTION_NORMAL_RIGHT_BROKEN, 2},
        {SectionType.SECTION_NORMAL_BOTH_TURNING, 4},
        {SectionType.SECTION_HIGH_COMPLETE, 5},
        {SectionType.SECTION_HIGH_LEFT_TURNING, 5},
        {SectionType.SECTION_HIGH_RIGHT_TURNING, 5},
        {SectionType.SECTION_HIGH_BOTH_TURNING, 5},
        {SectionType.SECTION_HIGH_LINK, 6},
        {SectionType.SECTION_HIGH_SLOPE, 7},
        {SectionType.SECTION_LOW_COMPLETE, 8},
        {SectionType.SECTION_LOW_LEFT_TURNING, 8},
        {SectionType.SECTION_LOW_RIGHT_TURNING, 8},
        {SectionType.SECTION_LOW_BOTH_TURNING, 8},
        {SectionType.SECTION_LOW_LINK, 9},
        {SectionType.SECTION_LOW_SLOPE, 10},
        {SectionType.SECTION_PLANE, 11},
        {SectionType.SECTION_TRANS_1,12},
        {SectionType.SECTION_SNOW_COMPLETE,13}
    };

    /// <summary>
    /// Weights for rnd, keyed by slot in m_OrnamentLowArray; weights 3, 3, 5 and 5 sum to 16.
    /// </summary>
    private readonly IDictionary< int,int > proMap = new Dictionary<int, int>() {
        {0,3},
        {1,3},
        {2,5},
        {3,5}
    };
    /// <summary>
    /// Runs before any Start, so other components can already use m_pIns in their own Start.
    /// </summary>
    private void Awake() {
        m_pIns = this;
    }

    /// <summary>
    /// 添加障碍物,减速带
    /// </summary>
    void Start() {
        string tag = string.Empty;

        // Tags starting with the bridge or MuQiao strings get no entry; every other obstacle tag
        // gets a hit value of 10. The ContainsKey check skips tags already in the map, since
        // Dictionary.Add throws on a duplicate key, which covers obstacles sharing a tag.
        for (int i = m_ObstacleLst.Length - 1; i >= 0; i--) {
            tag = m_ObstacleLst[i].tag;
            if (!tag.StartsWith(CommonStr.Instance.BridgeStr) && !tag.StartsWith(CommonStr.Instance.MuQiaoStr) && !RoleControl.tagHitHpMap.ContainsKey(tag))
            {
                RoleControl.tagHitHpMap.Add(tag, 10);
            }
        }
    }

    /// <summary>
    /// 根据路类型来返回一个路对象
    /// </summary>
    public GameObject getSceneObject(SectionType type) {
        // Types missing from SectionTypeRoadMap are logged and return null, so callers must handle
        // null.
        if(SectionTypeRoadMap.ContainsKey(type)) {
            return m_SectionPrefabArray[SectionTypeRoadMap[type]];
        }
        Debug.Log("can't find type: " + type + "  in getSceneObject");

        return null;
    }

    /// <summary>
    /// Per key, ascending length thresholds mapped to a CoinListLevel value; only key 2 is read, by
    /// getCoinListLevel.
    /// </summary>
    private static readonly IDictionary<int, IDictionary<int, int>> Map = new Dictionary<int, IDictionary<int, int>>() {
            {0,new Dictionary<int,int>(){{0,1}}},
            {1,new Dictionary<int,int>(){{0,1},{1500,2}}},
            {2,new Dictionary<int,int>(){{0,1},{1000,2}}},
            {3,new Dictionary<int,int>(){{0,1},{1000,2},{3000,3}}},
            {4,new Dictionary<int,int>(){{0,1},{1000,2},{2500,3}}},
            {5,new Dictionary<int,int>(){{0,1},{1000,2},{2000,3}}},
            {6,new Dictionary<int,int>(){{0,1},{1000,2},{2000,3},{5000,4}}},
            {7,new Dictionary<int,int>(){{0,1},{1000,2},{2000,3},{4000,4}}},
            {8,new Dictionary<int,int>(){{0,1},{1000,2},{2000,3},{4000,4},{7000,5}}},
            {9,new Dictionary<int,int>(){{0,1},{1000,2},{2000,3},{4000,4},{6000,5}}},
            {10,new Dictionary<int,int>(){{0,1},{1000,2},{2000,3},{4000,4},{5000,5}}}
    };

    /// <summary>
    /// Weighted pick of a proMap key. Random.Range with int arguments excludes the maximum, so ra
    /// falls in 0..15. Example: ra = 9 fails against 3 and becomes 6, fails against 3 and becomes
    /// 3, then 3 &lt;= 5 returns key 2.
    /// </summary>
    private int rnd()
    {
        int sum = 0;

        foreach (var t in proMap)
        {
            sum += t.Value;
        }

        var ra = Random.Range(0, sum);

        foreach (var t in proMap)
        {
            if (ra <= t.Value)
            {
                return t.Key;
            }

            ra -= t.Value;
        }

        return 0;
    }

    public GameObject GetSceneObj(SceneObj_Base_Type type, SectionType sectionType, bool isLeft)
    {
        // Branches on the enum's integer value rather than on named members.
        var value = (int)sectionType;

        if (value >= 1 && value <= 7)
        {
            // Indexed by (int)type - 1, so base type 1 maps to slot 0.
            return m_OrnamentArray[(int) type - 1];
        }

        if (value >= 8 && value <= 13)
        {
            // Range(0, 7) gives 0..6, so only the first seven high ornaments are used.
            var index = Random.Range(0, 7);
            return m_OrnamentHighArray[index];
        }

        if (value == 31)
        {
           return null;
        }

        if (value == 14)
        {
            // The right side draws slots 4..7 and the left side draws 0..3 through rnd, so the two
            // sides never share low ornaments.
            if (!isLeft)
            {
                var index = Random.Range(4, 8);
                return m_OrnamentLowArray[index];
            }
            else
            {
                var index = rnd();
                return m_OrnamentLowArray[index];
            }

        }

        if (value == 20) {
            var index = Random.Range(0, 7);
            return m_OrnamentSnowArray[index];
        }

        
        // Any unlisted section value is logged and then falls back to the normal ornament for the
        // base type.
        Debug.Log("other Section Type: " + sectionType);
        return m_OrnamentArray[(int)type - 1];
    }

    /// <summary>
    /// 根据等级返回材料表
    /// </summary>
    /// <param name="inLevel"></param>
    /// <returns></returns>
    public GameObject getCoinPrefab(CoinListLevel inLevel) {
        // Level values start at 1, so level 1 reads slot 0.
        return m_CoinArray[(int)inLevel - 1];
    }

    public GameObject getCoinPrefab(int index)
    {
        // The index argument is ignored, and the first coin prefab is always returned.
        return m_CoinArray[0];
    }

    /// <summary>
    /// 根据当前长度,返回金币列表类型
    /// </summary>
    /// <returns></returns>
    public CoinListLevel getCoinListLevel() {
        // Returns the level of the last threshold that length exceeds. With table 2 ({0→1,
        // 1000→2}): length 500 passes 0, then 500 <= 1000 returns 1. Length 1000 also returns 1.
        // Length 1500 exhausts the loop and returns 2. Length 0 returns the initial level 1.
        float length = RoleRunLogic.m_pIns.CurStatisticsInfo.Length;
        var proportionList = Map.GetValueByKey(2);
        var preProportion = new KeyValuePair<int, int>(0, 1);

        foreach (var proportion in proportionList) {
            if (length <= proportion.Key)
            {
                return (CoinListLevel)preProportion.Value;
            }
            preProportion = proportion;
        }

        return (CoinListLevel)preProportion.Value;
    }

    public GameObject PlayEffectOneShot(int index, Vector3 pos) {
        // Creates a new instance at pos with no rotation; it is not destroyed here.
        return (GameObject)Instantiate( m_EffectList[index],pos,Quaternion.identity );
    }

    public GameObject getRoadObstacle(  ObstacleType _obstacleType) {
        int index = ( int )_obstacleType;
        // Only the upper bound is checked, so an index past the end returns null.
        if( index >= m_ObstacleLst.Length ) {
            return null;
        }

        return m_ObstacleLst[ index ];
    }


    /// <summary>
    /// 获取路面情况
    /// </summary>
    /// <returns></returns>
    public GameObject getRoadBlock(BlockID id) {
        int index = (int)id;
        // Both bounds are checked, and an out-of-range id returns null.
        if(index < 0 || index >= m_BlockList.Length) {
            return null;
        }
        return m_BlockList[index];
    }

    /// <summary>
    /// 获取路物品
    /// </summary>
    /// <returns></returns>
    public GameObject getRoadStuff(SectionType sectionType) {
        int index;
        var value = (int)sectionType;

        // Uses the same value ranges as GetSceneObj: normal stuff for 1–7 and sea stuff for 8–13,
        // picked uniformly over the whole array.
        if (value >= 1 && value <= 7)
        {
            index = Random.Range(0, m_StuffList.Length);
            return m_StuffList[index];
        }

        if (value >= 8 && value <= 13)
        {
            index = Random.Range(0, m_SeaStuffList.Length);
            return m_SeaStuffList[index];
        }

        // Sections 14, 20 and 31 get no road stuff; any other value falls back to normal stuff.
        if (value == 31 || value == 20 || value == 14)
        {
            return null;
        }

        index = Random.Range(0, m_StuffList.Length);
        return m_StuffList[index];
    }

    /// <summary>
    /// 获取路灯
    /// </summary>
    /// <returns></returns>
    public GameObject GetRoadLuDeng(SectionType sectionType) {
        // The section type is ignored, and the first lamp is always returned.
        return m_OrnamentLuDeng[0];
    }

    /// <summary>
    /// 获取物品
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public GameObject GetItem(int index)
    {
        return m_Item[index];
    }

    /// <summary>
    /// 获取学习的物品
    /// </summary>
    public GameObject GetStudyItem(int index)
    {
        return m_StudyItemLst[index];
    }

    /// <summary>
    /// Roadside monster indices that are replaced by a random choice: asking for 9 returns one of
    /// slots 2, 3 or 7, and asking for 10 returns slot 4 or 6.
    /// </summary>
    private static readonly Dictionary<int, int[]> randomMonsterMap = new Dictionary<int,int[]>() {
        {9,new int[]{2,3,7}},
        {10,new int[]{4,6}}
    };
//道路边怪,
    public GameObject GetRoadSideMonster( int index ) {
        if(randomMonsterMap.ContainsKey( index ) ) {
            var value = randomMonsterMap.GetValueByKey( index );
            System.Random seed = new System.Random();
            var pickIndex = value[seed.Next(value.Length)];
            return m_RoadSideMonsterLst[pickIndex];
        }
        // Any other index is used directly as the slot.
        return m_RoadSideMonsterLst[ index ];
    }

    public GameObject getWeapon( WeaponType _roleWeaponType ) {
        // Weapon type values start at 1, so type 1 reads slot 0, and a type past the end of the
        // array returns null.
        int index = ( int )_roleWeaponType - 1;

        if(index >= m_WeaponLst.Length ) {
            return null;
        }
        return m_WeaponLst[index];
    }
}
