/*
 * Routes every shop, package, revive and upgrade button to either an immediate reward (when
 * debugMode is on) or a store purchase through PGIAPManager.BuyItemTrigger, whose success or
 * failure callback then updates game data and UI. Rewards come from two tables keyed by PayType:
 * ShopItemMap holds one currency amount per product, and PurchaseConfigMap holds bundles of coins,
 * gems and item counts. The AcceptPurchaseItem overloads resolve a PayType to its table entry and
 * then to single (id, amount) pairs that become gold, gems or items. A first gem purchase is
 * doubled, which is tracked through the "FirstBuyGem" local key and purchaseSuccess. The component
 * also listens to video-ad events to grant a revive.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew.ItemLogic;

/// <summary>
/// Static lookup of display text for some coin products, pairing each PayType with a price string
/// and a reward description.
/// </summary>
public class PayInsetDesc
{
    /// <summary>
    /// The four entries share the same price and text strings; the amounts actually credited come
    /// from ShopItemMap, not from this map.
    /// </summary>
    public static IDictionary<PayType, PayDesc> RoleUnlockWhereMap = new Dictionary<PayType, PayDesc>{
        { PayType.Item6 , new PayDesc("2.00", "获得金币*3000") },
        { PayType.Item7 , new PayDesc("2.00", "获得金币*3000") },
        { PayType.Item8 , new PayDesc("2.00", "获得金币*3000") },
        { PayType.Item22, new PayDesc("2.00", "获得金币*3000") }
    };
}

/// <summary>
/// Holds a price string and a reward text in private fields; the constructor is the only place in
/// this class that sets them.
/// </summary>
public class PayDesc
{
    private string Price;
    private string Acquire;

    public PayDesc(string _pri, string _acq)
    {
        Price = _pri;
        Acquire = _acq;
    }
}

/// <summary>
/// Scene singleton reached by other scripts through m_pIns; its public Invoke_ methods are the
/// entry points for purchase buttons.
/// </summary>
public class PayManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null until this component has awoken; if several instances
    /// awaken, the last one wins.
    /// </summary>
    public static PayManager m_pIns;
    /// <summary>
    /// Set to true by callbackPurchaseCurrencySuccess before crediting, and read together with the
    /// "FirstBuyGem" key to decide gem doubling; nothing in this class sets it back to false.
    /// </summary>
    public bool purchaseSuccess = false;

    /// <summary>
    /// Bundle contents per PayType; each inner key is CoinID, GemID or an ItemType id, and each
    /// value is the amount granted. Item ids must differ from 10000 and 20000, because
    /// AcceptPurchaseItem tests for coins and gems first.
    /// </summary>
    public readonly IDictionary<PayType, IDictionary<int, int>> PurchaseConfigMap = new Dictionary<PayType, IDictionary<int, int>>{
          {PayType.Item1, new Dictionary<int, int>{{ItemType.IPDash,1},{ItemType.IPShield,1}}},

          {PayType.Item2, new Dictionary<int, int>{{CoinID,800}, 
                                                   {ItemType.IPDash,1},
                                                   {ItemType.IPHealHP,1},
                                                   {ItemType.IPShield,1}}},

          {PayType.Item3, new Dictionary<int, int>{{CoinID,8000},{GemID,15}, 
                                                   {ItemType.IBDash,1},
                                                   {ItemType.IBMoreHP,1},
                                                   {ItemType.IBPlane,1}}},

          {PayType.Item4, new Dictionary<int, int>{{CoinID,45000},{GemID,80}, 
                                                   {ItemType.IPDash,3},
                                                   {ItemType.IPHealHP,3},
                                                   {ItemType.IPShield,3}}},
                                                   
          {PayType.Item5, new Dictionary<int, int>{{CoinID,30000},{GemID,100}}},

          {PayType.Item12, new Dictionary<int, int>{{CoinID,1000}, 
                                            {ItemType.IBDash,1},
                                            {ItemType.IBMoreHP,1},
                                            {ItemType.IBPlane,1}}},

          {PayType.Item18, new Dictionary<int, int>{{CoinID,45000},{GemID,80}, 
                                            {ItemType.IPDash,3},
                                            {ItemType.IPHealHP,3},
                                            {ItemType.IPShield,3}}},

          {PayType.Item20, new Dictionary<int, int>{{CoinID,3000}, 
                                            {ItemType.IBDash,2},
                                            {ItemType.IBMoreHP,2},
                                            {ItemType.IBPlane,2}}},
          {PayType.Item21, new Dictionary<int, int>{{CoinID,30000},{GemID,100}}},
    };

    /// <summary>
    /// Static, so these are set before either instance table is built, even though they appear
    /// below PurchaseConfigMap.
    /// </summary>
    public static readonly int CoinID = 10000;
    public static readonly int GemID = 20000;
    /// <summary>
    /// Single-currency products: Key is CoinID or GemID and Value is the amount.
    /// AcceptPurchaseItem(PayType) looks here before PurchaseConfigMap, so a PayType found in both
    /// tables would use this entry.
    /// </summary>
    public readonly IDictionary<PayType, KeyValuePair<int, int>> ShopItemMap = new Dictionary<PayType, KeyValuePair<int, int>>{
          {PayType.Item6, new KeyValuePair<int, int>(CoinID,3000)},
            {PayType.Item7, new KeyValuePair<int, int>(CoinID,18000)},
            {PayType.Item8, new KeyValuePair<int, int>(CoinID,45000)},
            {PayType.Item9, new KeyValuePair<int, int>(GemID,10)},
            {PayType.Item10, new KeyValuePair<int, int>(GemID,50)},
            {PayType.Item11, new KeyValuePair<int, int>(GemID,150)},
            {PayType.Item16, new KeyValuePair<int, int>(CoinID,45000)},
            {PayType.Item17, new KeyValuePair<int, int>(GemID,150)},
            {PayType.Item22, new KeyValuePair<int, int>(CoinID,80000)},
            {PayType.Item23, new KeyValuePair<int, int>(GemID,240)},
            {PayType.Item30, new KeyValuePair<int, int>(GemID,300)},
            {PayType.Item24, new KeyValuePair<int, int>(CoinID,264000)},
            {PayType.Item25, new KeyValuePair<int, int>(CoinID,400000)},
            {PayType.Item26, new KeyValuePair<int, int>(CoinID,1350000)},
            {PayType.Item27, new KeyValuePair<int, int>(GemID,888)},
            {PayType.Item28, new KeyValuePair<int, int>(GemID,1980)},
            {PayType.Item29, new KeyValuePair<int, int>(GemID,6480)},
    };

    /// <summary>
    /// Inspector switch; when true, most Invoke_ methods grant rewards at once and never open the
    /// store.
    /// </summary>
    [SerializeField]
    private bool debugMode = false;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Has no debugMode branch and no store call: the Item1 bundle is granted directly.
    /// </summary>
    public void Invoke_BuyFreePackage()
    {
        SuccessBuyFreePackage();
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    /// <summary>
    /// Unlike the other package buttons, its store path plays no "Button" sound.
    /// </summary>
    public void Invoke_BuySpecialOfferPackage()
    {
        if( debugMode )
        {
            SuccessBuySpecialOfferPackage();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }else{
            callPluginPurchase(PayType.Item2);
        }
    }

    public void Invoke_BuyOverValuePackage()
    {
        if( debugMode )
        {
            SuccessBuyOverValuePackage();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }else{
            SoundController.m_pIns.PlaySoundByName("Button");
            callPluginPurchase(PayType.Item3);
        }
    }

    public void Invoke_BuySuperPackage()
    {
        if( debugMode )
        {
            SuccessBuySuperPackage();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }else{
            SoundController.m_pIns.PlaySoundByName("Button");
            callPluginPurchase(PayType.Item4);
        }
    }

    public void Invoke_BuyMonthPackage()
    {
        if( debugMode )
        {
            SuccessBuyMonthPackage();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }else{
            SoundController.m_pIns.PlaySoundByName("Button");
            callPluginPurchase(PayType.Item5);
        }
    }

    /// <summary>
    /// Credits the Item1 bundle through PurchaseConfigMap, which also re-runs
    /// MainPanelLogic.surplusNumberInit, before the panels react.
    /// </summary>
    public void SuccessBuyFreePackage()
    {
        AcceptPurchaseItem(PayType.Item1);
        FinishPanelLogic.m_pIns.HidePackage();
        PopPackageLogic.m_pIns.GetFreePackage();
    }

    public void SuccessBuySpecialOfferPackage()
    {
        AcceptPurchaseItem(PayType.Item2);
        PopPackageLogic.m_pIns.GetSpecialOfferPackage();
    }

    public void SuccessBuyOverValuePackage()
    {
        AcceptPurchaseItem(PayType.Item3);
        PopPackageLogic.m_pIns.GetOverValuePackage();
    }

    public void SuccessBuySuperPackage()
    {
        AcceptPurchaseItem(PayType.Item4);
        PopPackageLogic.m_pIns.GetSuperPackage();
    }

    /// <summary>
    /// Unlike the other package handlers, it does not call AcceptPurchaseItem, so the Item5 entry
    /// in PurchaseConfigMap is not credited here.
    /// </summary>
    public void SuccessBuyMonthPackage()
    {
        PopPackageLogic.m_pIns.GetMonthPackage();
    }

    /// <summary>
    /// Each Coin and Candy button maps to a ShopItemMap key; purchaseCurrency decides whether to go
    /// through the store or grant at once.
    /// </summary>
    public void Invoke_BuyCoin1()
    {
        purchaseCurrency(PayType.Item6);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCoin2()
    {
        purchaseCurrency(PayType.Item7);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCoin3()
    {
        purchaseCurrency(PayType.Item8);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCoin4()
    {
        purchaseCurrency(PayType.Item22);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCoin5()
    {
        purchaseCurrency(PayType.Item24);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCoin6()
    {
        purchaseCurrency(PayType.Item25);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCoin7()
    {
        purchaseCurrency(PayType.Item26);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy1()
    {
        purchaseCurrency(PayType.Item9);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy2()
    {
        purchaseCurrency(PayType.Item10);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy3()
    {
        purchaseCurrency(PayType.Item11);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy4()
    {
        purchaseCurrency(PayType.Item23);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy5()
    {
        purchaseCurrency(PayType.Item27);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy6()
    {
        purchaseCurrency(PayType.Item28);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy7()
    {
        purchaseCurrency(PayType.Item29);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCoin34360()
    {
        purchaseCurrency(PayType.Item16);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy34360()
    {
        purchaseCurrency(PayType.Item17);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuySuperPackage4360()
    {
        if( debugMode )
        {
            SuccessBuySuperPackage();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }else{
            SoundController.m_pIns.PlaySoundByName("Button");
            callPluginPurchase(PayType.Item18);
        }
    }

    /// <summary>
    /// Shared path for currency buttons: in debug mode it runs the same success handler the store
    /// callback would reach.
    /// </summary>
    private void purchaseCurrency(PayType _payType)
    {
        if( debugMode )
        {
            callbackPurchaseCurrencySuccess(_payType);
        }else{
            callPluginPurchase(_payType);
        }
    }

    /// <summary>
    /// Credits a ShopItemMap product and shows the success popup; it relies on _payType being a
    /// ShopItemMap key, and every caller in this class passes one.
    /// </summary>
    private void callbackPurchaseCurrencySuccess(PayType _payType)
    {
        // Must be set before AcceptPurchaseItem, because the gem branch there doubles only when
        // this is true.
        purchaseSuccess = true;
        // Runs while "FirstBuyGem" is still 0, so the credited amount and the displayed _quantity
        // are both doubled on a first gem purchase. Example: for Item9 (10 gems), the first
        // purchase credits 20 and shows 20, and later purchases credit and show 10.
        AcceptPurchaseItem(_payType);
        int _tType = ShopItemMap[_payType].Key;
        CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
        if( _tType == CoinID ) 
        {
            PopPackageLogic.m_pIns.ShowSuccessBuy(CURRENCY_TYPE.GOLD,ShopItemMap[_payType].Value,_payType);
        }else if( _tType == GemID ) {
            int _quantity = ShopItemMap[_payType].Value;
            // The flag is written only after crediting; writing it earlier would make
            // AcceptPurchaseItem credit the undoubled amount while the popup still showed the
            // doubled one.
            if( LocalInfoLogic.m_pIns.GetInt("FirstBuyGem",0) == 0 && purchaseSuccess)
            {
                LocalInfoLogic.m_pIns.SetInt("FirstBuyGem",1);
                _quantity *= 2;
                // Refreshes the Candy option only when the powerups panel is the one currently
                // open.
                if( UILogic.m_pIns.CurPanelName == PANEL_NAME.POWERUPS_PANEL ) 
                {
                    PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
                }
            }
            PopPackageLogic.m_pIns.ShowSuccessBuy(CURRENCY_TYPE.GEM,_quantity,_payType);
        }else{
            // Reached only if a ShopItemMap entry uses a key other than CoinID or GemID; nothing
            // is displayed, but the item was already credited above.
            Debug.LogError("_payType = "+_payType+"\t\ttType = "+_tType);
        }
        SoundController.m_pIns.PlaySoundByName("GetProp");
        PowerupsPanelLogic.m_pIns.CouldUpgradeItemNumber();
    }
    
    /// <summary>
    /// Acts only while UnLockCharacterWin.buyRoleIAP is set: it re-enters that window for
    /// curBuyRoleIndex, then clears the flag so a later call does nothing.
    /// </summary>
    public void ShowBuyRoleSuccess()
    {
        Debug.LogError("ShowBuyRoleSuccess..");
        if( UnLockCharacterWin.m_pInstance.buyRoleIAP )
        {
            UnLockCharacterWin.m_pInstance.OnEnter(UnLockCharacterWin.m_pInstance.curBuyRoleIndex);
            UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
        }
    }
    
    /// <summary>
    /// Success callback handed to BuyItemTrigger. payItem.index is cast back to PayType, the same
    /// int that callPluginPurchase sent. The two optional actions are used only for Item21.
    /// </summary>
    private void callback_purchase_success(PayItem payItem,Action _callBack = null,Action _callBack4Pop = null)
    {
        // Hides the "buying" popup that callPluginPurchase showed before starting the purchase.
        PopPackageLogic.m_pIns.buyingTipObj.gameObject.SetActive(false);
        // Currency products route to callbackPurchaseCurrencySuccess; bundles use
        // AcceptPurchaseItem plus a popup; revive and upgrade products trigger their game action
        // directly.
        switch ((PayType)payItem.index) {
            case PayType.Item1:
                AcceptPurchaseItem(PayType.Item1);
                PopPackageLogic.m_pIns.GetFreePackage();
                FinishPanelLogic.m_pIns.HidePackage();
                break;
                
             case PayType.Item2:
                AcceptPurchaseItem(PayType.Item2);
                PopPackageLogic.m_pIns.GetSpecialOfferPackage();
                FinishPanelLogic.m_pIns.HidePackage();
                break;
                
            case PayType.Item3:
                AcceptPurchaseItem(PayType.Item3);
                PopPackageLogic.m_pIns.GetOverValuePackage();
                FinishPanelLogic.m_pIns.HidePackage();
                break;
                
            case PayType.Item4:
                AcceptPurchaseItem(PayType.Item4);
                PopPackageLogic.m_pIns.GetSuperPackage();
                break;
                
            // Item5 and Item20 only open the month package popup; their PurchaseConfigMap entries
            // are not passed to AcceptPurchaseItem in this switch.
            case PayType.Item5:
                PopPackageLogic.m_pIns.GetMonthPackage();
                break;

            case PayType.Item6: 
                callbackPurchaseCurrencySuccess(PayType.Item6);
                break;

            case PayType.Item7: 
                callbackPurchaseCurrencySuccess(PayType.Item7);
                break;

            case PayType.Item8: 
                callbackPurchaseCurrencySuccess(PayType.Item8);
                break;

            case PayType.Item9: 
                callbackPurchaseCurrencySuccess(PayType.Item9);
                break;

            case PayType.Item10: 
                callbackPurchaseCurrencySuccess(PayType.Item10);
                break;

            case PayType.Item11: 
                callbackPurchaseCurrencySuccess(PayType.Item11);
                break;

            case PayType.Item12:
                AcceptPurchaseItem(PayType.Item12);
                CharacterPanelLogic.m_pIns.BuyIconFaceSuccess();
                FinishPanelLogic.m_pIns.HidePackage();
                break;

            // Item13 and Item14 are the paid forms of the normal and super revive started by
            // Invoke_BuyRevive and Invoke_BuySuperRevive.
            case PayType.Item13:
                MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
                break;

            case PayType.Item14:
                MainPanelLogic.m_pIns.Invoke_ResurrectYesSuper();
                break;

            case PayType.Item15://upgrade all
                GameRunningData.m_pIns.UpgradeAllByOneClickSuccess();
                break;
                
            case PayType.Item16: 
                callbackPurchaseCurrencySuccess(PayType.Item16);
                break;

            case PayType.Item17: 
                callbackPurchaseCurrencySuccess(PayType.Item17);
                break;

            case PayType.Item18:
                AcceptPurchaseItem(PayType.Item18);
                PopPackageLogic.m_pIns.GetSuperPackage();
                break;

            case PayType.Item19:
                AcceptPurchaseItem(PayType.Item19);
                CharacterPanelLogic.m_pIns.BuyIconFaceSuccess();
                FinishPanelLogic.m_pIns.HidePackage();
                break;

            case PayType.Item20:
                PopPackageLogic.m_pIns.GetMonthPackage();
                break;

            // Unlocks every hero instead of crediting the Item21 bundle; the refresh action runs
            // immediately, while _callBack4Pop is stored on the popup for that popup to use later.
            case PayType.Item21:
                GameRunningData.m_pIns.UnlockAllHero();
                PopPackageLogic.m_pIns.GetAllHeroPackage();
                FinishPanelLogic.m_pIns.HidePackage();
                CharacterPanelLogic.m_pIns.RefreshBtnStateForAllHeroPackage();
                PopPackageLogic.m_pIns.callBack = _callBack4Pop;
                if( null != _callBack ) {
                    _callBack(); //刷新右下角的数字
                }
                break;
                
            case PayType.Item22: 
                callbackPurchaseCurrencySuccess(PayType.Item22);
                break;

            case PayType.Item23: 
                callbackPurchaseCurrencySuccess(PayType.Item23);
                break;

            case PayType.Item24: 
                callbackPurchaseCurrencySuccess(PayType.Item24);
                break;

            case PayType.Item25: 
                callbackPurchaseCurrencySuccess(PayType.Item25);
                break;

            case PayType.Item26: 
                callbackPurchaseCurrencySuccess(PayType.Item26);
                break;

            case PayType.Item27: 
                callbackPurchaseCurrencySuccess(PayType.Item27);
                break;

            case PayType.Item28: 
                callbackPurchaseCurrencySuccess(PayType.Item28);
                break;
            
            case PayType.Item29: 
                callbackPurchaseCurrencySuccess(PayType.Item29);
                break;
            case PayType.Item30: 
                callbackPurchaseCurrencySuccess(PayType.Item30);
                break;

            // Unknown indexes are ignored without logging, but the upgrade counter below still
            // refreshes.
            default: 
                {
                    break;
                }
        }
        // Runs after every case, so the powerups badge reflects any gold, gems or items just
        // credited.
        PowerupsPanelLogic.m_pIns.CouldUpgradeItemNumber();
    }

    /// <summary>
    /// Failure callback: hides the buying popup, shows the failure tip and clears the
    /// pending-purchase flags that other windows keep.
    /// </summary>
    private void callback_purchase_failed(PayItem payItem,Action _callBack = null,Action _callBack4Pop = null)
    { 
        Debug.LogError("---------callback_purchase_failed..");
        PopPackageLogic.m_pIns.buyingTipObj.gameObject.SetActive(false);
        PopPackageLogic.m_pIns.failureBuyTipObj.Show();
        // Clearing buyRoleIAP means a later ShowBuyRoleSuccess call will not reopen the unlock
        // window for this failed attempt.
        UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
        Singleton<QuestionLogic>.Instance.BuyQuesChance = false;
        SuitCharacterPanel.m_pInstance.BuyForRole = false;
        SuitCharacterPanel.m_pInstance.PurchaseBothRoleAndCloth = false;
    }
    
    /// <summary>
    /// Public entry to the store for any PayType; the result arrives only through the two
    /// callbacks, never as a return value.
    /// </summary>
    public void callPluginPurchase(PayType _payType)
    {
        // Shown before BuyItemTrigger so that a callback which fires straight away still finds the
        // popup there to hide.
        PopPackageLogic.m_pIns.buyingTipObj.ShowBuyingPop();
        PGIAPManager.sharedInstance.BuyItemTrigger((int)_payType,callback_purchase_success,callback_purchase_failed);
    }

    /// <summary>
    /// Resolves a PayType to its reward table; a PayType found in neither table is only logged and
    /// nothing is granted.
    /// </summary>
    public void AcceptPurchaseItem(PayType _payType)
    {
        if( ShopItemMap.ContainsKey(_payType) )
        {
            AcceptPurchaseItem(ShopItemMap[_payType]);
        }else if( PurchaseConfigMap.ContainsKey(_payType) ) {
            AcceptPurchaseItem(PurchaseConfigMap[_payType]);
            // Called only for bundles, after all their pairs have been credited.
            MainPanelLogic.m_pIns.surplusNumberInit();
        }else{
            Debug.LogError("_payType = "+_payType);
        }
    }

    /// <summary>
    /// Credits one (id, amount) pair: CoinID adds gold, GemID adds gems, and any other id is
    /// granted as an item only if ItemType.GetNameByType returns a non-empty name for it.
    /// </summary>
    public void AcceptPurchaseItem(KeyValuePair<int, int> _pair)
    {
        if(_pair.Key == CoinID ) {
            GameRunningData.m_pIns.UpdateGold(_pair.Value);
        }else if ( _pair.Key == GemID ){
            // This doubling also applies to gems inside bundles whenever the flag is 0 and
            // purchaseSuccess is already true, but only callbackPurchaseCurrencySuccess sets the
            // flag to 1.
            if( LocalInfoLogic.m_pIns.GetInt("FirstBuyGem",0) == 0 && purchaseSuccess)
            {
                GameRunningData.m_pIns.UpdateGem(_pair.Value * 2);              
            }
            else
            {
                GameRunningData.m_pIns.UpdateGem(_pair.Value);
            }
        }else if (!ItemType.GetNameByType(_pair.Key).Equals(string.Empty)) {
            ItemClassManager.m_pIns.GetItem(_pair.Key,_pair.Value,false);
        }else{
            Debug.LogError("_pair = "+_pair);
        }
    }
    
    /// <summary>
    /// Credits each pair of a bundle in turn through the single-pair overload.
    /// </summary>
    public void AcceptPurchaseItem(IDictionary<int, int> _map)
    {
        foreach ( var _pair in _map ) 
        {
            AcceptPurchaseItem(_pair);
        }
    }
    
    public void Invoke_BuyIronMan()
    {
        if( debugMode )
        {
            SuccessBuyIronMan();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }else{
            callPluginPurchase(PayType.Item12);
        }
    }

    public void SuccessBuyIronMan()
    {
        AcceptPurchaseItem(PayType.Item12);
        CharacterPanelLogic.m_pIns.BuyIconFaceSuccess();
    }

    /// <summary>
    /// Always goes through the store; there is no debugMode branch.
    /// </summary>
    public void Invoke_BuyDisIronMan()
    {
        callPluginPurchase(PayType.Item19);
    }

    public void Invoke_BuyDisMonth()
    {
        if( debugMode )
        {
            SuccessBuyMonthPackage();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }else{
            callPluginPurchase(PayType.Item20);
            SoundController.m_pIns.PlaySoundByName("Button");
        }
    }

    /// <summary>
    /// Always goes through the store; success is handled by the Item21 case, which unlocks all
    /// heroes.
    /// </summary>
    public void Invoke_BuyAllHeroPackage()
    {
        callPluginPurchase(PayType.Item21);
    }
 
    //Normal Resurrect
    public void Invoke_BuyRevive()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        // Tutorial and debug revives are free and also clear IsTutorialRevive. Otherwise
        // "ReviveAnswerChance" (1 when unset) sends the player to the question panel, and only
        // when it is not 1 is the Item13 purchase started.
        if( debugMode || TutorialManager.m_pIns.m_Enable || GameUIController.m_pIns.IsTutorialRevive)
        {
            MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
            GameUIController.m_pIns.IsTutorialRevive = false;
        }else {
            if( LocalInfoLogic.m_pIns.GetInt("ReviveAnswerChance",1) == 1 )
            {
                PreWarAnswerPanelLogic.m_pInstance.ReviveOnEnter();
            }else{
                callPluginPurchase(PayType.Item13);
            }
        }
    }

    //super Resurrect
    public void Invoke_BuySuperRevive()
    {
        // Returns before the button sound, so the button is silent and does nothing during the
        // tutorial.
        if( TutorialManager.m_pIns.m_Enable )
            return;
        
        SoundController.m_pIns.PlaySoundByName("Button");
        if( debugMode )
        {
            MainPanelLogic.m_pIns.Invoke_ResurrectYesSuper();
        }else {
            callPluginPurchase(PayType.Item14);
        }
    }

    /// <summary>
    /// In debug mode it upgrades directly and returns; otherwise success arrives through the Item15
    /// case of callback_purchase_success.
    /// </summary>
    public void Invoke_UpgradeAllByOneClick()
    {
        if( debugMode )
        {
            GameRunningData.m_pIns.UpgradeAllByOneClickSuccess();
            return;
        }
        callPluginPurchase(PayType.Item15);
    }
    
    //Video Start
    private void PlayVideoComplete()
    {
        // Handler for YouMiManager's video-complete event: it grants a normal revive and records
        // it in GameRunningData.ReadVideoRevive.
        MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
        GameRunningData.m_pIns.ReadVideoRevive = 1;
    }
    
    private void PlayVideoFail()
    {
        Debug.LogError("PlayVideoFail!");
    }
    
    /// <summary>
    /// The YouMiManager events are static, so they are subscribed on enable and removed on disable
    /// to keep a disabled or destroyed instance from being called.
    /// </summary>
    void OnEnable()
    {
        YouMiManager.OnPlayVideoComplete += PlayVideoComplete;
        YouMiManager.OnPlayVideoFail += PlayVideoFail;
    }
    
    void OnDisable()
    {
        YouMiManager.OnPlayVideoComplete -= PlayVideoComplete;
        YouMiManager.OnPlayVideoFail -= PlayVideoFail;
    }
    
}
