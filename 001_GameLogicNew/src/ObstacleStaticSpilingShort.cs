/*
 * Static short fence with the same hit handling as the long one: a reported hit spawns a crash
 * effect 0.5 units above the root and hides the root.
 */
using UnityEngine;

/// <summary>
/// 短的静止的栅栏管理
/// </summary>
public class ObstacleStaticSpilingShort : ObstacleStill 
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
			// The effect is already detached, so it stays visible after the root is hidden.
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
