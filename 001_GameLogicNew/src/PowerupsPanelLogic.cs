/*
 * Drives the shop panel: option tabs for props, gold, candy and packages, ten upgrade items, the
 * coin and gem totals, and purchase buttons that forward to PopPackageLogic or PayManager. Awake
 * stores the instance, hands its close tweens to InitPanelLogic, registers itself with
 * GameRunningData and hides the panel, and OnEnable refreshes the month-package button each time
 * it is shown. ShowOneOptionItem is the single tab switch. The gold, candy and package handlers do
 * nothing while PowerupLogic's forced-powerup flag or FinishPanelLogic's forced-restart flag is
 * set, so only the prop tab stays reachable then. Upgrade handlers report to CollectInfoManager
 * only when the item's upgrade succeeds, and CouldUpgradeItemNumber recounts upgradable items
 * through the shared PowerupLogic singleton.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PowerupsPanelLogic : MonoBehaviour
{
    #region Property

    [SerializeField]
    private UISprite BG;

    /// <summary>
    /// Handed to InitPanelLogic in Awake; null entries are skipped.
    /// </summary>
    [SerializeField]
    private UIPlayTween[] forceColseTweenArr;

    public GameObject MonthPackageBtn;

    public GameObject HasbuyMonthPackage;

    public UILabel[] SurplusNumber;

    public UpgradeItemInShop IBPlaneInShop;
    public UpgradeItemInShop IBMoreHPInShop;
    public UpgradeItemInShop IBDashInShop;
    public UpgradeItemInShop ICPBoxFeverInShop;
    public UpgradeItemInShop ICPMagnetInShop;
    public UpgradeItemInShop ICPDashInShop;
    public UpgradeItemInShop ICPJumpInShop;
    public UpgradeItemInShop ICPPlaneInShop;
    public UpgradeItemInShop ICPHealHPInShop;
    public UpgradeItemInShop ICPLotteryInShop;

    public UILabel TotalCoinsTxt;
    public UILabel TotalGemsTxt;

    /// <summary>
    /// OptionItems, OptionNamesPic, OptionNamesLabel, OptionCards, optionCardsBtn and
    /// optionItemsView are parallel arrays indexed by the OptionItem value; ShowOneOptionItem loops
    /// over OptionItems.Length, so the others need at least that many entries.
    /// </summary>
    public GameObject[] OptionItems;

    public UISprite[] OptionCards;

    public GameObject[] OptionNamesLabel;
    public GameObject[] OptionNamesPic;

    [SerializeField]
    private UIButton[] optionCardsBtn;

    [SerializeField]
    private UIScrollView[] optionItemsView;

    public GameObject SuperValuePackage;
    public GameObject AllHeroPackage;
    public GameObject MonthPackage;
    public GameObject Grid_Obj;

    private FirstBuyGemDoubleTip _firstBuyGemDoubleTipObj;
    public UISprite FirstBuyGemDoubleAd;

    /// <summary>
    /// Paired by index with HaveBuyFirstDoubleObj, which must be at least as long; exactly one
    /// object of each pair is shown, depending on the stored FirstBuyGem flag.
    /// </summary>
    public GameObject[] ShowFirstDoubleObj;

    public GameObject[] HaveBuyFirstDoubleObj;

    public UIScrollView ScrollView;
    

    [SerializeField]
    private UIScrollBar scrollbar;

    public GameObject LockPic;
    #endregion

    #region Singleton

    private static PowerupsPanelLogic _pIns = null;
    /// <summary>
    /// When no instance exists yet, the getter asks UILogic to register the panel and then returns
    /// _pIns, which is non-null only if that call led to Awake running.
    /// </summary>
    public static PowerupsPanelLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.POWERUPS_PANEL, "PowerupsPanel");
            }

            return _pIns;
        }

        private set
        {
            _pIns = value;
        }
    }

    #endregion

    #region UnityLifeCircle

    private void Awake()
    {
        m_pIns = this;
        // Registration happens before the object is hidden below, so the tweens and
        // GameRunningData know the panel even while it starts inactive.
        for (int count = 0; count < forceColseTweenArr.Length; count++)
        {
            if (forceColseTweenArr[count] != null)
            {
                InitPanelLogic.m_pIns.RegistTween(forceColseTweenArr[count]);
            }
        }

        GameRunningData.m_pIns.RegistPowerups(this);
        this.gameObject.SetActive(false);

        // Scales the background width to the screen's aspect at an 800-unit height; for a
        // 1920x1080 screen, 800 / 1080 * 1920 is about 1422.2, rounded to 1422.
        BG.width = Mathf.RoundToInt(800f / Screen.height * Screen.width);
    }

    void OnEnable()
    {
        // Reads the purchase state each time the panel becomes active, so the button reflects a
        // purchase made while the panel was hidden.
        initMonthPackageBtn(PopPackageLogic.m_pIns.HaveBuyMonthPackage);
    }
    #endregion

    /// <summary>
    /// Shows exactly one of the two objects: only a value of 1 counts as bought, and any other
    /// value shows the buy button.
    /// </summary>
    private void initMonthPackageBtn(int _haveBuyMonthPackage)
    {
        MonthPackageBtn.SetActive(false);
        HasbuyMonthPackage.SetActive(false);
        if (_haveBuyMonthPackage == 1)
        {
            HasbuyMonthPackage.SetActive(true);
        }
        else
        {
            MonthPackageBtn.SetActive(true);
        }
    }

    #region Other Methods

    /// <summary>
    /// Initializa Show
    /// </summary>
    public void InitShow()
    {
        //Conbat item upgrade
        IBPlaneInShop.Init();
        IBMoreHPInShop.Init();
        IBDashInShop.Init();

        //Collect item upgrade
        ICPBoxFeverInShop.Init();
        ICPMagnetInShop.Init();
        ICPDashInShop.Init();
        ICPJumpInShop.Init();
        ICPPlaneInShop.Init();
        ICPHealHPInShop.Init();
        ICPLotteryInShop.Init();
    }

    /// <summary>
    /// Each upgrade handler follows one pattern: the shop item attempts the upgrade, and only a
    /// true result is reported to CollectInfoManager under a fixed key.
    /// </summary>
    public void Invoke_UpgradICPMagnet()
    {
        if (ICPMagnetInShop.Invoke_UpgradeItem())
        {
            CollectInfoManager.instance.FinishUpgradeItem("ICPMagnet");
        }
    }

    public void Invoke_UpgradICPDash()
    {
        if (ICPDashInShop.Invoke_UpgradeItem())
        {
            CollectInfoManager.instance.FinishUpgradeItem("ICPDash");
        }
    }
    public void Invoke_UpgradICPJump()
    {
        if (ICPJumpInShop.Invoke_UpgradeItem())
        {
            CollectInfoManager.instance.FinishUpgradeItem("ICPJump");
        }
    }

    public void Invoke_UpgradICPPlane()
    {
        if (ICPPlaneInShop.Invoke_UpgradeItem())
        {
            CollectInfoManager.instance.FinishUpgradeItem("ICPPlane");
        }
    }
    public void Invoke_UpgradICPHealHP()
    {
        if (ICPHealHPInShop.Invoke_UpgradeItem())
        {
            CollectInfoManager.instance.FinishUpgradeItem("CPHealHP");
        }
    }

    public void Invoke_UpgradIBPlane()
    {
        if (IBPlaneInShop.Invoke_UpgradeItem())
        {
            CollectInfoManager.instance.FinishUpgradeItem("IBPlane");
        }
    }
    public void Invoke_UpgradIBMoreHP()
    {
        if (IBMoreHPInShop.Invoke_UpgradeItem())
        {
            CollectInfoManager.instance.FinishUpgradeItem("IBMoreHP");
        }
    }
    public void Invoke_UpgradIBDash()
    {
        if (IBDashInShop.Invoke_UpgradeItem())
        {
            CollectInfoManager.instance.FinishUpgradeItem("IBDash");
        }
    }

    public void Invoke_UpgradICPBoxFever()
    {
        if (ICPBoxFeverInShop.Invoke_UpgradeItem())
        {
            CollectInfoManager.instance.FinishUpgradeItem("ICPBoxFever");
            // Box-fever upgrades also advance the magic-box running data, and only after the item
            // upgrade succeeded.
            MagicBoxManager.m_pIns.MBRunningData.Upgrade();
        }
    }

    public void Invoke_UpgradICPLottery()
    {
        if (ICPLotteryInShop.Invoke_UpgradeItem())
        {
            CollectInfoManager.instance.FinishUpgradeItem("ICPLottery");
        }
    }

    /// <summary>
    /// Looks up the currency cost of the given item type and count, and deducts it and plays the
    /// level-up sound only when every required currency is enough.
    /// </summary>
    bool couldBuyIBItem(int _itemType, int _itemNum = 1)
    {
        CurrencyTypeValuePair[] needCurrencyPairArr = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_itemType, _itemNum);

        // The check runs before UseCurrency, so a purchase that cannot be afforded spends nothing
        // and returns false.
        if (!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, needCurrencyPairArr))
        {
            MyDebug.LogError("Currency Not Enough To Buy " + _itemNum + " Item(s)");
            return false;
        }

        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, needCurrencyPairArr);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
        return true;
    }

    #endregion

    #region Interface With Outside

    /// <summary>
    /// 监听并反映在商店下当前整体资产状况
    /// </summary>
    /// <param name="_currencyInfoMap">当前所有货币的拥有数信息表</param>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        // Shows the current totals at once, since the handlers below fire only on later changes;
        // the map must hold both the GOLD and GEM keys.
        ExMethod.SetText(TotalCoinsTxt, _currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        ExMethod.SetText(TotalGemsTxt, _currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);

        // The handlers are anonymous and are never removed here, so each call to this method adds
        // another pair that keeps updating the labels.
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += delegate(int _currencyValue)
        {
            ExMethod.SetText(TotalCoinsTxt, _currencyValue);
        };

        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += delegate(int _currencyValue)
        {
            ExMethod.SetText(TotalGemsTxt, _currencyValue);
        };
    }

    #endregion

    #region invoke

    /// <summary>
    /// Not gated by the forced flags: the upgrade count is refreshed first so the prop tab opens
    /// with current values.
    /// </summary>
    public void Invoke_PeopCard()
    {
        CouldUpgradeItemNumber();
        ShowOneOptionItem(OptionItem.Prop);
    }

    public void Invoke_CoinCard()
    {
        // While a forced powerup or forced restart is pending, clicks on this card are ignored.
        if (!Singleton<PowerupLogic>.Instance.IsForcePowerup
          && !FinishPanelLogic.m_pIns.IsForceRestart)
        {
            ShowOneOptionItem(OptionItem.Gold);
        }
    }

    public void Invoke_CandyCard()
    {
        if (!Singleton<PowerupLogic>.Instance.IsForcePowerup
        && !FinishPanelLogic.m_pIns.IsForceRestart)
        {
            ShowOneOptionItem(OptionItem.Candy);
        }
    }

    public void Invoke_PackageCard()
    {
        if (!Singleton<PowerupLogic>.Instance.IsForcePowerup
        && !FinishPanelLogic.m_pIns.IsForceRestart)
        {
            RefreshShopPackage();
            ShowOneOptionItem(OptionItem.Package);
        }
    }

    public void RefreshShopPackage()
    {
        // The all-hero package replaces the super-value package only while the super-role activity
        // is active and some hero is still locked; otherwise the super-value one is shown.
        if (ActivityLogic.m_pIns.IsSuperRoleActive() && !GameRunningData.m_pIns.IsAllHeroUnlcok())
        {
            SuperValuePackage.SetActive(false);
            AllHeroPackage.SetActive(true);
        }
        else
        {
            SuperValuePackage.SetActive(true);
            AllHeroPackage.SetActive(false);
        }

        Grid_Obj.GetComponent<UIGrid>().enabled = true;

        // Reads the stored month-package flag directly, whereas OnEnable uses PopPackageLogic's
        // HaveBuyMonthPackage; the package is hidden only when the stored value is 1.
        if(LocalInfoLogic.m_pIns.GetInt("HaveBuyMonthPackage",0)==1)
        {
            MonthPackage.SetActive(false);
        }
        else
        {
            MonthPackage.SetActive(true);
        }
    }

    /// <summary>
    /// Created once on first use through PopPackageLogic.RegistTip and reused afterwards.
    /// </summary>
    FirstBuyGemDoubleTip firstBuyGemDoubleTipObj
    {
        get
        {
            if (null == _firstBuyGemDoubleTipObj)
            {
                _firstBuyGemDoubleTipObj = PopPackageLogic.m_pIns.RegistTip<FirstBuyGemDoubleTip>("FirstBuyGemDoubleTip");
            }

            return _firstBuyGemDoubleTipObj;
        }
    }

    public void SetFirstBuyGemDoubleTipShow(bool _state)
    {
        firstBuyGemDoubleTipObj.Show(_state);
    }

    /// <summary>
    /// Switches tabs by first resetting every tab to unselected and hidden, then marking the one
    /// whose index equals the OptionItem value; the sprite names set here are what the cards and
    /// their buttons display.
    /// </summary>
    public void ShowOneOptionItem(OptionItem option)
    {
        for (int i = 0; i < OptionItems.Length; i++)
        {
            OptionItems[i].SetActive(false);
            OptionNamesPic[i].SetActive(true);
            OptionNamesLabel[i].SetActive(false);
            OptionCards[i].spriteName = "Button_NotSelected";
            optionCardsBtn[i].normalSprite = "Button_NotSelected";
            // Every tab's scroll bar is reset, so switching tabs always starts each list from the
            // same position.
            optionItemsView[i].verticalScrollBar.value = 0f;

        }

        int selectIndex = (int)option;
        OptionItems[selectIndex].SetActive(true);
        OptionNamesPic[selectIndex].SetActive(false);
        OptionNamesLabel[selectIndex].SetActive(true);
        OptionCards[selectIndex].spriteName = "Button_Selected";
        optionCardsBtn[selectIndex].normalSprite = "Button_Selected";
        optionItemsView[selectIndex].verticalScrollBar.value = 0f;
        SoundController.m_pIns.PlaySoundByName("Button");

        // FirstBuyGem defaults to 0, so until it is stored as non-zero the double-gem markers are
        // shown and the ad sprite is the add icon.
        if (LocalInfoLogic.m_pIns.GetInt("FirstBuyGem", 0) == 0)
        {
            // Only selecting the tab at index 2 pops the double-gem tip, and only while the first
            // gem purchase is still pending.
            if (selectIndex == 2)
            {
                firstBuyGemDoubleTipObj.Show(true);
            }
            FirstBuyGemDoubleAd.spriteName = "ICON_Add";

            for (int count = 0; count < ShowFirstDoubleObj.Length; count++)
            {
                ShowFirstDoubleObj[count].SetActive(true);
                HaveBuyFirstDoubleObj[count].SetActive(false);
            }
        }
        else
        {
            FirstBuyGemDoubleAd.spriteName = "AD_New Role";

            for (int count = 0; count < ShowFirstDoubleObj.Length; count++)
            {
                ShowFirstDoubleObj[count].SetActive(false);
                HaveBuyFirstDoubleObj[count].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same gate as the card handlers: ignored during a forced powerup or forced restart.
    /// </summary>
    public void Invoke_AddCoin()
    {
        if (!Singleton<PowerupLogic>.Instance.IsForcePowerup
        && !FinishPanelLogic.m_pIns.IsForceRestart)
        {
            ShowOneOptionItem(OptionItem.Gold);
        }
    }

    public void Invoke_AddCandy()
    {
        if (!Singleton<PowerupLogic>.Instance.IsForcePowerup
        && !FinishPanelLogic.m_pIns.IsForceRestart)
        {
            ShowOneOptionItem(OptionItem.Candy);
        }
    }

    /// <summary>
    /// Disabling the UIScrollView component stops the list from being dragged until ResetScrollBar
    /// re-enables it.
    /// </summary>
    public void BanScrollBar()
    {
        this.ScrollView.enabled = false;
    }

    public void ResetScrollBar()
    {
        this.ScrollView.enabled = true;
    }

    /// <summary>
    /// Removes every handler on the scroll bar's onChange list, including any added elsewhere.
    /// </summary>
    public void ResetScroll()
    {
        scrollbar.onChange.Clear();
    }

    public void CouldUpgradeItemNumber()
    {
        // Zeroing first raises the change event with 0, then each item's check runs against this
        // fresh total.
        Singleton<PowerupLogic>.Instance.CouldUpgradeItemNumbers = 0;

        IBPlaneInShop.WhetherCouldUpgradeItem();
        IBMoreHPInShop.WhetherCouldUpgradeItem();
        IBDashInShop.WhetherCouldUpgradeItem();

        ICPBoxFeverInShop.WhetherCouldUpgradeItem();
        ICPMagnetInShop.WhetherCouldUpgradeItem();
        ICPDashInShop.WhetherCouldUpgradeItem();
        ICPJumpInShop.WhetherCouldUpgradeItem();
        ICPPlaneInShop.WhetherCouldUpgradeItem();
        ICPHealHPInShop.WhetherCouldUpgradeItem();
        ICPLotteryInShop.WhetherCouldUpgradeItem();
    }

    public void UpdateLockPic()
    {
        // The lock is hidden when the tutorial is off or the dialog has reached index 16; for
        // example, with the tutorial on at dialog 15 the lock stays visible.
        if (!TutorialManager.m_pIns.m_Enable || TutorialDialogManager.m_pIns.DialogIndex >= 16)
        {
            LockPic.SetActive(false);
        }
        else
        {
            LockPic.SetActive(true);
        }
    }
    AfterTutorialTip _afterTutorialTip;
    /// <summary>
    /// Loaded once on first use through PopPackageLogic.LoadTip and cached.
    /// </summary>
    AfterTutorialTip afterTutorialTip
    {
        get
        {
            if (null == _afterTutorialTip)
            {
                _afterTutorialTip = PopPackageLogic.m_pIns.LoadTip<AfterTutorialTip>("AfterTutorialTip");
            }
            return _afterTutorialTip;
        }
    }

    public void Invoke_ShowAfterTutorPop()
    {
        // Plays the error sound before showing the tip.
        SoundController.m_pIns.PlaySoundByName("Wrong");

        this.afterTutorialTip.Show(true);
    }

    /// <summary>
    /// Purchase buttons hold no logic: package buys forward to PopPackageLogic, all-hero, coin and
    /// candy buys to PayManager.
    /// </summary>
    public void Invoke_BuyMonthPackageBtn()
    {
        PopPackageLogic.m_pIns.Invoke_BuyMonthPackageBtn();
    }

    public void Invoke_BuyOverValuePackageBtn()
    {
        PopPackageLogic.m_pIns.Invoke_BuyOverValuePackageBtn();
    }

    public void Invoke_BuySuperPackageBtn()
    {
        PopPackageLogic.m_pIns.Invoke_BuySuperPackageBtn();
    }

    public void Invoke_BuyAllHeroPackage()
    {
        PayManager.m_pIns.Invoke_BuyAllHeroPackage();
    }


    #endregion
    public void Invoke_Return()
    {
        // Returns to whichever panel UILogic recorded as the previous one.
        UILogic.m_pIns.BringLastPanelIn();
    }

    public void Invoke_BuyCoin1()
    {
        PayManager.m_pIns.Invoke_BuyCoin1();
    }

    public void Invoke_BuyCoin2()
    {
        PayManager.m_pIns.Invoke_BuyCoin2();
    }

    public void Invoke_BuyCoin3()
    {
        PayManager.m_pIns.Invoke_BuyCoin3();
    }

    public void Invoke_BuyCoin4()
    {
        PayManager.m_pIns.Invoke_BuyCoin4();
    }

    public void Invoke_BuyCandy1()
    {
        PayManager.m_pIns.Invoke_BuyCandy1();
    }

    public void Invoke_BuyCandy2()
    {
        PayManager.m_pIns.Invoke_BuyCandy2();
    }

    public void Invoke_BuyCandy3()
    {
        PayManager.m_pIns.Invoke_BuyCandy3();
    }

    public void Invoke_BuyCandy4()
    {
        PayManager.m_pIns.Invoke_BuyCandy4();
    }
}
