/*
 * Handles buying a locked role or an extra suit from the character screen. The Show methods store
 * the role, the suit and the SuitInfo in fields and open popups that are registered on first use.
 * The Invoke handlers then read those fields, so a popup must be shown before its buttons act.
 * When the player has enough currency, the cost is spent and the role state, suit unlocks and
 * preview UI are updated directly. When there is not enough, a flag is set and a platform purchase
 * starts, using a pay type picked from SuitPayMap by the amount needed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SuitCharacterPanel : MonoBehaviour
{
    public static SuitCharacterPanel m_pInstance = null;

    #region 解锁角色所用
    void Awake()
    {
        // The most recently awakened panel becomes the instance exposed through the static field.
        m_pInstance = this;
    }

    UnlockNewRoleTip _unlockNewRoleTip;
    public UnlockNewRoleTip unlockNewRoleTip
    {
        get
        {
            if (null == _unlockNewRoleTip)
            {
                // The tip is registered and Init runs only once, on first access, receiving this
                // panel.
                _unlockNewRoleTip = PopPackageLogic.m_pIns.RegistTip<UnlockNewRoleTip>("UnlockNewRoleTip");
                _unlockNewRoleTip.Init(this);
            }
            return _unlockNewRoleTip;
        }
    }

    public void SwitchRole(int _roleType)
    {
        role = _roleType;
    }
    #endregion
    
    #region 金币糖果 充值相关
    /// <summary>
    /// One top-up tier. NeedMoney is shown as the price and CouldGetCandy as the amount received in
    /// the not-enough prompt; ThePayType is what gets purchased.
    /// </summary>
    public struct SuitPayStru
    {
        public SuitPayStru(CURRENCY_TYPE _currType, int _needMoney, int _couldGetCandy, PayType _payType, int _payTypeNum)
        {
            CurrencyType = _currType;
            NeedMoney = _needMoney;
            CouldGetCandy = _couldGetCandy;
            ThePayType = _payType;
            PayTypeNum = _payTypeNum;
        }
        public CURRENCY_TYPE CurrencyType;
        public int NeedMoney;
        public int CouldGetCandy;
        public PayType ThePayType;
        public int PayTypeNum;
    }

    [HideInInspector]
    public CurrencyTypeValuePair[] buyTwoCurrency;
    private SuitInfo sInfo; //当前需要的套装信息
    /// <summary>
    /// Keys 1 to 4 are the gem tiers and keys 5 to 8 the gold tiers, each in rising amount,
    /// matching the bands chosen in GetSuitPay.
    /// </summary>
    static readonly IDictionary<int, SuitPayStru> SuitPayMap = new Dictionary<int, SuitPayStru>()//钱和获得的数量不匹配在这里修改
    {
        {1,new SuitPayStru(CURRENCY_TYPE.GEM, 4, 10, PayType.Item9, 9)},
        {2,new SuitPayStru(CURRENCY_TYPE.GEM, 8, 50, PayType.Item10, 10)},
        {3,new SuitPayStru(CURRENCY_TYPE.GEM, 20, 150, PayType.Item11, 11)},
        {4,new SuitPayStru(CURRENCY_TYPE.GEM, 30, 240, PayType.Item23, 17)},
        {5,new SuitPayStru(CURRENCY_TYPE.GOLD, 2, 3000, PayType.Item6, 6)},
        {6,new SuitPayStru(CURRENCY_TYPE.GOLD, 6, 18000, PayType.Item7, 7)},
        {7,new SuitPayStru(CURRENCY_TYPE.GOLD, 12, 45000, PayType.Item8, 8)},
        {8,new SuitPayStru(CURRENCY_TYPE.GOLD, 20, 80000, PayType.Item22, 16)},
    };

    /// <summary>
    /// Set by SwitchRole and the Show methods, then read by the Invoke handlers.
    /// </summary>
    int role; //当前解锁的角色类型
    bool enoughExchangTwo;
    int curNeedCoin4Role;
    public int curBuyIndex2Suit; //当前需要的购买钻石次数、购买棒棒糖、角色
    PayType curBuyIndex2Two = PayType.Item9;
    PayType curBuyIndex2Role = PayType.Item9;
    public int curNeedCoin4Two;
    public IDictionary<int, string> RoleNameMap; //当前要解锁角色的名字
    public bool PurchaseBothRoleAndCloth;
    public bool BuySuitIAP; //购买部件的
    public bool BuyForRole;
    public SuitCharacterPanel()
    {
        RoleNameMap = new Dictionary<int, string>()
        {
            { 1,"小度熊"},
            { 2,"布鲁"},
            { 3,"波波"},
            { 4,"贴贴"},
            { 5,"王叔"},
            { 8,"熊猫嘟嘟"},
        };
    }

    public SuitPayStru GetSuitPay(CURRENCY_TYPE _type, int curNeedGem)
    {
        // Bands have inclusive upper bounds. A shortfall of 30 gems falls in 11 to 50 and returns
        // tier 2, anything over 150 returns tier 4, and zero or negative amounts get tier 1.
        if (_type == CURRENCY_TYPE.GEM)
        {
            if (curNeedGem <= 10)
            {
                return SuitPayMap[1];
            }
            else if (curNeedGem > 10 && curNeedGem <= 50)
            {
                return SuitPayMap[2];
            }
            else if (curNeedGem > 50 && curNeedGem <= 150)
            {
                return SuitPayMap[3];
            }
            else
            {
                return SuitPayMap[4];
            }
        }
        else
        {
            // Every currency other than gems uses the gold bands, e.g. 20000 falls in 18001 to
            // 45000 and returns tier 7.
            if (curNeedGem <= 3000)
            {
                return SuitPayMap[5];
            }
            else if (curNeedGem > 3000 && curNeedGem <= 18000)
            {
                return SuitPayMap[6];
            }
            else if (curNeedGem > 18000 && curNeedGem <= 45000)
            {
                return SuitPayMap[7];
            }
            else
            {
                return SuitPayMap[8];
            }
        }
    }
    #endregion

    public void ShowUnlockNewRolePop(int _role)
    {
        role = _role;
        // The unlock popup always shows the role's suit 2. The indexers throw if the config has no
        // such entry or RoleNameMap has no name for the role.
        sInfo = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[_role + "_" + 2];
        unlockNewRoleTip.ShowUnlockNewRolePop(_role, RoleNameMap[_role], sInfo);
    }
    public string GetCurrencyNotEnoughtStr(CURRENCY_TYPE _curType, int _currency, bool _isBuyRole)
    {
        // The chosen pay type is cached for a later purchase call. The role path reads
        // curBuyIndex2Role and the candy path reads curBuyIndex2Two, so this must run before
        // Invoke_BuyNewRoleNotEnough or Invoke_CandyNotEnoughBuyBtn.
        PurchaseBothRoleAndCloth = false;
        string str = string.Empty;
        int _isGemOrGold = GetSuitPay(_curType, _currency).NeedMoney;
        int _couldGetCandy = GetSuitPay(_curType, _currency).CouldGetCandy;
        if (_isBuyRole)
        {
            curBuyIndex2Role = GetSuitPay(_curType, _currency).ThePayType;
        }
        else
        {
            curBuyIndex2Two = GetSuitPay(_curType, _currency).ThePayType;
        }
        if (_curType == CURRENCY_TYPE.GOLD)
        {
            str = "金币不足，花费" + _isGemOrGold + "元购买" + _couldGetCandy + "个金币？";
        }
        else
        {
            str = "棒棒糖不足，花费" + _isGemOrGold + "元购买" + _couldGetCandy + "个棒棒糖？";
        }
        return str;
    }
    private int getNeedGemIAP(int _needCoins)
    {
        // Maps a coin count to a tier from 0 to 3 with inclusive upper bounds, e.g. 30000 coins
        // falls in 25001 to 55000 and gives 2.
        int _needGemIAP = -1;
        if (_needCoins <= 10000)
        {
            _needGemIAP = 0;
        }
        else if (_needCoins > 10000 && _needCoins <= 25000)
        {
            _needGemIAP = 1;
        }
        else if (_needCoins > 25000 && _needCoins <= 55000)
        {
            _needGemIAP = 2;
        }
        else
        {
            _needGemIAP = 3;
        }
        return _needGemIAP;
    }
    public void Invoke_CandyNotEnoughBuyBtn()
    {
        PurchaseBothRoleAndCloth = false;
        // Currency is checked again at click time. If the player now has enough, no purchase is
        // made and the normal unlock runs.
        if (ExMethod.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap, buyTwoCurrency))
        {
            Invoke_CandyEnoughBuyBtn();
        }
        else
        {
            // The flag is cleared at the top of the method, so only this branch leaves it true,
            // marking a purchase started from this button.
            PurchaseBothRoleAndCloth = true;
            PayManager.m_pIns.callPluginPurchase(curBuyIndex2Two);
            SoundController.m_pIns.PlaySoundByName("Button");
        }
    }

    public void Invoke_CandyEnoughBuyBtn()
    {
        // buyTwoCurrency must already hold the cost before this runs. The role is then activated
        // and recorded as unlocked.
        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, buyTwoCurrency);
        GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
        GameRunningData.m_pIns.ActiveHero(role);
        PopPackageLogic.m_pIns.HandRoleSucesss(role);
        CollectInfoManager.instance.UnlockRole(role);
        //解锁第二套服装，并设置相关信息
        Singleton<ChangeSuitManager>.Instance.UnlockRoleOneSuit(role, 2);

        // The live model switches to suit 2 right away; UnlockRoleOneSuit has already set both
        // stored indices to 2.
        RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(2);
        RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
        
        // 如果以前没客户点击过预览套装按钮套装按钮说明没试穿过，然后设置主角的部件，并切换一下索引
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview" + role, 0) == 0)
        {
            SuitPreviewLogic.m_pIns.Invoke_ChangeSuitBtn();
        }

        SuitPreviewLogic.m_pIns.UpdateSuitAboutShow(role, 2);
    }

    public void Invoke_BuyNewRoleEnough()
    {
        // Unlike the candy path, this only activates the role; no suit is unlocked or dressed.
        CurrencyTypeValuePair[] _buyTwo = GameRunningData.m_pIns.ComputeUnlockNeed(role); //解锁需要多少糖、钻石等
        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, _buyTwo);

        GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
        GameRunningData.m_pIns.ActiveHero(role);
        PopPackageLogic.m_pIns.HandRoleSucesss(role);
        CollectInfoManager.instance.UnlockRole(role);
    }

    public void Invoke_BuyNewRoleNotEnough()
    {
        // BuyForRole and the role stored on UnLockCharacterWin record the pending role purchase.
        // The pay type comes from the last GetCurrencyNotEnoughtStr call with _isBuyRole true, or
        // is Item9 if there was none.
        BuyForRole = true;
        UnLockCharacterWin.m_pInstance.curBuyRoleIndex = role;
        PayManager.m_pIns.callPluginPurchase(curBuyIndex2Role);
    }
    #region 购买套装弹框所用
    BuyNewSuitTip _buyNewSuitTipObj;

    public BuyNewSuitTip buyNewSuitTipObj
    {
        get
        {
            if (null == _buyNewSuitTipObj)
            {
                _buyNewSuitTipObj = PopPackageLogic.m_pIns.RegistTip<BuyNewSuitTip>("BuyNewSuitTip");
                _buyNewSuitTipObj.Init(this);
            }
            return _buyNewSuitTipObj;
        }
    }
    int suit; // 从curPage.ThisShowRoleCloth赋值得到，主要为购买衣服所用
    public void ShowBuyNewSuitPop(int _role, int _suit)
    {
        role = _role;
        suit = _suit;

        sInfo = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[_role + "_" + _suit];
        buyNewSuitTipObj.ShowBuyNewSuitPop(IconTool.GetNewRoleIconName(_role), RoleNameMap[_role], sInfo, GameRunningData.m_pIns.CurrencyInfoMap);
    }

    public void Invoke_BuyNewSuitBtn()
    {
        // Uses the SuitInfo stored by ShowBuyNewSuitPop, so that popup must have been shown first.
        if (ExMethod.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap, sInfo.CurrencyNeed))
        {
            ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, sInfo.CurrencyNeed);
            Singleton<ChangeSuitManager>.Instance.UnlockRoleOneSuit(role, suit);
            // Only a role that is not ABSENT has its live model dressed again; the unlock itself
            // is stored either way.
            if (GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.HeroState != HERO_STATE.ABSENT)// 如果此角色已经解锁
            {
                RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(suit);
            }
            // 如果以前没客户点击过预览套装按钮套装按钮说明没试穿过，然后设置主角的部件，并切换一下索引
            if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview" + role, 0) == 0)
            {
                SuitPreviewLogic.m_pIns.Invoke_ChangeSuitBtn();
            }
            SuitPreviewLogic.m_pIns.UpdateSuitAboutShow(role, suit);
        }
        else
        {
            // curBuyIndex2Suit is a public int cast straight to PayType, so it must already hold
            // the wanted pay type value.
            BuySuitIAP = true;
            PayManager.m_pIns.callPluginPurchase((PayType)curBuyIndex2Suit);
        }
    }

    public void Invoke_CharacterPanelBuySuitBtn()
    {
        UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
        // Opens the buy popup for the role previewed on the character panel, at that role's
        // current preview suit index.
        int _heroType = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        ShowBuyNewSuitPop(_heroType, Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(_heroType));
    }
    #endregion
}
