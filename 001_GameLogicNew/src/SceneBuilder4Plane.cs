using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 纸飞机道路: the roads of grass and cloud that the paper plane flies over at SkyHeight. They are
/// laid like the ground roads (SceneBuilder builds their objects), from above the runner when a
/// flight starts, and their colliders are off while the plane climbs.
/// </summary>
public class SceneBuilder4Plane
{
    /// <summary>
    /// Height of the plane roads; the start of a run is on the paper plane at this height too.
    /// </summary>
    public static readonly float SkyHeight = 15f;

    private static readonly int ROAD_AHEAD_NUM = 2;

    private readonly SceneBuilder m_Builder;
    private readonly List<CreateRoadInfo> m_RoadLst = new List<CreateRoadInfo>();
    private int m_CurIndex = 0;
    private bool m_bColliderActive = true;

    public SceneBuilder4Plane(SceneBuilder _builder)
    {
        m_Builder = _builder;
    }

    public CreateRoadInfo m_CurrentRoad
    {
        get { return m_RoadLst[m_CurIndex]; }
    }

    /// <summary>
    /// A new flight: the plane roads start at SkyHeight straight above the runner.
    /// </summary>
    public void CreateFirstRoad()
    {
        ClearAllRoads();
        appendRoad(new Vector3(0f, SkyHeight, RoleControl.m_pIns.transform.position.z));
        fillAhead();
    }

    public void MoveToDirection(ROLE_ACTION _action)
    {
        ++m_CurIndex;
        fillAhead();
    }

    public void ClearAllRoads()
    {
        foreach (CreateRoadInfo road in m_RoadLst)
        {
            MonsterManager.m_pIns.RemoveMonster(road.m_Obj.name);
            Object.Destroy(road.m_Obj);
        }
        m_RoadLst.Clear();
        m_CurIndex = 0;
    }

    /// <summary>
    /// Back to the state of a new run: colliders on.
    /// </summary>
    public void Reset()
    {
        ActiveCollider();
    }

    public void ActiveCollider()
    {
        m_bColliderActive = true;
        setCollider();
    }

    public void DeactiveCollider()
    {
        m_bColliderActive = false;
        setCollider();
    }

    private void fillAhead()
    {
        while (m_RoadLst.Count - m_CurIndex - 1 < ROAD_AHEAD_NUM)
        {
            CreateRoadInfo last = m_RoadLst[m_RoadLst.Count - 1];
            RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(last.m_ID);
            appendRoad(last.m_Obj.transform.TransformPoint(info.CalLeftTurnVector()));
        }
    }

    private void appendRoad(Vector3 _pos)
    {
        List<RoadID> ids = RoadInfoManager.GetSingleton().FindRoads(info => info.m_shapeType == RoadShapeType.ROAD_PLANE);
        CreateRoadInfo road = m_Builder.CreateRoad(ids[Random.Range(0, ids.Count)], _pos);
        m_RoadLst.Add(road);
        setCollider();
    }

    private void setCollider()
    {
        foreach (CreateRoadInfo road in m_RoadLst)
        {
            foreach (PlaneRoadLogic logic in road.m_Obj.GetComponentsInChildren<PlaneRoadLogic>(true))
            {
                if (m_bColliderActive)
                {
                    logic.SetColliderEnable();
                }
                else
                {
                    logic.SetColliderDisable();
                }
            }
        }
    }
}
