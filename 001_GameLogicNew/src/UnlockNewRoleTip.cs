/*
 * Unlock popup for a role, opened by ShowUnlockNewRolePop after Init has linked the
 * SuitCharacterPanel. It shows the role's chip progress and two offers: the role alone, priced by
 * ComputeUnlockNeed, and the role plus a suit at a combined, capped price. For each offer it
 * checks the player's currency and shows either the enough or the not-enough button group. The
 * not-enough group gets a shortfall message from the panel. Each buy button forwards to the panel
 * and then hides the popup.
 */
using UnityEngine;
using GameLogicNew;

public class UnlockNewRoleTip : MonoBehaviour {
    public UISprite NewRoleText;//解锁角色文本
    public UISprite RoleChipText;//碎片icon
    public UILabel HaveChipTxt;//拥有的碎片数量
    public UILabel AllNeedChipTxt;//需要的碎片数量
    public UILabel ChipDescTxt;//谁的碎片
	public UILabel CandyNotEnough2Role;//解锁年糕不足提示

	public UILabel RoleNeedBuyCandyTxt;//充值解锁角色，需要的糖果数
    public UILabel RoleNeedBuyCandyTxt2;
    public GameObject RoleCandyEnoughObj;
    public GameObject RoleCandyNotEnoughObj;

    public UISprite NewSuitText;//解锁角色&套装
    public GameObject TwoCandyEnoughObj;//能够两倍_Grid
    public GameObject TwoCandyNotEnoughObj;

	public UILabel RoleAndSuitTxt;//“获得”|“和”文本
	public UILabel CandyNotEnough;//两倍解锁年糕不足提示
    public UILabel NeedAllCandy1;    //两倍解锁需要的糖果数
    public UILabel NeedAllCandy2;

    public UISprite[] CurrencyIcon;

    SuitCharacterPanel suitCharacterPanel;

    public void Init(SuitCharacterPanel _suitCharacterPanel)
    {
        suitCharacterPanel = _suitCharacterPanel;
    }

