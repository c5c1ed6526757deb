/*
 * Base for obstacles that start sliding toward negative z once a target comes within
 * TriggerMoveLength. Each frame while visible, Update runs ColliderLogic, then, unless the game is
 * paused, checks the distance to DestTrans and, once triggered, calls Move and MoveLogic. MoveFlag
 * latches: once set it stays true until OnEnable clears it. Going off screen stops Update's work
 * and disables the collider.
 */
using UnityEngine;

/// <summary>
/// 移动障碍物基类
/// </summary>
public abstract class ObstacleMove : ObstacleBase 
{
	public float TriggerMoveLength;	//触发移动的临界距离
	public float MoveRate;	//移动速度
	public bool MoveFlag;	//移动标示
	public Transform DestTrans;	//设置目标转换状态

	protected bool activeState = true;

	/// <summary>
	/// 检测距离
	/// </summary>
	public void DetectDistance(Vector3 _dest)
	{
		if (!MoveFlag)
		{
			if (Vector3.Distance(transform.position, _dest) <= TriggerMoveLength)
			{
				MoveFlag = true;
			}
		}
	}

	public void Update()
	{
		if (!activeState)
		{
			return;
		}
		
		// Collision handling runs even while paused; only movement stops.
		ColliderLogic();
		if (GameUIController.m_pIns.m_PauseGame)
		{
			return;
		}

		if (DestTrans != null)
		{
			DetectDistance(DestTrans.position);
		}

		if (MoveFlag)
		{
			Move();
			MoveLogic();
		}
	}

	/// <summary>
	/// 设置目标转换状态
	/// </summary>
	/// <param name="_trans"></param>
	public override void SetDestTrans(Transform _trans)
	{
		DestTrans = _trans;
	}

    /// <summary>
    /// 启用事件
    /// </summary>
    public virtual void OnEnable()
    {
        MoveFlag = false;        
    }

	public virtual void Move()
	{
		// At MoveRate 8, a 0.02 s frame moves it 0.16 units along -z.
		transform.position = new Vector3(transform.position.x, 
		                                 transform.position.y,
		                                 transform.position.z - MoveRate * Time.deltaTime);
	}

    /// <summary>
    /// 移动中发生的事情
    /// </summary>
    public virtual void MoveLogic()
    {
		
    }



    public virtual void OnBecameInvisible()
    {
		activeState = false;
		if (collider != null)
		{
			collider.enabled = false;
		}
    }

    public virtual void OnBecameVisible()
    {
		activeState = true;
		if (collider != null)
		{
			collider.enabled = true;
		}
    }
}
