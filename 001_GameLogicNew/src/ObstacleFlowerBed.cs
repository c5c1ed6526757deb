/*
 * When its RoadHelpCollider reports a hit, it disables its own collider, spawns a crash effect 0.8
 * units above the root and deactivates the root; re-enabling turns the collider back on and resets
 * the helper.
 */
using UnityEngine;

/// <summary>
/// 花坛管理
/// </summary>
public class ObstacleFlowerBed :ObstacleStill 
{
	public RoadHelpCollider HelpCollider;
	public Collider SelfCollider;
	
	/// <summary>
	/// 碰撞后的处理
	/// </summary>
	private void hitLogic(bool _hitState)
	{
		if (_hitState)
		{
			SelfCollider.enabled = false;
			
			GameObject obj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CRASHOBSTACLE);
            obj.transform.parent = ThisRoot.transform;
            obj.transform.localPosition = new Vector3(0, 0.8f,0);            
            obj.transform.parent = null;
			ThisRoot.SetActive(false);
		}
	}

	void OnEnable()
	{
		SelfCollider.enabled = true;
		HelpCollider.OnHitEvent += hitLogic;
		HelpCollider.Reset();
	}

	void OnDisable()
	{
		HelpCollider.OnHitEvent -= hitLogic;
	}
}
