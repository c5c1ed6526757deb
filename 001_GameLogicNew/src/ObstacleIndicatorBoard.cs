/*
 * Road sign that, when its RoadHelpCollider reports a hit, spawns a crash effect 0.4 units above
 * its root and deactivates the root.
 */
using UnityEngine;

/// <summary>
/// 路牌管理
/// </summary>
public class ObstacleIndicatorBoard : ObstacleStill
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
            obj.transform.localPosition = new Vector3(0, 0.4f, 0);            
            // Detached so that deactivating the root does not hide the effect.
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
