/*
 * Moving fence that slides like other moving obstacles and, once triggered, also rotates around
 * CenterPoint at AngleRate degrees per second; a hit reported by its RoadHelpCollider spawns a
 * crash effect 0.5 units above the root and deactivates it.
 */
using UnityEngine;

/// <summary>
/// 旋转的长栅栏篱笆管理
/// </summary>
public class ObstacleSpilingLong : ObstacleMove
{
	public float AngleRate;
	public GameObject CenterPoint;
	public RoadHelpCollider HelpCollider;

	public override void Init()
	{ 
		TriggerMoveLength = 60;
		MoveRate = 12;
        AngleRate = 150;
	}

	public override void MoveLogic()
	{
		// At AngleRate 150 and a 1/60 s frame it turns 2.5 degrees about the x axis.
		transform.RotateAround(CenterPoint.transform.position, Vector3.left, AngleRate * Time.deltaTime);
	}

	/// <summary>
	/// 碰撞后处理
	/// </summary>
	private void hitLogic(bool _hitState)
	{
		if (_hitState)
		{
			GameObject obj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CRASHOBSTACLE);
            obj.transform.parent = ThisRoot.transform;
            obj.transform.localPosition = new Vector3(0, 0.5f, 0);            
            obj.transform.parent = null;            
			ThisRoot.SetActive(false);
		}
	}

	void OnEnable()
	{
		HelpCollider.OnHitEvent += hitLogic;
		HelpCollider.Reset();
		MoveFlag = false;
	}

	void OnDisable()
	{
		HelpCollider.OnHitEvent -= hitLogic;
	}
}
