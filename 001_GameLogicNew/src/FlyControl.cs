/*
 * Drives the player's paper-plane flight. FlyUpToPos lifts the role at a constant vertical speed
 * until it reaches skyHeight. Update then checks a distance or time condition, set by
 * SetConditionFlyDistance or SetConditionFlyTime, and calls beginLand once that condition is met.
 * The BeFlying and BeInAir setters copy their values to the camera, role and shadow singletons and
 * switch the plane-road colliders, so state changes must go through these properties. LandFinish
 * clears the landing flags after touchdown, and Init resets the whole flight state.
 */
using UnityEngine;

public class FlyControl : MonoBehaviour 
{
	public static	FlyControl 		m_pIns = null;
	
	void Awake()
	{
		// Awake publishes the singleton, so other scripts can reach it before Start calls Init.
		m_pIns = this;
	}
	
	public void Init()
	{
		// Assigning through the properties, not the fields, also resets the camera, role, shadow
		// and collider state they propagate to.
		BeFlying 					= false;
		BeInAir 					= false;
		BeLanding 					= false;
		CameraFocus.m_pIns.BeLanding = false;
		RoleControl.m_pIns.BeLanding = false;
		RoleRunLogic.m_pIns.IBPaperPlane = false;
		RoleControl.m_pIns.PlaneAnim(false);
		SceneBuilder.m_pIns.PlaneSceneBuilder.Reset();
		SceneBuilder.m_pIns.PlaneSceneBuilder.ClearAllRoads();
		RoleControl.m_pIns.ResetDataInAir();
		distanceFlag = false;
		timeFlag = false;
	}
	
	/// <summary>
	/// 纸飞机的道具起飞飞行
	/// </summary>
	public void SetBeginItemConf()
	{
		BeFlying 					= false;
		// Marks the role as airborne, which hides the shadow, but leaves BeFlying false, so
		// fly2UpPos never runs and there is no climb.
		BeInAir 					= true;
		BeLanding 					= false;
		CameraFocus.m_pIns.BeLanding = false;
		RoleControl.m_pIns.BeLanding = false;
    }
	
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	// 起飞标志，与飞机的上升、降落有关
	private		bool			beFlying = false;
	public 		bool			BeFlying
	{
		get { return beFlying; }
		private set
		{
			beFlying = value;
			CameraFocus.m_pIns.BeFlying = value;
			RoleControl.m_pIns.BeFlying = value;
			if (beFlying)
			{
				// 飞行状态，禁用BlockCollider的碰撞
				SceneBuilder.m_pIns.PlaneSceneBuilder.DeactiveCollider();
			}
			else 
			{
				// 非飞行状态，启动BlockCollider的碰撞
				SceneBuilder.m_pIns.PlaneSceneBuilder.ActiveCollider();
			}
		}
	}
	
	// 避免飞机起飞后动态创建的地面Block的Collider的影响
	// 要求：飞机在空中一直不碰撞(地)，落地后开启碰撞(地)
	// 这里设置一个起飞标志，飞机空中时，Block不进行碰撞检测
	private		bool			beInAir = false;
	public 		bool			BeInAir
	{
		get { return beInAir; }
		private set
		{
			beInAir = value;
			RoleControl.m_pIns.BeInAir = beInAir;
			Shadow.m_pIns.SetRenderEnable(!beInAir);
		}
	}
	
	// 飞机落地结束，重置标志                  
	public void LandFinish()
	{
		BeInAir = false;
		BeLanding = false;
		CameraFocus.m_pIns.BeLanding = false;
		RoleControl.m_pIns.BeLanding = false;
		RoleRunLogic.m_pIns.IBPaperPlane = false;
	}
	
	void Update()
	{
		if (GameUIController.m_pIns.m_PauseGame)
		{
			return;	
		}

		if (BeFlying)
		{
			fly2UpPos();
		}
		
		// 条件判断，开始落地
		if (distanceFlag)
		{
			// The distance condition wins: while distanceFlag is set, timeFlag is not checked at
			// all.
			if (distnaceCondition <= RoleControl.m_pIns.DistanceInAir)
			{
				beginLand();		
			}
		}
		else if (timeFlag)
		{
			if (timeCondition <= RoleControl.m_pIns.TimeCounterInAir)
			{
				beginLand();
			}
		}
	}
	