    //显示当前页面
    public void ShowUnlockNewRolePop(int _role, string _roleName, SuitInfo _suitInfo)
    {
		// XiaoMing is priced with the gold icon at height 36; every other role uses the candy icon
		// at height 43.
		if (_role != RoleLogicNew.HeroType.XiaoMing)
        {
            for (int i = 0; i < CurrencyIcon.Length; i++)
            {
                CurrencyIcon[i].spriteName = "Icon_Candy";
                CurrencyIcon[i].height = 43;
            }
        }
        else
        {
            for (int i = 0; i < CurrencyIcon.Length; i++)
            {
                CurrencyIcon[i].spriteName = "Icon_Gold";
                CurrencyIcon[i].height = 36;
            }
        }

        NewRoleText.spriteName = IconTool.GetNewRoleIconName(_role, string.Empty);
        NewSuitText.spriteName = IconTool.GetNewRoleIconName(_role, string.Empty);

        // The chip type comes from the role's config entry, and the owned count is looked up in
        // the collection map by that type.
        StudyItemType _itemType = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_role].ChipNeedInfo.CType;
        RoleChipText.spriteName = IconTool.GetIconName(_itemType);
        HaveChipTxt.SetText(GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[_itemType].ItemCount);
        AllNeedChipTxt.SetText(ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_role].ChipNeedInfo.CCount);

        ChipDescTxt.SetText("解锁" + _roleName);//谁的碎片

        CurrencyTypeValuePair[] _needArr = GameRunningData.m_pIns.ComputeUnlockNeed(_role);
        int neednum = 0;
        CURRENCY_TYPE _needType = CURRENCY_TYPE.GEM;
        // Only the last entry of the unlock cost survives the loop. An empty array leaves a price
        // of 0 in GEM.
        for (int i = 0; i < _needArr.Length; i++)
        {
            neednum = (int)_needArr[i].CurrencyValue;
            _needType = _needArr[i].CurrencyType;
        }
        RoleNeedBuyCandyTxt.SetText(neednum);
        RoleNeedBuyCandyTxt2.SetText(neednum);

        Int _candyNum = GameRunningData.m_pIns.CurrencyInfoMap[_needType].CurrencyValue;
        // The shortfall is price minus owned, e.g. 120 - 80 = 40, and it is shown only in the
        // not-enough branch.
        int _needCandy = (int)(neednum - _candyNum);

        if (!ExMethod.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap, _needArr))
        {
            RoleCandyNotEnoughObj.SetActive(true);
            RoleCandyEnoughObj.SetActive(false);
            CandyNotEnough2Role.SetText(suitCharacterPanel.GetCurrencyNotEnoughtStr(_needType, _needCandy,true));
        }
        else
        {
            RoleCandyNotEnoughObj.SetActive(false);
            RoleCandyEnoughObj.SetActive(true);
        }

        //两倍解锁
        int _needNum1 = 0;
        CURRENCY_TYPE _needType1 = CURRENCY_TYPE.GEM;
        // The suit's price is the last nonzero entry of CurrencyNeed. If every entry is zero, it
        // stays 0 in GEM.
        for (int i = 0; i < _suitInfo.CurrencyNeed.Length; i++)
        {
            if (_suitInfo.CurrencyNeed[i].CurrencyValue != 0)
            {
                _needNum1 = (int)_suitInfo.CurrencyNeed[i].CurrencyValue;
                _needType1 = _suitInfo.CurrencyNeed[i].CurrencyType;
            }
        }
        RoleAndSuitTxt.SetText("获得" + _roleName + "+" + _suitInfo.Name + "?");

        // The combined price is the role price plus half the suit price with integer division,
        // e.g. 100 + 91 / 2 = 145. It is capped at 240 when the role's currency is GEM and at
        // 98000 otherwise, e.g. 200 + 90 / 2 = 245 becomes 240. The cap follows the role's
        // currency type, while the charge below uses the suit's type.
        int _needAll = neednum + _needNum1 / 2;
        if (_needType == CURRENCY_TYPE.GEM)
        {
            _needAll = _needAll > 240 ? 240 : _needAll;
        }
        else
        {
            _needAll = _needAll > 98000 ? 98000 : _needAll;
        }

        NeedAllCandy1.SetText(_needAll);
        NeedAllCandy2.SetText(_needAll);

        Int _candyNum1 = GameRunningData.m_pIns.CurrencyInfoMap[_needType1].CurrencyValue;
        int _needCandy1 = (int)(_needAll - _candyNum1);
        // The pair is stored in the panel's public buyTwoCurrency field before the popup shows,
        // and the same array decides which button group appears.
        suitCharacterPanel.buyTwoCurrency = new CurrencyTypeValuePair[]
        {
                                new CurrencyTypeValuePair(_needType1, _needAll)
        };

        if (!ExMethod.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap, suitCharacterPanel.buyTwoCurrency))
        {
            TwoCandyNotEnoughObj.SetActive(true);
            TwoCandyEnoughObj.SetActive(false);
            CandyNotEnough.SetText(suitCharacterPanel.GetCurrencyNotEnoughtStr(_needType1, _needCandy1, false));
        }
        else
        {
            TwoCandyNotEnoughObj.SetActive(false);
            TwoCandyEnoughObj.SetActive(true);
        }
        // The popup is activated only after every label and group is set.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 弹窗显示
    /// </summary>
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseBuyTwo()
    {
        gameObject.SetActive(false);
    }

    public void Invoke_CandyNotEnoughBuyBtn()
    {
        suitCharacterPanel.Invoke_CandyNotEnoughBuyBtn();
        gameObject.SetActive(false);
    }

    //两倍解锁，棒棒糖足够
    public void Invoke_CandyEnoughBuyBtn()
    {
        suitCharacterPanel.Invoke_CandyEnoughBuyBtn();
        gameObject.SetActive(false);
    }

    //角色解锁，棒棒糖不足
    public void Invoke_BuyNewRoleNotEnough()
    {
        suitCharacterPanel.Invoke_BuyNewRoleNotEnough();
        gameObject.SetActive(false);
    }

    //角色解锁，棒棒糖足够
    public void Invoke_BuyNewRoleEnough()
    {
        suitCharacterPanel.Invoke_BuyNewRoleEnough();
        gameObject.SetActive(false);
    }
}
