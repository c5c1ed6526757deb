using UnityEngine;

/// <summary>
/// 障碍物管理功能
/// </summary>
public abstract class ObstacleBase : MonoBehaviour 
{
    public ObstacleType ObstaleType;
    public GameObject ThisRoot;
  
    /// <summary>
    /// Init runs in Awake, so subclasses set their tuning values before the first enable and
    /// Update.
    /// </summary>
    private void Awake()
    {
        Init();        
    }

    /// <summary>
    /// 初始化 
    /// </summary>
    public virtual void Init()
    {
                
    }

	/// <summary>
	/// 设置移动目标
	/// </summary>
	public virtual void SetDestTrans(Transform _trans)
	{
		
	}

    /// <summary>
    /// 障碍物碰撞
    /// </summary>
    public virtual void ColliderLogic()
    {
        
    }
}
