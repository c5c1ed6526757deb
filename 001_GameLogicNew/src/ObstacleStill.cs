/*
 * Base for static obstacles: ColliderLogic runs every frame, and the collider is switched off
 * while the object is out of view.
 */
using UnityEngine;

/// <summary>
/// 静止障碍物基类
/// </summary>
public abstract class ObstacleStill : ObstacleBase 
{
    private void Update()
    {
        ColliderLogic();
    }

	public virtual void OnBecameInvisible()
	{
		if (collider != null)
		{
			collider.enabled = false;
		}
	}

	public virtual void OnBecameVisible()
	{
		if (collider != null)
		{
			collider.enabled = true;
		}
	}
}
