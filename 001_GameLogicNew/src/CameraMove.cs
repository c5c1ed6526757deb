/*
 * Moves this object forward at speed units per second each frame and, when the current road's info
 * reports its turn point reached, tells SceneBuilder to turn and yaws itself 90 degrees left or
 * right; an on-screen Start button sets z back to -10.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	public float speed= 20.0f;
	void Start () {
        Debug.Log("CameraMove");
	}

	void Update () {
 
		Vector3 NewPos = gameObject.transform.position;
		Vector3 Step = speed*Time.deltaTime*transform.forward;
		NewPos += Step;
		gameObject.transform.position = NewPos;

		// 如果到了拐弯点就进入移动方向调整状态
		if(null != SceneBuilder.m_pIns)
		{
			Transform pRoadTrans = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
			// Turn detection works in the current road's local space, and this frame's step length
			// is passed along with it.
			Vector3 vecPos = pRoadTrans.InverseTransformPoint(gameObject.transform.position);
			RoadInfo pInfo = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);

			if(null != pInfo && pInfo.BReachTurnPoint(vecPos,Step.magnitude))
			{

				Debug.LogWarning("BBBBBBBBBBBBBB   转弯点");
				float rotY = 0.0f;
				// Any road type other than ROAD_LEFT turns right.
				if(RoadType.ROAD_LEFT == pInfo.m_type)
				{
					SceneBuilder.m_pIns.MoveToDirection(ROLE_ACTION.ACTION_TURN_LEFT);
					rotY = -90.0f;
				}
				else
				{
					SceneBuilder.m_pIns.MoveToDirection(ROLE_ACTION.ACTION_TURN_RIGHT);
					rotY = 90.0f;
				}

				Quaternion formula = Quaternion.AngleAxis(rotY, Vector3.up);
				// Multiplying the local rotation adds the yaw to the current heading.
				gameObject.transform.localRotation *= formula;

				Debug.LogWarning("CCCCCCCCCCCCCC   " + SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform.position);
			}
		}
	}

	void OnGUI()
	{
		
		if(GUI.Button(new Rect(100,100,100,100),"Start"))
		{
            Vector3 NewPos = gameObject.transform.position;
            NewPos.z = -10.0f;
            gameObject.transform.position = NewPos;
		}         

	}
}
