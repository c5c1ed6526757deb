using UnityEngine;

/// <summary>
/// 场景工具: which kind of scene the runner is in, read from the shape of the current road.
/// </summary>
public class SceneTools : MonoBehaviour
{
    public static SceneTools m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Normal before any road is built; a transition road is the portal between two scenes.
    /// </summary>
    public SceneType CurSceneType
    {
        get
        {
            if (SceneBuilder.m_pIns.m_CurrentRoad == null)
            {
                return SceneType.Normal;
            }
            switch (SceneBuilder.m_pIns.CurRoadType)
            {
                case RoadShapeType.ROAD_WALL: return SceneType.Normal;
                case RoadShapeType.ROAD_HIGH: return SceneType.Sea;
                case RoadShapeType.ROAD_LOW: return SceneType.Beach;
                case RoadShapeType.ROAD_FOREST: return SceneType.Forest;
                default: return SceneType.Trans;
            }
        }
    }
}
