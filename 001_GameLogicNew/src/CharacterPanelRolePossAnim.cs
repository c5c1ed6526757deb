/*
 * Drives the looping display animation of a character model shown in UI panels. Update advances
 * two timers only while the character, upgrade or rank panel is current, or while a QinZi show
 * runs with a win flagged. On each timeout it either picks a random Joke clip with a matching
 * voice line, or makes the face blink and change mouth. When no clip is playing, Update returns
 * the model to Idle. SetQinZi, SetQinZiFail and ResetQinZi switch the QinZi win/lose behaviour and
 * wing visibility, and AppearPoss resets position and timers once the entrance ends.
 */
using UnityEngine;

public class CharacterPanelRolePossAnim : MonoBehaviour
{
	public Animation m_Animation;
	public ExpressionLogic ExpressionLogicObj;

	private static float POSS_CHANGE_TIME = 8f;
	//角色变化的间隔时间 8秒

	private readonly static float EXPRESSION_CHANGE_TIME = 3.5f;

	private readonly static Vector3 characterPanelpos = new Vector3(0.21f, -0.57f, 0);
	//出场完毕的位置

	private float animTimeCounter = 0;
	//动画时间计数器

	private float expressionTimeCounter = 0;


	private readonly static string animName_Default = "Idle";
	//动画名,默认动画 0

	private readonly static string animName_1 = "Joke1";
	//动画名,动画1  1

	private readonly static string animName_2 = "Joke2";
	//动画名,动画2  2

	private readonly static string animName_3 = "Joke3";
	//动画名,动画3  3

	private bool qinZiWinSound = false;
	/// <summary>
	/// Role index stored by SetQinZi; QinZiPlayWinSound plays that role's voice rather than the
	/// current hero's. Stays -1 until SetQinZi is called.
	/// </summary>
	private int winIndex = -1;
	private int curRoleType = GameLogicNew.RoleLogicNew.HeroType.BHSon;

	public GameObject Wing;

	void Awake()
	{
		// Starts Idle at once so the model never shows an unposed frame before the first timer
		// fires.
		m_Animation.Play(animName_Default);
	}

	void Start()
	{
		animTimeCounter = 0;
		expressionTimeCounter = 0f;
	}

	/// <summary>
	/// Snaps to the entrance end position and zeroes both timers, so the first random pose comes a
	/// full 8 s later.
	/// </summary>
	void init()
	{
		transform.localPosition = characterPanelpos;
		transform.localRotation = Quaternion.identity;

		animTimeCounter = 0;
		expressionTimeCounter = 0f;
	}

