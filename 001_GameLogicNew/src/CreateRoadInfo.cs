using UnityEngine;

/// <summary>
/// 已创建的道路: the road's id (its RoadInfo) and the object built for it in the scene.
/// </summary>
public class CreateRoadInfo
{
    public RoadID m_ID;
    public GameObject m_Obj;

    public CreateRoadInfo(RoadID _id, GameObject _obj)
    {
        m_ID = _id;
        m_Obj = _obj;
    }
}
