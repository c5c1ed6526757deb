/*
 * Moving car that polls its RoadHelpCollider's hit flag every frame and, on a hit, disables its
 * collider, spawns a crash effect 1 unit above the root and deactivates the root.
 */
using System;
using UnityEngine;

/// <summary>
/// 移动的小汽车管理
/// </summary>
public class ObstacleMovingCar : ObstacleMove 
{
	public RoadHelpCollider HelpCollider;
	public Collider SelfCollider;

	public override void Init()
	{
		TriggerMoveLength = 60;
		MoveRate = 8;
	}

	public override void ColliderLogic()
	{
		if (HelpCollider.m_bHit)
		{
			SelfCollider.enabled = false;
			GameObject obj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CRASHOBSTACLE);
            obj.transform.parent = ThisRoot.transform;
            obj.transform.localPosition = new Vector3(0, 1f,0);            
            obj.transform.parent = null;
			ThisRoot.SetActive(false);
		}
	}

	void OnEnable()
	{
		MoveFlag = false;
		SelfCollider.enabled = true;
	}

	void OnCollisionEnter(Collision collisionInfo)
	{
        if (collisionInfo.transform.tag.StartsWith("TriggerEnter"))
		{
			// A collision with anything whose tag starts with TriggerEnter pushes the car 30 units
			// along local z.
			transform.localPosition = transform.localPosition + new Vector3(0,0,30);
		}
	}
}