	void Update()
	{
		// Timers only advance on these panels, or during a QinZi show after SetQinZi set the win
		// flag. Elsewhere they freeze at their current values instead of resetting.
		if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL
			|| UILogic.m_pIns.CurPanelName == PANEL_NAME.UPGRADE_PANEL
			|| (QinZiResultPanelLogic.m_pIns.InQinZiShowModel && qinZiWinSound)
			|| UILogic.m_pIns.CurPanelName == PANEL_NAME.RANK_PANEL)
		{
			animTimeCounter += Time.deltaTime;


			if (animTimeCounter >= CharacterPanelRolePossAnim.POSS_CHANGE_TIME)
			{
				RandomChangePoss(m_Animation);
				// Set back to zero rather than reduced by the interval, so time past 8 s is
				// dropped instead of carried over.
				animTimeCounter = 0;
			}

			//角色面部表情随机切换
			if (ExpressionLogicObj != null)
			{
				expressionTimeCounter += Time.deltaTime;
				if (expressionTimeCounter >= EXPRESSION_CHANGE_TIME)
				{
					ExpressionLogicObj.Nictation();
					ExpressionLogicObj.RandomChangeMouth();

					expressionTimeCounter = 0;
				}
			}


			//为了避免打断角色说台词动画
			if (!m_Animation.isPlaying)
			{
				// Idle is only cross-faded in once nothing is playing, so a Joke clip or spoken
				// line always finishes first.
				m_Animation.CrossFade(animName_Default);
			}
		}
	}


	/// <summary>
	/// Clears the win flag, so Update stops animating during the QinZi show, and undoes the
	/// rotation set by QinZiLoseAnim.
	/// </summary>
	public void ResetQinZi()
	{
		qinZiWinSound = false;
		gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
	}

	public void SetQinZi(int _index)
	{
		qinZiWinSound = true;
		winIndex = _index;

		SetWing(_index);
	}

	public void SetQinZiFail(int _index)
	{
		QinZiLoseAnim(m_Animation, _index);
		SetWing(_index);
	}

	/// <summary>
	/// Shows the wing only when GameRunningData reports the role at _index at max level; otherwise
	/// hides it.
	/// </summary>
	private void SetWing(int _index)
	{
		if (GameRunningData.m_pIns.RoleLevelMax(_index))
		{
			ShowWing();
		}
		else
		{
			HideWing();
		}
	}

	/// <summary>
	/// 随机切换场景动画和截图动画和音效
	/// </summary>
	public void RandomChangePoss(Animation _animation)
	{
		// Outside QinZi and PK modes this plays a pose with the panel's hero sound. Inside those
		// modes it acts only after a QinZi win, with the winner's voice.
		if (!QinZiLogic.m_pIns.IsInQinZiMode
			&& !PKRunningLogic.m_pIns.BeInPKModel)
		{
			possAndSound(_animation);
		}
		else
		{
			if (qinZiWinSound)
			{
				QinZiPlayWinSound(_animation);
			}
		}
	}

	private void possAndSound(Animation _animation)
	{
		if (_animation == null)
		{
			return;
		}
		// Integer Random.Range excludes its upper bound. With 6 clips, animCount is 3 and _index
		// is 0, 1 or 2, picking Joke1 to Joke3. Any larger index matches no case, and the current
		// clip keeps playing.
		int animCount = _animation.GetClipCount() - 3;
		int _index = UnityEngine.Random.Range(0, animCount);

		switch (_index)
		{
			case 0:
				_animation.CrossFade(animName_1);
				break;
			case 1:
				_animation.CrossFade(animName_2);
				break;
			case 2:
				_animation.CrossFade(animName_3);
				break;
		}

		// During the tutorial on the upgrade panel the pose still plays, but no voice is
		// triggered.
		if (TutorialManager.m_pIns.m_Enable && UILogic.m_pIns.CurPanelName == PANEL_NAME.UPGRADE_PANEL)
		{
			return;
		}


		// Only Stand1 and Stand2 exist as targets. Index 2 plays Joke3 but is mapped to 0, so
		// Stand1 plays.
		if (_index >= 2 || _index < 0)
		{
			_index = 0;
		}

		CharacterPanelLogic.m_pIns.PlayNowHeroSound("Stand" + (_index + 1));
	}

	private void QinZiLoseAnim(Animation _animation, int _index)
	{
		if (_animation == null)
		{
			return;
		}

		// For role indices 1, 4 and 8, the model is turned 90° about X and raised 0.38 before Fail
		// plays. ResetQinZi undoes only the rotation.
		if (_index == 1 || _index == 4 || _index == 8)
		{
			gameObject.transform.localEulerAngles = new Vector3(90, 0, 0);
			gameObject.transform.localPosition += new Vector3(0, 0.38f, 0);
		}
		_animation.Play("Fail");
	}

	private void QinZiPlayWinSound(Animation _animation)
	{
		if (_animation == null)
		{
			return;
		}
		int animCount = _animation.GetClipCount() - 3;
		int _index = UnityEngine.Random.Range(0, animCount);

		switch (_index)
		{
			case 0:
				_animation.CrossFade(animName_1);
				break;
			case 1:
				_animation.CrossFade(animName_2);
				break;
			case 2:
				_animation.CrossFade(animName_3);
				break;
		}


		if (_index >= 2 || _index < 0)
		{
			_index = 0;
		}

		// Same pose and index mapping as possAndSound, but the voice comes from the role stored in
		// winIndex.
		RoleRunLogic.m_pIns.PlaySpecifyHeroSound(winIndex, "Stand" + (_index + 1));
	}

	/// <summary>
	/// 主角出场完成后启动随机计时
	/// 默认ui动画有个10s的特征动画，一次需要10s随机时间颖影响特征动画
	/// </summary>
	public void AppearPoss()
	{
		//特征动画
		if (!TutorialManager.m_pIns.m_Enable)
		{
			// Skipped while the tutorial is enabled; init still runs either way.
			CharacterPanelLogic.m_pIns.PlayNowHeroSound("Characteristic");
		}

		init();
	}

	void OnEnable()
	{
		transform.localRotation = Quaternion.identity;
		RoleModel.m_pIns.Reset(this.transform);
	}

	void OnDisable()
	{
		transform.localRotation = Quaternion.identity;
	}

	public void ShowWing()
	{
		Wing.SetActive(true);
	}

	public void HideWing()
	{
		Wing.SetActive(false);
	}

	public void Init(int _roleType)
	{
		curRoleType = _roleType;
	}
}
