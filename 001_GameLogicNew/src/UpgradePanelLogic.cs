/*
 * Character upgrade panel. It shows the current hero's properties and skill text, and it spends
 * upgrades on the HP property. Each success plays a timed level-up effect chain, scheduled through
 * Invoke by method name. It also keeps the coin and gem labels bound to currency change events.
 * During the tutorial, ForceUpgradeRole disables the close tweens and points a finger at the
 * upgrade button. The next Invoke_UpgradeNormal finishes that step and restores the tweens. While
 * a forced step is active, the purchase and add-currency buttons are blocked.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UpgradePanelLogic : MonoBehaviour 
{
	[SerializeField]
	private TweenScale refreshRoot;
    [HideInInspector]
    public GameObject LevelUpEffectRoot = null;
	public Animation     IntroduceAnim;
	private UpgradeView upgradeView;
	[SerializeField]
	private PropertyViewManager propertyViewManager;
	[SerializeField]
	private UIPlayTween[]	forceColseTweenArr;
	
	[SerializeField]
	private UISprite 		BG;

	public  UILabel         TotalCoinsTxt;
	public  UILabel     	TotalGemsTxt;
    
	public 	static	UpgradePanelLogic m_pIns = null;
	
	private bool	FirstUpgrade;
	
	public 			UIPlayTween[]		ForceColseTween;
    // Use this for initialization
	void Awake()
	{
		m_pIns = this;
		upgradeView = GetComponent<UpgradeView>();
        LevelUpEffectRoot = RoleModel.m_pIns.LevelUpEffectRoot;
		// When the refresh tween finishes, PopPackageLogic refreshes its UI for that object.
		EventDelegate.Set(refreshRoot.onFinished, () => 
											{
												PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRoot.gameObject);
											});
		
		for (int i = 0; i < forceColseTweenArr.Length; i++)
		{
			// Null entries in the array are skipped.
			if (forceColseTweenArr[i] != null)
			{
				InitPanelLogic.m_pIns.RegistTween(forceColseTweenArr[i]);
			}
		}
		
		// Scales the background to the screen's aspect at a reference height of 800. For example,
		// 1920x1080 gives 800/1080*1920 ≈ 1422.2, rounded to 1422.
		BG.width = Mathf.RoundToInt(800f / Screen.height * Screen.width);
	}
	
	public void InitShow()
	{
		upgradeView.ShowProInfo(GameRunningData.m_pIns.CurHeroType);
		propertyViewManager.ShowProInfo(GameRunningData.m_pIns.CurHeroType);
		upgradeView.ShowSkillDescTxt(GameRunningData.m_pIns.CurHeroType);
		GameRunningData.m_pIns.RegistUpgrade(this);
	}
	
	public void Invoke_UpgradeNormal()
	{
		// Ignored while the forced powerup tutorial step is active.
		if (Singleton<PowerupLogic>.Instance.IsForcePowerup) return;
		
		// Upgrades the current hero's HP property. On success it plays the effect, refreshes both
		// views and may show the max-level popup; on failure it only plays the button sound.
		if (GameRunningData.m_pIns.UpgradeHeroSkill(GameRunningData.m_pIns.CurHeroType, GameLogicNew.RoleLogicNew.RolePropertyType.HP))
		{
			levelUpSpecialEffect();
			SoundController.m_pIns.PlaySoundByName("LevelUp");
			propertyViewManager.ShowProInfo(GameRunningData.m_pIns.CurHeroType);
			upgradeView.ShowProInfo(GameRunningData.m_pIns.CurHeroType);
			CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
			CollectInfoManager.instance.UpgradeRole(GameRunningData.m_pIns.CurHeroType);
			
			if (upgradeView.AchieveMaxLevel(GameRunningData.m_pIns.CurHeroType))
			{
				PopPackageLogic.m_pIns.ShowMaxLevel();
			}
		}
		else 
		{
			SoundController.m_pIns.PlaySoundByName("Button");
		}
		
		// Tutorial completion: clears the force flags, re-enables the tweens disabled by
		// ForceUpgradeRole, and picks a voice line based on FirstUpgrade.
		if (Singleton<PowerupLogic>.Instance.IsForceUpgradeRole == true)
        {
            TutorialDialogManager.m_pIns.ResetForceClick ();
			Singleton<PowerupLogic>.Instance.IsForceUpgradeRole = false;
			GameRunningData.m_pIns.m_bIsTutorialUpgrade = false;
			
			OpenTween();
			
			if (FirstUpgrade)
			{
				SoundPlayerController.m_pIns.PlaySoundByName("Wangshu_", "Teach_6");
			}
			else
			{
				SoundPlayerController.m_pIns.PlaySoundByName("Bulu_", "Teach_2");
			}
			TutorialDialogManager.m_pIns.TutorialDialogLogic(-1);
       }
	}

    public void Invoke_UpgradeAllByOneClick()
    {
		SoundController.m_pIns.PlaySoundByName("Button");
		
		if (TutorialManager.m_pIns.m_Enable)
		{
			// While the tutorial is enabled, a forced upgrade or powerup step blocks the one-click
			// purchase.
			if (Singleton<PowerupLogic>.Instance.IsForceUpgradeRole || Singleton<PowerupLogic>.Instance.IsForcePowerup)
			{
				return;	
			}	
		}
		
        PayManager.m_pIns.callPluginPurchase(PayType.Item15);
    }

    /// <summary>
    /// Refreshes both views for the given hero and plays the effect, but skips the sound and the
    /// max-level check.
    /// </summary>
    public void UpgradeAllByOneClickSuccess(int _heroType)
    {
        levelUpSpecialEffect();
        upgradeView.ShowProInfo(_heroType);
        propertyViewManager.ShowProInfo(_heroType);
    }
	#region 功能函数
	// 升级特效
	private void levelUpSpecialEffect()
	{
        // Timeline of the level-up effect: the two effects are destroyed after 1.2 s and 1 s, the
        // intro animation starts at 0.5 s, the description changes at 0.7 s, and the root is
        // hidden at 2 s.
        LevelUpEffectRoot.SetActive(true);
        GameObject temp1 = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_ROLELEVELUP);
        temp1.transform.parent = LevelUpEffectRoot.transform;
        temp1.transform.localPosition = Vector3.zero;
        Destroy(temp1, 1.2f);
        GameObject temp2 = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_ROLELEVELUP2);
        temp2.transform.parent = LevelUpEffectRoot.transform;
        temp2.transform.localPosition = new Vector3(0f, 1f, 1f);
        Destroy(temp2, 1f);

		// Invoke looks methods up by name, so renaming introduceAnim, DestroyLevelUpEff or
		// ChangeDesc breaks these calls without warning.
		base.Invoke("introduceAnim", 0.5f);
        base.Invoke("DestroyLevelUpEff", 2f);
	}

    public void DestroyLevelUpEff()
    {
        LevelUpEffectRoot.SetActive(false);
    }
	private void introduceAnim()
	{
		IntroduceAnim.Play();
        base.Invoke("ChangeDesc", 0.2f);
	}
	
    private void ChangeDesc()
    {
        upgradeView.ShowSkillDescTxt(GameRunningData.m_pIns.CurHeroType);
    }
	#endregion
	// 绑定游戏固有属性
	public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
	{
		ExMethod.SetText(TotalCoinsTxt, 			_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
		ExMethod.SetText(TotalGemsTxt, 				_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
		
		// After the initial values are written above, these handlers keep the labels in sync with
		// later currency changes.
		_currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (_currencyValue) => 
		{
			ExMethod.SetText(TotalCoinsTxt, 			_currencyValue);
		};	
		
		_currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (_currencyValue) => 
		{
			ExMethod.SetText(TotalGemsTxt, 				_currencyValue);
		};	
	}
	
	public void Invoke_AddCoin()
	{
		// Both add-currency buttons share this flow and differ only in the option item they
		// select.
		if (TutorialManager.m_pIns.m_Enable)
		{
			if (Singleton<PowerupLogic>.Instance.IsForceUpgradeRole || Singleton<PowerupLogic>.Instance.IsForcePowerup)
			{
				return;	
			}
		}
		
		UILogic.m_pIns.BringIn	(PANEL_NAME.POWERUPS_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.UPGRADE_PANEL);
		
		PowerupsPanelLogic.m_pIns.InitShow();
		PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
	}
	
	public void Invoke_AddCandy()
	{
		if (TutorialManager.m_pIns.m_Enable)
		{
			if (Singleton<PowerupLogic>.Instance.IsForceUpgradeRole || Singleton<PowerupLogic>.Instance.IsForcePowerup)
			{
				return;
			}
		}
		UILogic.m_pIns.BringIn	(PANEL_NAME.POWERUPS_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.UPGRADE_PANEL);
		
		PowerupsPanelLogic.m_pIns.InitShow();
		PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
	}
	
	/// <summary>
	/// Forces the upgrade role.
	/// </summary>
	/// <param name='_first'>
	/// 是否第一次升级角色
	/// </param>
	public void ForceUpgradeRole(bool _first)
	{
		// Setting this flag makes the next Invoke_UpgradeNormal run the tutorial branch. The
		// finger points at a fixed UI position, and the close tweens stay disabled until
		// OpenTween.
		Singleton<PowerupLogic>.Instance.IsForceUpgradeRole = true;
		FirstUpgrade = _first;
		TutorialDialogManager.m_pIns.ForceClick(new Vector3(127f, 556f, 0f),"FingerAnim");
		for (int i = 0; i < ForceColseTween.Length; i++)
		{
			ForceColseTween[i].enabled = false;
		}
	}
	
	public void OpenTween()
	{
		// Counterpart of ForceUpgradeRole; it is called when the forced upgrade step completes.
		for (int i = 0; i < ForceColseTween.Length; i++)
		{
			ForceColseTween[i].enabled = true;
		}
	}

    /// <summary>
    /// 返回上个界面
    /// </summary>
    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
