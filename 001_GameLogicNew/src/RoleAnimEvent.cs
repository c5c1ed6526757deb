/*
 * Receives animation events fired by the role's clips and forwards them to RoleControl, or to
 * DeathControl when m_IsDeathModel is set. It throws the weapon mid-animation, shakes the camera
 * and spawns an effect while in titan state, and reacts to titan state changes while enabled. It
 * also collects the renderers of the current suit models.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleAnimEvent : MonoBehaviour
{
	//是否正在杀人
	public bool m_bKilling = false;
	public bool m_bKillingWithWave = false;
	//是否为死亡模式
	public bool m_IsDeathModel = false;
	//激光
	public GameObject m_LaserEffect;
	//事件处理对象
	public RoleAnimEvent m_RoleAnimEvent;
	public GameObject m_HeroModel;
	public List<Renderer> m_HeroRenderers;

	public Transform HPTipRootTrans;
	public Transform m_RolePosObj;
	public ExpressionLogic m_ExpressionLogicObj;
	private Hero hero;

	private float lastShakeOffset;

	/// <summary>
	/// Indexed by CurHeroType minus one.
	/// </summary>
	private static string[] WeaponSoundName =
	{
		"Attack Son", 
		"Attack Son", 
		"Attack Mum",
		"Attack Mianhuatang",
		"Attack Xiaoming",
		"Attack Mianhuatang",
		"Attack Son",
		"Attack Son"
	};

	void Awake()
	{
		// _event_weaponaway_start relies on the Hero component on this same object.
		hero = gameObject.GetComponent<Hero>();
	}

	public void _event_Attack_Start()
	{
	}

	public void _event_Attack_End()
	{
		m_bKilling = false;
	}

	public void _event_Animation_End()
	{
		// End-of-animation goes to DeathControl in death mode and to RoleControl otherwise; either
		// way the wave-kill flag is cleared.
		if (!m_IsDeathModel)
		{
			RoleControl.m_pIns._event_Animation_End();
		}
		else
		{
			DeathControl.m_pIns._event_Animation_End();
		}

		m_bKillingWithWave = false;
	}

	public void _event_hurt_animation_End()
	{
		if (!m_IsDeathModel)
		{
			RoleControl.m_pIns.PlayRunAnim();
		}
		else
		{
			DeathControl.m_pIns.PlayRunAnim();
		}
	}

	public void _event_lookhead_start()
	{
		// During a dash, face changes are skipped, so MadeAFace and its reset stay paired.
		if (RoleControl.m_pIns.m_bDash)
		{
			return;
		}

		m_ExpressionLogicObj.MadeAFace();
	}

	public void _event_lookhead_end()
	{
		if (RoleControl.m_pIns.m_bDash)
		{
			return;
		}

		m_ExpressionLogicObj.MadeAFaceReset();
	}

	public void _event_weaponaway_start()
	{
		hero.ThrowAwayWeapon();
		RoleControl.m_pIns.HaveWeaponInHand = false;

		int _index = GameRunningData.m_pIns.CurHeroType;
		SoundController.m_pIns.PlaySoundByName(WeaponSoundName[_index - 1]);

		Invoke("continueAttack2", RoleControl.m_pIns.AttackSpace);
	}

	private void continueAttack2()
	{
		RoleControl.m_pIns.ContinueAttack2();
	}

	public void _event_ShakeCamera()
	{
		//if this function be called in race end, check to not call it.
		if (!RoleRunLogic.m_pIns.BeInTitan
			|| GameUIController.m_pIns.m_PauseGame)
		{
			return;
		}

		//因为本身相机抖动实现就是根据相机自身旋转来做的，因此再调用animation控制摄像机会产生无限叠加的效果
		Vector3 _origRotValue = CameraFocus.m_pIns.transform.localRotation.eulerAngles;

		//产生一个抖动偏移量来抖动,并记下偏移值
		if (lastShakeOffset < 0)
		{
			lastShakeOffset = UnityEngine.Random.Range(1f, RoleControl.m_pIns.ShakeFactor);
		}
		else
		{
			lastShakeOffset = UnityEngine.Random.Range(-1f * RoleControl.m_pIns.ShakeFactor, -1f);
		}

		// Z is replaced with the offset rather than added to it, so repeated events do not
		// accumulate rotation.
		CameraFocus.m_pIns.transform.localRotation = Quaternion.Euler(_origRotValue.SetZ(lastShakeOffset));

		//抖动特效产生在角色脚下
		GameObject _effect = PrefabInterface.m_pIns.PlayEffectOneShot(1,
			RoleControl.m_pIns.transform.position);
		// Parented to the role so the effect follows it; the offset is then applied in the role's
		// local space.
		_effect.transform.parent = RoleControl.m_pIns.transform;
		_effect.transform.localPosition += new Vector3(0, 0.1f, 0.3f);

		SoundController.m_pIns.PlaySoundByName("Giant");
	}

	void OnEnable()
	{
		// Subscribed on enable and removed on disable, so a disabled object gets no titan
		// callbacks.
		RoleRunLogic.OnTitanStateChange += onTitanStateChangeHandler;
	}

	void OnDisable()
	{
		RoleRunLogic.OnTitanStateChange -= onTitanStateChangeHandler;
	}

	private void onTitanStateChangeHandler(bool _beInTitanState)
	{
		// Only entering titan state does anything; leaving it is ignored here.
		if (_beInTitanState)
		{
			//变身动画
			MainPanelLogic.m_pIns.PlayTiTanAnim();
			SoundController.m_pIns.PlaySoundByName("bottle");

			if (m_ExpressionLogicObj != null
			    && !RoleControl.m_pIns.m_bDash)
			{
				m_ExpressionLogicObj.MadeAFaceReset();
			}
		}
	}

	/// <summary>
	/// Gets the model renderer lst.
	/// </summary>
	/// <returns>The model renderer lst.</returns>
	public List<Renderer> GetModelRendererLst()
	{
		// For each suit root with children, the first child's name is compared with the cached
		// renderers. A new name adds that child's Renderer, or its own first child's Renderer if
		// it has none. The list keeps growing across calls and is returned as is.
		List<GameObject> _suitModelLst =
			transform.GetComponent<HeroSuitManager>().HeroSuitRoot;
		for (int i = 0; i < _suitModelLst.Count; ++i)
		{
			int _childNum = _suitModelLst[i].transform.childCount;
			if (_childNum > 0)
			{
				//筛选重复的渲染器
				int j = 0;
				for (; j < m_HeroRenderers.Count; ++j)
				{
					if (m_HeroRenderers[j].name == _suitModelLst[i].transform.GetChild(0).name)
					{
						break;
					}
				}
				if (j >= m_HeroRenderers.Count)
				{
					if (_suitModelLst[i].transform.GetChild(0).GetComponent<Renderer>() == null)
					{
						m_HeroRenderers.Add(_suitModelLst[i].transform.GetChild(0).GetChild(0).GetComponent<Renderer>());
					}
					else
					{
						m_HeroRenderers.Add(_suitModelLst[i].transform.GetChild(0).GetComponent<Renderer>());
					}
				}
			}
		}
		return m_HeroRenderers;
	}
}
