/*
 * Places a spawned chest monster in the middle lane ahead of the player and keeps a link to its
 * logic component.
 */
using UnityEngine;

public class ChestMonsterControl : MonoBehaviour {
    public float m_fRunSpeed = 14.0f;
    float m_fVerticalSpeed = 0f;
    Vector3 moveDirection = Vector3.zero;

    public ROW_TYPE CurRunWay;

    ChestMonsterLogic curChestMonsterLogic;
    public void Init(ChestMonsterLogic _chestMonsterLogic, Transform _trans) {
        curChestMonsterLogic = _chestMonsterLogic;
        spawnAtPostion(_trans);
    }

    void spawnAtPostion(Transform _trans) {
        //目前应该就1个boss
        RoadID roadId = SceneBuilder.m_pIns.m_CurrentRoad.m_ID;
        RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(roadId);
        //最终都会有场景的偏移量
        transform.position = RoleControl.m_pIns.transform.position + new Vector3(0.0f, 1.5f, 55.0f);
        transform.position = transform.position.SetX(0.0f);
        CurRunWay = ROW_TYPE.MIDDLE;
        transform.rotation = _trans.rotation;
        moveDirection = transform.forward;
        transform.position += new Vector3(0.0f, Common.CorrectHeight(roadInfo.m_shapeType), 0.0f);
    }


}