	// 飞行中Y轴的位移
	private	float	skyHeight;	// TakeOffPos.y
	/// <summary>
	/// Each frame this moves the role up by DeltaPos*deltaTime until its y reaches skyHeight. The
	/// check comes before the move, so the last step can overshoot slightly.
	/// </summary>
	private void fly2UpPos()
	{
		if (RoleControl.m_pIns.transform.position.y < skyHeight)
		{
			RoleControl.m_pIns.transform.position += DeltaPos * Time.deltaTime;
		}
		else 
		{
			BeFlying	= false;
			// 修改飞行模式下的速度
			RoleControl.m_pIns.ModifyFlySpeed();
		}
	}
	
	public Vector3 DeltaPos { get; private set; }
	
	/// <summary>
	/// 使飞机升空移动到某个Y位置(_planeRoadPos.y)需要调用的方法
	/// </summary>
	/// <param name='_planeRoadPos'>
	/// _plane road position.
	/// </param>
	public void FlyUpToPos(Vector3 _planeRoadPos, float _flyTime)
	{
		skyHeight 		= _planeRoadPos.y;
		// Example: going from y=2 to a road at y=12 over 2 s gives 5 units/s. A _flyTime of 0
		// gives an infinite speed, or NaN if the role is already at that height.
		float _deltaY 	= (_planeRoadPos.y - RoleControl.m_pIns.transform.position.y)/_flyTime;
		DeltaPos 		= new Vector3(0, _deltaY, 0);
		BeFlying 		= true;
		BeInAir			= true;
		RoleControl.m_pIns.TakeOffSpeed();
		RoleControl.m_pIns.PlaneAnim(true);
	}


	// 开始降落
	private void beginLand()
	{
		// beginLand leaves BeInAir true; LandFinish clears it after touchdown.
		DeltaPos = Vector3.zero;
		// ground down
		BeLanding = true;
		CameraFocus.m_pIns.BeLanding = true;
		RoleControl.m_pIns.BeLanding = true;
		RoleControl.m_pIns.ResetDataInAir();
		SceneBuilder.m_pIns.PlaneSceneBuilder.DeactiveCollider();
		SceneBuilder.m_pIns.PlaneSceneBuilder.ClearAllRoads();
		// Clearing both conditions stops Update from calling beginLand again on later frames.
		distanceFlag = false;
		timeFlag = false;
		RoleControl.m_pIns.RestoreSpeed();
		RoleControl.m_pIns.PlaneAnim(false);
		RoleRunLogic.m_pIns.UseInvincibleState();
	}
	
	// 开始降落标志
	private bool beLanding = false;
	/// <summary>
	/// This is a plain flag that does not propagate, unlike BeFlying and BeInAir, so callers set
	/// the camera and role copies themselves.
	/// </summary>
	public bool BeLanding
	{
		get { return beLanding; }
		set { beLanding = value; }
	}

	/// <summary>
	/// 以飞行距离作为空中条件
	/// </summary>
	/// <param name='_distance'>
	/// _distance.
	/// </param>
	private	bool	distanceFlag = false;
	private	float	distnaceCondition;
	/// <summary>
	/// This only arms the check. Each Update compares the distance with RoleControl's
	/// DistanceInAir, and both Init and beginLand disarm it.
	/// </summary>
	public 	void 	SetConditionFlyDistance(float _distance)
	{
		distanceFlag = true;
		distnaceCondition = _distance;
	}

	/// <summary>
	/// 以飞行时间作为空中条件
	/// </summary>
	/// <param name='_time'>
	/// _time.
	/// </param>
	private bool timeFlag = false;
	private float timeCondition;
	public void SetConditionFlyTime(float _time)
	{
		timeFlag = true;
		timeCondition = _time;
	}
}
