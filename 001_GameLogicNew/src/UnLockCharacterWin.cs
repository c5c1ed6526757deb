/*
 * Popup for unlocking a character. OnEnter works out the unlock cost and shows the player's chip
 * count. If the player can afford the cost, the window switches to a confirm button and waits for
 * Invoke_LockRoleByCurrency. Otherwise it spends at once when the balance check passes, or it
 * offers a currency pack whose size and price are chosen by tier. buyRoleIAP links these steps:
 * Invoke_IAPBuy sets it, so the next OnEnter spends without asking, and OnExit clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UnLockCharacterWin : MonoBehaviour 
{
	public UILabel		Gold_Lbl;
	public UISprite		RoleICon_Pic;
	public GameObject	IAPDecObj;
	public GameObject	OK_Btn;
	public GameObject	Comfirm_Btn;
	public GameObject	Pic_Gem;
	public GameObject	Pic_Gold;
	public UILabel		text_ConfirmDes;
	public UILabel		text_ConfirmCost;
	// 手绘提示界面相关
	public UISprite		handPopRoleIcon;
	public UILabel 		text_UnlockName;
	public UILabel 		text_UnlockCost;
	public UILabel 		text_HandCurRoleNum;		// 玩家当前碎片数量
	public UILabel 		text_HandNeedRoleNum;		// 解锁角色需要的碎片数量
	
	public CURRENCY_TYPE 				cType;
	public int							NeedNum;
	private string						costType; 
	private int							costNum;
	private int							extraNum;
	private float						costPrice;

	private string						m_curBuyRoleName;
	private int							m_CurRoleChipNum;
	private int 						m_NeedChipNum;
	
	private int							curBuyIndex;
	public 	int							curBuyRoleIndex = -1;
	public 	bool						buyRoleIAP = false;
	public	bool						gameBuyRole = false;
	public	int							gameBuyRoleIndex = -1;
	
	public TweenScale 				ScaleTween;
	private TweenPosition 			tweenPosition;
	
	public	static	UnLockCharacterWin	_pInstance = null;
	
	public	IDictionary<int, string>					ChipTypeNameMap	= new Dictionary<int, string>
	{
		{GameLogicNew.RoleLogicNew.HeroType.Sugar,				"Fragment_Mianhuatang"},
		{GameLogicNew.RoleLogicNew.HeroType.MeiXian,			"Fragment_Meixian"},
		{GameLogicNew.RoleLogicNew.HeroType.BHFather, 			"Fragment_Dad"},
		{GameLogicNew.RoleLogicNew.HeroType.BHMother, 			"Fragment_Mum"},
		{GameLogicNew.RoleLogicNew.HeroType.XiaoMing, 			"Fragment_Xiaoming"},
		{GameLogicNew.RoleLogicNew.HeroType.Panada, 			"Fragment_Panda"},
	};
	
	public	IDictionary<StudyItemType, string>			StudyTypeNameMap = new Dictionary<StudyItemType, string>
	{
		{StudyItemType.SugarChip, 					"贴贴"},
		{StudyItemType.MeiXianChip, 				"美仙老师"},
		{StudyItemType.FatherChip, 					"布鲁"},
		{StudyItemType.MotherChip, 					"波波"},
		{StudyItemType.XiaoMingChip, 				"王叔"},
		{StudyItemType.PanadaChip, 					"熊猫嘟嘟"},
	};
	
	/// <summary>
	/// When no instance is registered, this asks UILogic to load the panel, then returns whatever
	/// _pInstance holds. It stays null unless that load ran this Awake.
	/// </summary>
	public static UnLockCharacterWin m_pInstance
	{
		get
		{
			if (_pInstance == null)
			{
				UILogic.m_pIns.LoadPanel("Pop_Handnew");
			}
			return _pInstance;
		}
		private set { _pInstance = value; }
	}
	
	void Awake()
	{
		_pInstance = this;
		tweenPosition = GetComponent<TweenPosition> ();
	}
	
	public void OnEnter(int _roleType)
	{
		InitPos();
		
		gameBuyRole = false;
		gameBuyRoleIndex = -1;
		curBuyRoleIndex = _roleType;

		// IronFaceMan opens a package popup instead, and this window is never shown.
		if (_roleType == GameLogicNew.RoleLogicNew.HeroType.IronFaceMan)
		{
			PopPackageLogic.m_pIns.ShowIconFaceMainPackage();
			return;
		}
		
		gameObject.SetActive(true);
		ScaleTween.ResetToBeginning();
		ScaleTween.PlayForward();	

		tweenPosition.PlayForward();
		
		SoundController.m_pIns.PlaySoundByName("Button");
		
		IAPDecObj.SetActive(false);
		Pic_Gem.SetActive(false);
		Pic_Gold.SetActive(false);

		CurrencyTypeValuePair[] _lst = GameRunningData.m_pIns.ComputeUnlockNeed(_roleType);
		// Only the last pair is kept. If the array is empty, cType and NeedNum keep the values
		// from the previous call.
		for (int i = 0; i < _lst.Length; i++)
		{
			cType 	= 	_lst[i].CurrencyType;	
			NeedNum = 	(int)_lst[i].CurrencyValue;	
		}
		
		StudyItemType _curType = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_roleType].ChipNeedInfo.CType;
		m_curBuyRoleName = StudyTypeNameMap[_curType];
		
		handPopRoleIcon.spriteName = ChipTypeNameMap[_roleType];
		m_CurRoleChipNum = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[_curType].ItemCount;
				
		m_NeedChipNum = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_roleType].ChipNeedInfo.CCount;
		
		ExMethod.SetText(text_HandCurRoleNum,						m_CurRoleChipNum);		
		ExMethod.SetText(text_HandNeedRoleNum,						"/" + m_NeedChipNum);	
		ExMethod.SetText(text_UnlockName,							"碎片不足以解锁" + m_curBuyRoleName);	
		
		// extraNum is reset here, so only the top gem tier shows a bonus.
		extraNum = 0;
		if(cType.Equals(CURRENCY_TYPE.GEM))
		{
			ExMethod.SetText(text_UnlockCost,						"[ff0000]" + NeedNum + "棒棒糖");		
			Pic_Gem.SetActive(true);
			costType = "棒棒糖";
			// Gem tiers pick the smallest pack that covers NeedNum. For example, NeedNum 120 gives
			// the 150 pack at price 20 with purchase index 11. Needs above 240 still offer the 240
			// pack, plus a 60 bonus, at index 24.
			if (NeedNum <= 10)
			{
				costNum = 10;
				costPrice = 4f;
				curBuyIndex = 9;
			}
			else if (NeedNum > 10 && NeedNum <= 50) 
			{
				costNum = 50;
				costPrice = 8f;
				curBuyIndex = 10;
			} 
			else if (NeedNum > 50 && NeedNum <= 150) 
			{
				costNum = 150;
				costPrice = 20f;	
				curBuyIndex = 11;
			} 
			else if (NeedNum > 150 && NeedNum <= 240) 
			{
				costNum = 240;
				costPrice = 30f;	
				curBuyIndex = 17;
			}
			else
			{
				extraNum = 60;
				costNum = 240;
				costPrice = 30f;	
				curBuyIndex = 24;
			}
		}
		else
		{
			ExMethod.SetText(text_UnlockCost,						NeedNum);	
			Pic_Gold.SetActive(true);
			costType = "金币";
			// Example: NeedNum 4000 falls in the first gold tier, giving a 3000-coin pack at price
			// 2 with index 6.
			if ( NeedNum <= 5000)
			{
				costNum = 3000;
				costPrice = 2f;		
				curBuyIndex = 6;
			}
			else if( NeedNum > 5000 && NeedNum <= 18000 )
			{
				costNum = 18000;
				costPrice = 6f;	
				curBuyIndex = 7;
			}
			else 
			{
				costNum = 45000;
				costPrice = 12f;	
				curBuyIndex = 8;
			}
		}
		
		#region 是否足够服装解锁
		int _curGem = (int)GameRunningData.m_pIns.CurrencyInfoMap[cType].CurrencyValue;
		// If the player has enough currency and is not returning from a purchase, nothing is spent
		// yet; the buttons switch to confirm.
		if (!buyRoleIAP && _curGem >= NeedNum)
		{
			canLockRolePos();
			return;
		}
		#endregion
		// buyRoleIAP stays true until OnExit, so reopening the window skips the confirm layout and
		// spends right away when the balance allows.
		buyRoleIAP = true;	
		
		if (_lst == null)
		{
			return;
		}
		if (!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, _lst))
		{
			MyDebug.LogError("Currency Not Enoug To Unlockh!!");
			
			IAPDecObj.SetActive(true);
			string _tmpDes = string.Empty;
			if (extraNum > 0)
			{
				_tmpDes = costType + "不足,是否购买" + costNum + "(赠" + extraNum + ")" + costType + "?";
			}
			else
			{
				_tmpDes = costType + "不足,是否购买" + costNum + costType + "?";
			}
			ExMethod.SetText(text_ConfirmDes,						_tmpDes);	
			// The price is shown with two decimals, so 8 becomes "8.00".
			ExMethod.SetText(text_ConfirmCost,						"仅需￥" + costPrice.ToString("f2"));	
		}
		else
		{
			// Spends the cost at once. On the character panel the hero is activated and the unlock
			// is recorded. Elsewhere, gameBuyRole and gameBuyRoleIndex store the unlock, and the
			// main panel's lock buttons are refreshed.
			gameObject.SetActive(false);
			ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, _lst);
			
			if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
			{
				GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
				
				GameRunningData.m_pIns.ActiveHero(_roleType);
				
				PopPackageLogic.m_pIns.HandRoleSucesss (_roleType);
				CollectInfoManager.instance.UnlockRole(_roleType);
			}
			else 
			{
				GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
				
				PopPackageLogic.m_pIns.HandRoleSucesss(_roleType);
				
				gameBuyRole = true;
				gameBuyRoleIndex = _roleType;				
			}
			
			if (UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
			{
				MainPanelLogic.m_pIns.RefreshLockBtn();
			}
		}
	}
	
	public void Invoke_IAPBuy()
	{
		buyRoleIAP = true;
		gameObject.SetActive(false);
		// curBuyIndex comes from the tier chosen in OnEnter and is cast directly to the purchase
		// type.
		PayManager.m_pIns.callPluginPurchase((PayType)curBuyIndex);
		SoundController.m_pIns.PlaySoundByName("Button");
	}
	
	public void OnExit()
	{
		// Cancelling clears buyRoleIAP, so the next OnEnter shows the confirm step again.
		buyRoleIAP = false;
		gameObject.SetActive(false);	
		SoundController.m_pIns.PlaySoundByName("Button");
	}
	
	// 重置按钮的Active
	private void InitPos()
	{
		IAPDecObj.SetActive(true);
		OK_Btn.SetActive(true);
		Comfirm_Btn.SetActive(false);
	}
	
	// 当购物袋玩家可直接购买
	private void canLockRolePos()
	{
		IAPDecObj.SetActive(false);
		OK_Btn.SetActive(false);
		Comfirm_Btn.SetActive(true);
	}
	
	public void Invoke_LockRoleByCurrency()
	{
		gameObject.SetActive(false);
		// The cost is recomputed from curBuyRoleIndex, and the spend relies on the balance check
		// made in OnEnter before the confirm button appeared.
		CurrencyTypeValuePair[] _lst = GameRunningData.m_pIns.ComputeUnlockNeed(curBuyRoleIndex);
		ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, _lst);
		
		GameRunningData.m_pIns.LoadedHeroInfoMap[curBuyRoleIndex].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
		PopPackageLogic.m_pIns.HandRoleSucesss (curBuyRoleIndex);
		CollectInfoManager.instance.UnlockRole(curBuyRoleIndex);
		
		if (UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
		{
			MainPanelLogic.m_pIns.RefreshLockBtn();
		}
		else 
		{
			GameRunningData.m_pIns.ActiveHero(curBuyRoleIndex);
		}
	}
}
