/*
 * A bridge obstacle whose empty visibility overrides leave its collider untouched.
 */
using UnityEngine;

/// <summary>
/// 桥梁管理类
/// </summary>
public class ObstacleBridge:ObstacleStill
{
    public override void OnBecameInvisible()
    {
        
    }

    public override void OnBecameVisible()
    {
        
    }
}
