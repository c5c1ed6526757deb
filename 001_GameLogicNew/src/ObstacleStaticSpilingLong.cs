/*
 * Static long fence that, when its RoadHelpCollider reports a hit, spawns a crash effect 0.5 units
 * above its root and deactivates the root; enabling resets the helper and subscribes, disabling
 * unsubscribes.
 */
using UnityEngine;

/// <summary>
/// 静止的长栅栏管理
/// </summary>
public class ObstacleStaticSpilingLong : ObstacleStill 
{
	public RoadHelpCollider HelpCollider;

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
	}

	void OnDisable()
	{
		HelpCollider.OnHitEvent -= hitLogic;
	}
}
