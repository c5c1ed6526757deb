/*
 * Runs the main camera rig as a per-frame state machine held in m_State. It moves from its start
 * point toward a fixed target, then looks at the role until the role is 8 units ahead, and then
 * follows the focus object, with shake and pre-titan variants on top. LateUpdate dispatches on the
 * state only after GameStartTruly is set and while the game is not paused. Public methods such as
 * StartAnim_Begin, StartShake, SetPreTitanFollow and ResetToInit switch the state from outside.
 * Height is not copied from the focus object: each frame it steps toward a road-section height
 * plus the role's height, with lastDirection shared by the follow methods to stop back-and-forth
 * overshoot. A field-of-view cloud zoom on VistaCamera runs separately, and trigger callbacks swap
 * rival textures while rivals are inside the camera's collider.
 */
using UnityEngine;

public class CameraFocus : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the last instance to wake is the one other classes reach.
	/// </summary>
	public static CameraFocus m_pIns = null;
	public GameObject m_FocusObj = null; // 焦点
    public GameObject m_ChildObj = null;
	public GameObject m_VistaCamera = null;
	/// <summary>
	/// The rig is placed at the focus position minus this vector rotated by the rig, e.g. identity
	/// rotation and focus at the origin give (0, -4.43, 50) before the height logic replaces y.
	/// </summary>
	public Vector3 m_FocusDelta		 = new Vector3 (0.0f, 4.43f, -50.0f); // 相对于焦点物体的偏移量
	private float m_RotateSpeed 	 = 5.0f;
    /// <summary>
    /// Used by Follow as a tilt angle in degrees about the x axis for the child object.
    /// </summary>
    private float childObjPosX = 18.7f;
	private CameraState m_State 	 = CameraState.START_STAY; // 摄像机状态
	public bool m_HaveChased = false;
	private Vector3 m_StartShakePos; // 初始抖动位置
	/// <summary>
	/// Counted down in seconds by Shake; the shake ends once it drops below zero.
	/// </summary>
	private float 	m_ShakeTimer;
	/// <summary>
	/// Captured in Start and restored by StartAnim_Begin and ResetToInit.
	/// </summary>
	private Quaternion m_OriRotation;
    /// <summary>
    /// Fraction applied once per frame, not scaled by deltaTime, and only the x component of
    /// common()'s result keeps it.
    /// </summary>
    public float _cameraLerp = 0.01f;
    public static readonly float HeightOnLand = 4.43f;
    public static readonly float HeightInAir = 19.43f;
	/// <summary>
	/// Overwritten in Start with the scene position, so ResetToInit returns the rig to where it was
	/// placed.
	/// </summary>
	public static Vector3 Cam_Init_Pos = new Vector3(-29.29f, HeightOnLand, -50); // 初始摄像机Transform

    public static float Cam_Orthographic_Size = 5f;

	/// <summary>
	/// Set by MainCameraAnimController.StartGameTruly and cleared by ResetToInit; until then
	/// LateUpdate only runs the cloud zoom.
	/// </summary>
	public static bool GameStartTruly = false;
    public static float Cam_Start_Speed = 1.0f;
	public static  Vector3 Cam_Start_To_Pos = new Vector3(4.0f, HeightOnLand, -50);	// 目标摄像机Transform
    public static  Vector3 Cam_Start_To_Pos_Fly = new Vector3(4.0f, HeightInAir, -50);	// 目标摄像机Transform

    public static bool BossAnimStart = false;

    void Awake()
    {
        m_pIns = this;
    }
   /// <summary>
   /// Enters the intro move and switches to perspective, but unlike StartAnim_Begin it leaves the
   /// current rotation as is.
   /// </summary>
   public void EnableChasedSatate()
    {
        this.m_State = CameraState.START_ANIM;
        this.RestoreCamera2Pers();
    }
   private bool bFlyState = false;
    /// <summary>
    /// true is fly's state.
    /// </summary>
    /// <param name="_flag"></param>
   public void SetFlyState(bool _flag)
   {
       bFlyState = _flag;
       RestoreCamera2Pers();
       Camera.main.transform.localEulerAngles = Vector3.zero;
       if (_flag)
       {
           MainCameraAnimController.m_pIns.PlayFlyAnim();
       }
       else
       {
           MainCameraAnimController.m_pIns.PlayNormalAnim();
       }
   }

	// 执行摄像机跟随
	void LateUpdate() 
	{
        // Runs before the pause and start checks, so the zoom continues while paused or before the
        // game starts.
        playCloudAnim();
		if( GameUIController.m_pIns.m_PauseGame )
			return;

		if( !GameStartTruly )
			return;
		
		// START_STAY and FIX leave the camera where it is.
		if( m_State == CameraState.START_STAY )
		{
		}
		else if( m_State == CameraState.START_ANIM )
		{
            if (bFlyState)
            {
                StartAnim_Move_Fly();
            }
            else
            {
                StartAnim_Move();
            }
		}
		else if( m_State == CameraState.START_ANIM_END )
		{
            if (bFlyState)
            {
                StartAnim_End_LookAt_Fly();
            }
            else
            {
                StartAnim_End_LookAt();
            }
		}
		else if( m_State == CameraState.FOLLOW )
		{
			Follow();
		}
		else if( m_State == CameraState.SHAKE )
		{
			// FIX is used as the next state only when the role is in titan form; otherwise
			// StopShake returns to FOLLOW.
			Shake(CameraState.FIX);
		}
		else if( m_State == CameraState.FIX )
		{
		}
		else if( m_State == CameraState.SHAKE_FOLLOW )
		{
			Follow();
		}
		else if (m_State == CameraState.PRE_TITAN_FOLLOW)
		{
			preTitanFollow();
		}

		else if (m_State == CameraState.SHAKE_FOLLOW_TITAN)
		{
			// Follows first and then jitters on top of the followed position.
			preTitanFollow();
			Shake(CameraState.PRE_TITAN_FOLLOW);
		}
	}

	void Start ()
	{
        // Start runs after Awake, so the editor-placed rotation and position become the reset
        // baseline.
        this.m_OriRotation = gameObject.transform.localRotation;
        Cam_Init_Pos = gameObject.transform.position;
    }

	// 启动动画
	public void StartAnim_Begin()
	{
		m_State = CameraState.START_ANIM;
		RestoreCamera2Pers();
		gameObject.transform.localRotation = m_OriRotation;
	}
	// 开始动画移动
    private void StartAnim_Move()
    {
        // Steps toward the fixed target at role speed + 1 units per second and snaps when the step
        // would reach it, e.g. 0.2 units left with speed 9 and a 0.033 s frame gives a 0.3 step,
        // so it snaps and enters START_ANIM_END.
        Vector3 Diff = Cam_Start_To_Pos - transform.position;
        Vector3 DirectionToPos = Diff.normalized;
        float speed = RoleControl.m_pIns.getRoleSpeed() + 1.0f;
        Vector3 MovePos = DirectionToPos * Time.deltaTime * speed;
        if (MovePos.magnitude >= Diff.magnitude)
        {
            transform.position = Cam_Start_To_Pos;
            m_State = CameraState.START_ANIM_END;
            // Stops the cloud zoom and puts the vista field of view back to 70 as the intro move
            // ends.
            ResetCloudMoveAnim();
        }
        else
        {
            transform.position += MovePos;
        }

        // 看向人物
        Vector3 RolePos = RoleLogic.m_pIns.m_CurrentRolePosTransform.position;
        this.transform.LookAt(RolePos);
    }

    /// <summary>
    /// Same as StartAnim_Move, but the target is raised to HeightInAir.
    /// </summary>
    private void StartAnim_Move_Fly()
    {
        Vector3 Diff = Cam_Start_To_Pos_Fly - transform.position;
        Vector3 DirectionToPos = Diff.normalized;
        float speed = RoleControl.m_pIns.getRoleSpeed() + 1.0f;
        Vector3 MovePos = DirectionToPos * Time.deltaTime * speed;
        if (MovePos.magnitude >= Diff.magnitude)
        {
            transform.position = Cam_Start_To_Pos_Fly;
            m_State = CameraState.START_ANIM_END;
            ResetCloudMoveAnim();
        }
        else
        {
            transform.position += MovePos;
        }

        // 看向人物
        Vector3 RolePos = RoleLogic.m_pIns.m_CurrentRolePosTransform.position;
        this.transform.LookAt(RolePos);
    }

	// 开始后顿时看向人物 
	private void StartAnim_End_LookAt()
	{
		// 看向人物
		Vector3 RolePos = RoleLogic.m_pIns.m_CurrentRolePosTransform.position;
		this.transform.LookAt(RolePos);

		// 大于8m后进入人物跟随状态
		float distance = RolePos.z - this.transform.position.z;
		if( distance > 8.0f )
		{
			// The look-at rotation moves to the child object and the rig is reset to identity, so
			// the view is kept while Follow can rotate the rig itself.
			m_ChildObj.transform.localRotation = this.transform.localRotation;
			this.transform.localRotation = Quaternion.identity;
			m_State = CameraState.FOLLOW;

			// The rig's local rotation is already identity here, so this resets the vista camera's
			// local rotation to identity.
			m_VistaCamera.transform.localRotation = this.transform.localRotation;
			this.transform.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Same as StartAnim_End_LookAt.
	/// </summary>
	private void StartAnim_End_LookAt_Fly()
	{
		// 看向人物
		Vector3 RolePos = RoleLogic.m_pIns.m_CurrentRolePosTransform.position;
		this.transform.LookAt(RolePos);

		// 大于8m后进入人物跟随状态
		float distance = RolePos.z - this.transform.position.z;
		if( distance > 8.0f )
		{
			m_ChildObj.transform.localRotation = this.transform.localRotation;
			this.transform.localRotation = Quaternion.identity;
			m_State = CameraState.FOLLOW;

			m_VistaCamera.transform.localRotation = this.transform.localRotation;
			this.transform.localRotation = Quaternion.identity;
		}
	}
	
	 /// <summary>
	 /// Restores the pre-shake position only while the role is on the ground; in the air the
	 /// jittered position is kept.
	 /// </summary>
	 private void StopShake(CameraState state)
	{
        if (!RoleControl.m_pIns.BeInAir)
        {
            this.transform.position = m_StartShakePos;
        }
		if( RoleRunLogic.m_pIns.BeInTitan )
		{
			m_State = state;
		}
		else
		{
			m_State = CameraState.FOLLOW; // 恢复跟随状态
		}
	}
	// 开始抖动
	public void StartShake()
	{
		// Snapshot for StopShake; the shake lasts 0.4 s.
		m_StartShakePos = this.transform.position;
		m_State = CameraState.SHAKE;
		m_ShakeTimer = 0.4f;
	}

	/// <summary>
	/// Which shake state is used is decided by the titan flag at the time of the call.
	/// </summary>
	public void StartShakeFollow(float shakeTime = 0.2f)
	{
		m_StartShakePos = this.transform.position;
		if( RoleRunLogic.m_pIns.BeInTitan )
		{
			m_State = CameraState.SHAKE_FOLLOW_TITAN;
		}
		else
		{
			m_State = CameraState.SHAKE_FOLLOW;
		}
		m_ShakeTimer = shakeTime;
	}
	// 开始摄像机跟随状态
	public void StartMove()
	{
		m_State = CameraState.FOLLOW;		
	}
	// 镜头固定不变
	public void FixCamera()
	{
		m_State = CameraState.FIX;
	}
	// 恢复到最初状态
	public void ResetToInit()
	{
		// Clearing GameStartTruly makes LateUpdate idle until the next real start.
		CameraFocus.GameStartTruly = false;
        this.bFlyState = false;
        this.m_HaveChased = false;
		m_State = CameraState.START_STAY;
		transform.position = CameraFocus.Cam_Init_Pos;
	    RestoreCamera2Orth();
		gameObject.transform.localRotation = m_OriRotation;
		m_ChildObj.transform.localRotation = Quaternion.identity;
		m_VistaCamera.transform.localRotation = Quaternion.identity;
	}

	public void RestoreCamera2Orth()
	{
		// These act on Camera.main, not on this object's own components.
		Camera.main.orthographic = true;
		Camera.main.orthographicSize = 4f;
	}

	public void RestoreCamera2Pers()
	{
		Camera.main.orthographic = false;
		Camera.main.fieldOfView = 70f;
	}

	// 复位
	public void Reset()
	{
		ResetCloudMoveAnim();
		// Snaps the rig to the focus offset and then enters FOLLOW.
		Vector3 FocusRealPos = transform.TransformDirection(m_FocusDelta);
		transform.position = m_FocusObj.transform.position - FocusRealPos;

		StartMove();
	}

	// 摄像机动画
	private void CameraAnim()
	{

	}
	/// <summary>
	/// Used only by preTitanFollow as the vista camera rotation; the Change*Qua methods pick it per
	/// scene.
	/// </summary>
	private Quaternion thisSceneQua = Quaternion.AngleAxis(25, Vector3.right);
	public void ChangeNormalQua()
	{
		thisSceneQua = Quaternion.AngleAxis(25, Vector3.right);
	}

	public void ChangeSeaQua()
	{
		// Setting eulerAngles replaces the stored rotation as a whole.
		thisSceneQua.eulerAngles = new Vector3(10.19f,-1.27f,-8.67f);
	}

	public void ChangePortalQua()
	{
		thisSceneQua.eulerAngles = new Vector3(9.4f, 0, 0);
	}

    /// <summary>
    /// Added to the titan follow target: 4 units up and 25 units along world z.
    /// </summary>
    public Vector3 DeltaPos = new Vector3(0, 4f, 25.0f);
	public Vector3 TitanRot = new Vector3(20, 180, 0);
    public void SetPreTitanFollow()
	{
		// Snaps the child to TitanRot; preTitanFollow then keeps easing toward it.
		m_ChildObj.transform.localRotation = Quaternion.Euler(TitanRot);
		m_State = CameraState.PRE_TITAN_FOLLOW;
	}

	public void SetPostTitanFollow()
	{
		// Restores a 25 degree child tilt and snaps the rig to the normal follow offset; Follow
		// then eases the tilt toward childObjPosX.
		m_ChildObj.transform.localRotation = Quaternion.AngleAxis(25, Vector3.right);
		transform.position = m_FocusObj.transform.position - transform.TransformDirection(m_FocusDelta);
		m_State = CameraState.FOLLOW;

	}
	[SerializeField]
    float factor = 8.0f;
    /// <summary>
    /// Role height from the previous common() call, used to detect a fall.
    /// </summary>
    float lastRoleY = 0;
    /// <summary>
    /// Marks that a fall has already begun, so m_factor is reset to zero only on the first falling
    /// frame.
    /// </summary>
    bool startDown = false;
    /// <summary>
    /// Vertical speed picked by common() each frame.
    /// </summary>
    float m_factor = 0.0f;
    [SerializeField]
    float factor_normal = 8.0f;
    private void preTitanFollow()
	{
		// Y
		transform.localRotation = UnityEngine.Quaternion.Lerp(transform.localRotation, m_FocusObj.transform.localRotation, Time.deltaTime * m_RotateSpeed);
		
		// Z
		Vector3 FocusRealPos = transform.TransformDirection(m_FocusDelta);
		Vector3 DestPos = m_FocusObj.transform.position - FocusRealPos + DeltaPos;
		// Keeps the current y; the height is handled separately below.
		Vector3 DestPos2d = new Vector3 (DestPos.x, transform.position.y, DestPos.z);
		
		// 结合路段进出点高度，计算出应有的摄像机高度
		float DestYPos = GetRoadSectionHeight() + RoleControl.m_pIns.transform.position.y + DeltaPos.y;
        if(RoleControl.m_pIns.InSlider)
        {
            DestYPos = GetRoadSectionHeight() + RoleControl.m_pIns.GetRoleHeight() + DeltaPos.y;
        }
        float Yoffset = DestYPos - transform.position.y;
        // A zero offset counts as upward.
        float OffsetFlag = Yoffset < 0 ? -1 : 1;
        
        float Ypos = OffsetFlag * Time.deltaTime * factor;
        // The step is taken only if it keeps last frame's direction (or none) and is shorter than
        // the gap; otherwise the camera snaps to the target and lastDirection clears, e.g. factor
        // 8 with a 0.02 s frame steps 0.16, so a gap of 1.0 moves 0.16 and a gap of 0.1 snaps.
        if(Ypos * lastDirection >= 0 && Mathf.Abs(Ypos) < Mathf.Abs(Yoffset))
        {
            transform.position = new Vector3(DestPos2d.x, DestPos2d.y + Ypos, DestPos2d.z);
            lastDirection = (Ypos < 0) ? -1:1;
        }
        else
        {
			transform.position = new Vector3(DestPos2d.x, DestYPos, DestPos2d.z);
            lastDirection = 0;
        }
		
        Quaternion TitanRotation = Quaternion.Euler(TitanRot);
		Quaternion finalRotation = thisSceneQua;
		// The child eases toward TitanRot while the vista camera is set directly to the scene
		// rotation.
		m_ChildObj.transform.localRotation = Quaternion.Lerp(m_ChildObj.transform.localRotation, TitanRotation, Time.deltaTime * m_RotateSpeed);
		m_VistaCamera.transform.localRotation = finalRotation;
	}
    /// <summary>
    /// -1, 0 or 1; shared by preTitanFollow, common and Follow, so switching between them carries
    /// the last direction over.
    /// </summary>
    int lastDirection = 0;
	// 跟随移动
	public bool BeFlying = false;
	public bool BeLanding = false;
	private void common()
	{
		// Y
		transform.localRotation = UnityEngine.Quaternion.Lerp(transform.localRotation, m_FocusObj.transform.localRotation, Time.deltaTime * m_RotateSpeed);
		
		// Z
		Vector3 FocusRealPos = transform.TransformDirection(m_FocusDelta);
		Vector3 DestPos = m_FocusObj.transform.position - FocusRealPos;
		// Eases from the current position by _cameraLerp.
		Vector3 vecFinalPos = Vector3.Lerp(transform.position, m_FocusObj.transform.position - FocusRealPos, _cameraLerp);

		// Only x keeps the eased value; z comes straight from the target, and y is swapped for the
		// current height on the next line.
		vecFinalPos = new Vector3(vecFinalPos.x, DestPos.y, DestPos.z);
		Vector3 vecNoYPos = new Vector3 (vecFinalPos.x, transform.position.y, vecFinalPos.z);
		// 结合路段进出点高度，计算出应有的摄像机高度
		
		float DestYPos = GetRoadSectionHeight() + RoleControl.m_pIns.transform.position.y;
		if(RoleControl.m_pIns.InSlider)
		{
			DestYPos = GetRoadSectionHeight() + RoleControl.m_pIns.GetRoleHeight();
		}
		float Yoffset = DestYPos - transform.position.y;
		float OffsetFlag = Yoffset < 0 ? -1 : 1;
        if (!RoleControl.m_pIns.InSlider)
        {
            // While jumping, not bouncing and without jump shoes, the speed depends on whether the
            // role is falling.
            if (RoleControl.m_pIns.m_bIsJumping && !RoleControl.m_pIns.BInBounceState && !RoleControl.m_pIns.IsJumpShoeTime)
            {

                if (RoleControl.m_pIns.transform.position.y - lastRoleY < 0)
                {
                    // On the first falling frame the speed restarts from zero.
                    if (!startDown)
                    {
                        startDown = true;
                        m_factor = 0;
                    }
                    // If the target is still above, the camera is forced downward and speeds up by
                    // 2 units per second each second, e.g. after 0.5 s of such frames m_factor is
                    // about 1.0.
                    if (OffsetFlag == 1)
                    {
                        OffsetFlag = -1;
                        m_factor += Time.deltaTime * 2;
                    }
                    else
                    {
                        m_factor = factor_normal;
                    }
                }
                else
                {
                    // A rising role uses factor and re-arms the fall detection.
                    startDown = false;
                    m_factor = factor;
                }
            }
            else
            {
                m_factor = factor_normal;
            }
        }
        else
        {
            m_factor = factor_normal;

        }
        float Ypos = OffsetFlag * Time.deltaTime * m_factor;
        // Stored after the fall test, so the next frame compares against this frame.
        lastRoleY = RoleControl.m_pIns.transform.position.y;
        // && binds tighter than ||, so during a normal jump the step is always taken even if it
        // overshoots or reverses, and the camera never snaps to the target then.
        if (Ypos * lastDirection >= 0 && Mathf.Abs(Ypos) < Mathf.Abs(Yoffset) || (RoleControl.m_pIns.m_bIsJumping && !RoleControl.m_pIns.InSlider && !RoleControl.m_pIns.IsJumpShoeTime))
        {
            transform.position = new Vector3(vecNoYPos.x, vecNoYPos.y + Ypos, vecNoYPos.z);
            lastDirection = (Ypos < 0) ? -1 : 1;
        }
        else
        {
            transform.position = new Vector3(vecNoYPos.x, DestYPos, vecNoYPos.z);
            lastDirection = 0;
        }
    }

    /// <summary>
    /// A Camera component, separate from the m_VistaCamera GameObject; the cloud zoom and
    /// ResetCloudMoveAnim change its field of view.
    /// </summary>
    public Camera VistaCamera;
    private bool enableCloudAnim = false;
	void Follow()
	{
		// Y
		transform.localRotation = UnityEngine.Quaternion.Lerp(transform.localRotation, m_FocusObj.transform.localRotation, Time.deltaTime * m_RotateSpeed);

		// Z
		Vector3 FocusRealPos = transform.TransformDirection(m_FocusDelta);
		Vector3 DestPos = m_FocusObj.transform.position - FocusRealPos;
		if (BeFlying || BeLanding)
		{
			Vector3 currentPosition = DestPos;
			float posCY = GetRoadSectionHeight() + RoleControl.m_pIns.GetRoleHeight();
			float OffsetY = posCY - transform.position.y;
			// With a 0.02 s frame this steps 2 units toward the road height plus role height,
			// while x and z follow the target directly.
			float speed = 100f;
			float newFlag = OffsetY / Mathf.Abs(OffsetY);
			float newOffsetY = newFlag * Time.deltaTime * speed;

			if (newOffsetY * lastDirection >= 0 && Mathf.Abs(newOffsetY) < Mathf.Abs(OffsetY))
            {
                transform.position = new Vector3(currentPosition.x, transform.position.y + newOffsetY, currentPosition.z);
                lastDirection = (newOffsetY < 0) ? -1 : 1;
            }
            else
            {
                transform.position = new Vector3(currentPosition.x, posCY, currentPosition.z);
                lastDirection = 0;
            }
		}
		else if( !m_HaveChased )
		{
	        // Until the first chase ends the camera moves straight toward the target at role speed
	        // + 2, kept at or below HeightOnLand unless flying.
	        if( !bFlyState && DestPos.y > HeightOnLand )
	           DestPos.y = HeightOnLand;
			// 角色刚开始时做的动画的chasing
			Vector3 DiffPos = DestPos - transform.position;
			Vector3 DirectionToPos = DiffPos.normalized;
			float speed = RoleControl.m_pIns.getRoleSpeed() + 2;			
			Vector3 MovePos = DirectionToPos * Time.deltaTime * speed;
			// Snaps and marks the chase done once one step would pass the target;
			// ResetAnimDoorBreak is therefore called only once per chase.
			if( MovePos.magnitude > DiffPos.magnitude )
			{
				m_HaveChased = true;
				transform.position = DestPos;
				SceneStartObj.m_pIns.ResetAnimDoorBreak();
			}
			else
			{
				transform.position += MovePos;					
			}
		}
		else
		{
			common();
		}
        Quaternion rightRotation = Quaternion.AngleAxis (childObjPosX, Vector3.right);
        // The child's local position is reset every frame.
        m_ChildObj.transform.localPosition = new Vector3(0, -0.53f, -0.86f);
        m_ChildObj.transform.localRotation = Quaternion.Lerp(m_ChildObj.transform.localRotation, rightRotation, Time.deltaTime * m_RotateSpeed);

        // The vista camera tilts to 12 degrees in the Trans scene type and 15 degrees elsewhere.
        Quaternion finalRotation = Quaternion.AngleAxis(12, Vector3.right);
        if (ConditionController.m_pIns.CurSceneType != SceneType.Trans)
        {
            finalRotation = Quaternion.AngleAxis(15, Vector3.right);
            
        }
        m_VistaCamera.transform.localRotation = Quaternion.Lerp(m_VistaCamera.transform.localRotation, finalRotation, Time.deltaTime * m_RotateSpeed);
	}
	// 执行镜头抖动
	private void Shake(CameraState state)
	{
		float deltaTime = Time.deltaTime;
		// Counted down even while the offsets are applied, so the shake ends after the set time.
		m_ShakeTimer -= deltaTime;
		if( m_ShakeTimer < 0 )
		{
			// 恢复坐标
			StopShake(state);
		}
		else
		{
			// 确定范围
			float speed = 0.03f;
            // x and y jitter by up to 0.1 each frame and add onto the position left by earlier
            // frames; z has zero range, so Random.Range(0, 0) adds nothing.
            Vector3 range = new Vector3(0.1f, 0.1f, 0);
			if( range.x >= 0 )
			{
				Vector3 tempPos = transform.position;
				tempPos.x += Random.Range(-range.x, range.x);
				transform.position = tempPos;
				range.x -= speed * deltaTime;
			}
			if( range.y >= 0 )
			{
				Vector3 tempPos = transform.position;
				tempPos.y += Random.Range(-range.y, range.y);
				transform.position = tempPos;
				range.y -= speed * deltaTime;
			}
			if( range.z >= 0 )
			{
				Vector3 tempPos = transform.position;
				tempPos.z += Random.Range(-range.z, range.z);
				transform.position = tempPos;
				range.z -= speed * deltaTime;
			}
		}
	}

	// 获取道路进出点中间插值高度
	private float GetRoadSectionHeight()
	{
		// 寻找当前路段
		CreateRoadInfo currRoadInfo = SceneBuilder.m_pIns.GetCurrentRoad();

		// 将人物的位置从世界坐标变成当前路段的本地坐标
		Transform roadTransform = currRoadInfo.m_Obj.transform; // 当前所在路段，对应Transform
		Vector3 vecPos = roadTransform.InverseTransformPoint(m_FocusObj.transform.position);

		// 将本地坐标分成各段进行计算，动态获得进出点的位置和高度，进行插值
		RoadInfo pInfo = RoadInfoManager.GetSingleton().GetRoadInfo(currRoadInfo.m_ID);
		// Without road info the land height is used.
		if( pInfo == null )
			return HeightOnLand;
		int sectionIndex = pInfo.CalPosInSectionIndex(vecPos);
		
		// 进出点段赋值
		return Common.GetSectionCameraHeight(pInfo.m_SectionList[sectionIndex].m_type);
	}
	public void Anim_StartCloudMoveAnim()
	{
		// Lets playCloudAnim start shrinking the vista field of view.
		enableCloudAnim = true;
	}

	public void Anim_StopCloudMoveAnim()
	{
		enableCloudAnim = false;
	}

	public void ResetCloudMoveAnim()
	{
		enableCloudAnim = false;
		VistaCamera.fieldOfView = 70;
	}
    [SerializeField]
    private float cloudAnimSpeed = 7.5f;
    /// <summary>
    /// Lowers the field of view by cloudAnimSpeed degrees per second and clamps it at 55, e.g. from
    /// 70 at 7.5 it takes 2 s.
    /// </summary>
    void playCloudAnim()
    {
        if (!enableCloudAnim)
        {
            return;
        }
        
        if( VistaCamera.fieldOfView <= 55f )
        {
            VistaCamera.fieldOfView = 55f;
        }
        else
        {
            VistaCamera.fieldOfView -= cloudAnimSpeed * Time.deltaTime;

        }
     
    }

	void hideNPC(Collider _clder)
	{
		// Walks up to the whole object of the collider before checking its tag.
		Transform tmpTrans = ExMethod.GetWholeTrans(_clder.transform);
		if (tmpTrans.CompareTag(CommonStr.Instance.RivalStr))
		{
			PKControl pk = tmpTrans.GetComponent<PKControl>();
			// Called on enter and on every stay; the BeCovered check skips rivals that are already
			// covered.
			if (pk != null && !pk.BeCovered)
			{
				pk.CurRoleTextureLogic.SwitchTextureWhenBeCovered();
			}
		}
	}

	void OnTriggerEnter(Collider _clder)
	{
		hideNPC(_clder);
	}

	void OnTriggerStay(Collider _clder)
	{
		hideNPC(_clder);
	}

	void OnTriggerExit(Collider _clder)
	{
		Transform tmpTrans = ExMethod.GetWholeTrans(_clder.transform);

		if (tmpTrans.CompareTag(CommonStr.Instance.RivalStr))
		{
			PKControl pk = tmpTrans.GetComponent<PKControl>();
			// Restores only rivals that are covered.
			if (pk != null && pk.BeCovered)
			{
				pk.CurRoleTextureLogic.RestoreAll(0);
			}
		}
	}
}
