/*
 * Lets plane-road blocks turn their trigger collider off during flight and back on afterwards; the
 * collider is also re-enabled each time the object is activated.
 */
using UnityEngine;

public class PlaneRoadLogic : MonoBehaviour 
{
	// 要求使用isTrigger是Collider
	public	Collider 		CurCollider;
	
	/// <summary>
	/// 针对非飞行状态
	/// </summary>
	public void SetColliderDisable()
	{
		CurCollider.enabled = false;
	}
	
	void OnEnable()
	{
		CurCollider.enabled = true;	
	}
	
	public void SetColliderEnable()
	{
		CurCollider.enabled = true;
	}
}
