/*
 * Attaches and fires the hero's weapon. CreateWeapon hides any weapon already under WeaponRoot and
 * fetches one chosen by hero type and current suit. Attack throws it when RoleControl still has
 * attacks left, plays the hero's attack sound, schedules the next attack, and asks WeaponManager
 * to collect the weapon after 2 s.
 */
using UnityEngine;
using System.Collections.Generic;




public class Hero : MonoBehaviour
{
	public int HeroType;
	public List<WeaponType> WeaponTypeLst;

	protected Weapon weapon;//武器
	public GameObject ShoeRoot;
	public GameObject WeaponRoot;
    protected GameObject weaponRoot1Cache;//右手武器
    protected GameObject weaponRoot2Cache;//左手武器
	public GameObject Wing;


	/// <summary>
	/// Indexed by hero type minus one, so it covers hero types 1 to 8.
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

	public virtual void OnEnable()
	{
	}

	/// <summary>
	/// 根据角色suit创建武器
	/// </summary>
	/// <param name="_attack">Attack.</param>
	/// <param name="_attack1">If set to <c>true</c> attack1.</param>
	public virtual Weapon CreateWeapon(float _attack = 1, bool _attack1 = false)
	{
		Weapon _weapon;
		// An older weapon still under WeaponRoot is reset and hidden, so only the new one shows.
		if ((_weapon = WeaponRoot.GetComponentInChildren<Weapon>()) != null)
		{
			_weapon.Reset();
			_weapon.gameObject.SetActive(false);
		}

		int _suitIndex = Singleton<ChangeSuitManager>.Instance.ThisRoleNowSuitIndex(HeroType);
		// Weapon types come in blocks of eight per suit. HeroType 3 with suit 2 gives 3 - 1 + 8 ×
		// 1 = 10.
		_weapon = WeaponManager.m_pIns.GetWeapon((WeaponType)(HeroType - 1 + (8 * (_suitIndex - 1))));
		_weapon.Init(WeaponRoot.transform, _attack);
		return _weapon;
	}

	//角色动作脚本
	public virtual void Attack(float _attack = 1, bool _attack1 = false)
	{
		weapon = CreateWeapon(_attack, _attack1);

		if (weapon == null)
		{
			Debug.LogError("weapon is null !!!!");
		}

		if (RoleControl.m_pIns.CurAttackNum > 0)
		{
			throwAway();
		}

		WeaponManager.m_pIns.CollectWeapon(weapon, 2f);
	}

	private void throwAway()
	{
		ThrowAwayWeapon();
		RoleControl.m_pIns.HaveWeaponInHand = false;

		int _index = GameRunningData.m_pIns.CurHeroType;
		SoundController.m_pIns.PlaySoundByName(WeaponSoundName[_index - 1]);

		// Invoke looks the method up by name, so renaming continueAttack2 silently stops the
		// follow-up attack.
		Invoke("continueAttack2", RoleControl.m_pIns.AttackSpace);
	}

	private void continueAttack2()
	{
		RoleControl.m_pIns.ContinueAttack2();
	}

	public void ThrowAwayWeapon()
	{
		weapon.ThrowAway(null);
	}

	/// <summary>
	/// Returns the current weapon to its reset, hidden state without waiting for the 2 s
	/// collection; does nothing when no weapon was created.
	/// </summary>
	public void immediatelyCollect()
	{
		if (weapon != null)
		{
			weapon.Reset();
			weapon.gameObject.SetActive(false);
		}
	}

	public void SetHeroWingShow(bool _show)
	{
		Wing.SetActive(_show);
	}
}
