/*
 * A helper collider on a road surface or a blocker that records whether it has been hit. Every
 * assignment, including one that repeats the same value, raises OnHitEvent with the new value.
 * Reset clears the hit and re-enables the collider.
 */
using UnityEngine;

/// <summary>
/// 平台、挡板的辅助碰撞体
/// </summary>
public class RoadHelpCollider : MonoBehaviour 
{
	public enum ColliderType
	{
		TYPE_DITCH = 0,		// 路面的碰撞
		TYPE_BLOCK,			// 挡板的碰撞
	}
	
	// 辅助碰撞体的类型，local
	public ColliderType			m_Type;
	
	private Collider _cldr;

	private Collider m_cldr
	{
		get
		{
			if (null ==	_cldr)
			{
				// Looks up the collider on first use and caches it for later calls.
				_cldr = (Collider)GetComponent(typeof(Collider));
			}
			return _cldr;
		}
	}
	
	[SerializeField]
	private bool	bHit = false;
	public  bool    m_bHit
	{
		get 
		{
			return bHit; 
		}
		private set 
		{	
			bHit = value;			
			if (OnHitEvent!=null)
			{
				OnHitEvent(bHit);	
			}
		}
	}
	
	public event System.Action<bool> OnHitEvent;
	
	public void SetBeHit(bool bhit)
	{
		m_bHit = bhit;
	}

	public void Reset()
	{
		m_bHit = false;
		m_cldr.enabled = true;
	}
}
