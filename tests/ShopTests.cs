// The shop, packages and purchases: buying through PayManager, PGIAPManager and the phone plug-in's
// stand-in, which answers unpaid; only these tests' own calls set it to answer paid. The packages that pop by
// themselves do so when the server's channel info switches their tips on (ENABLE_IAP_TIP).
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// This class is not IDisposable. Tests that need a server hold a ServerStandIn in a using, and its
/// Dispose stops the server and clears GAME_SERVER.
/// </summary>
public class ShopTests
{
    /// <summary>Each test starts from the same random numbers, so its roads are the same in every run of it.</summary>
    public ShopTests() { UnityEngine.Random.seed = 1; }

    /// <summary>
    /// The float value is truncated to int, so the checks compare against whole-number literals.
    /// </summary>
    static int Currency(CURRENCY_TYPE type) { return (int)GameRunningData.m_pIns.CurrencyInfoMap[type].CurrencyValue; }

    static bool Shown(MonoBehaviour tip) { return tip.gameObject.activeInHierarchy; }

    /// <summary>
    /// This is passed as the edit for ServerStandIn. It turns the package tips on in the state file
    /// before the game connects.
    /// </summary>
    static string PackageTipsOn(string _state) { return _state.Replace("\"ENABLE_IAP_TIP\": \"0\"", "\"ENABLE_IAP_TIP\": \"1\""); }

    /// <summary>A game after its first start (which has the tutorial), on its init panel.</summary>
    static void SecondStart()
    {
        GameSession.Start();
        // Unlike StartGame in the server tests, no frames are played here. Each test plays what it
        // needs.
        GameSession.Start(keepSaves: true);
    }

    [Fact]
    public void BuyingCoinsFailsUnpaidAndGivesThemOnceWhenPaid()
    {
        GameSession.Start();
        int gold = Currency(CURRENCY_TYPE.GOLD);
        GameSession.Play("call InitPanelLogic.Invoke_ShopButton", "call PowerupsPanelLogic.Invoke_BuyCoin2");
        // The buying tip shows as soon as the buy is called, before the plug-in answers.
        Assert.True(Shown(PopPackageLogic.m_pIns.buyingTipObj));
        // The plug-in's answer takes two frames: unpaid, so the buying tip closes and the failure
        // tip shows.
        GameSession.Play("frames 2");
        Assert.False(Shown(PopPackageLogic.m_pIns.buyingTipObj));
        Assert.True(Shown(PopPackageLogic.m_pIns.failureBuyTipObj));
        Assert.Equal(gold, Currency(CURRENCY_TYPE.GOLD));

        AndroidJavaObject.AnswerPaid = true;
        GameSession.Play("call FailureBuyTip.Invoke_CloseFailureBuy", "call PowerupsPanelLogic.Invoke_BuyCoin2", "frames 5");
        Assert.Equal(gold + 18000, Currency(CURRENCY_TYPE.GOLD));
        Assert.True(Shown(PopPackageLogic.m_pIns.successPayTipObj));
        Assert.Equal("金币X18000", PopPackageLogic.m_pIns.successPayTipObj.SuccessIntroduce.text);
        Assert.True(PopPackageLogic.m_pIns.successPayTipObj.Pic_Gold[1].activeSelf);
    }

    [Fact]
    public void TheHostTapsOnlyShownButtonsSoNothingIsGrantedUnpaid()
    {
        GameSession.Start();
        int gold = Currency(CURRENCY_TYPE.GOLD);
        string shown = GameSession.Play("call InitPanelLogic.Invoke_ShopButton", "call PowerupsPanelLogic.Invoke_BuyCoin2",
            "call PGIAPManager.PurchaseSuccess 7", "call PGIAPManager.OnBillingResult SUCCESS;0;7", "call QBLogic.OnQPayJS2Client Gold",
            "call ServerControl.CallBackJava A;B;C;QA", "call PGIAPManager.SMSPurchaseResult SUCCESS;0;7",
            "call PayManager.SuccessBuySuperPackage", "call PayManager.Invoke_BuyCoin2", "call PopPackageLogic.Invoke_CloseMonthPackageToday",
            "call GameRunningData.UpdateGold 50000", "call MonthPackageTodayTip.Invoke_CloseMonthPackageToday", "frames 5");
        // Ten calls follow BuyCoin2. The MonthPackageTodayTip call has no live component, and the
        // other nine are refused with " is no button". Splitting on that phrase gives one piece
        // more than its count, hence the minus one.
        Assert.Equal(9, shown.Split(" is no button").Length - 1);
        Assert.Contains("no live component for MonthPackageTodayTip", shown);   // its tip is not shown
        Assert.True(Shown(PopPackageLogic.m_pIns.failureBuyTipObj));
        Assert.Equal(gold, Currency(CURRENCY_TYPE.GOLD));

        // The package tab's button, which the game's code also calls; its buy buttons answer unpaid.
        GameSession.Play("call FailureBuyTip.Invoke_CloseFailureBuy", "call PowerupsPanelLogic.Invoke_PackageCard",
            "call PowerupsPanelLogic.Invoke_BuySuperPackageBtn", "frames 5");
        Assert.True(PowerupsPanelLogic.m_pIns.OptionItems[(int)OptionItem.Package].activeSelf);
        Assert.True(Shown(PopPackageLogic.m_pIns.failureBuyTipObj));
        Assert.Equal(gold, Currency(CURRENCY_TYPE.GOLD));
    }

    [Fact]
    public void TheSuperPackageOpensOnTheWayToPKAndItsBuyButtonBuysIt()
    {
        using ServerStandIn server = new ServerStandIn(PackageTipsOn);
        GameSession.Start();
        // The 30 frames let the channel info with the package tips switched on arrive before
        // ShowPK, which pops the tip on the way to PK.
        GameSession.Play("frames 30", "call InitPanelLogic.Invoke_ShowPK", "frames 5");
        SuperPackageTip tip = UnityEngine.Object.FindObjectOfType<SuperPackageTip>();   // popped by the game
        Assert.True(Shown(tip));
        int gold = Currency(CURRENCY_TYPE.GOLD);
        // The first buy is unpaid and gives nothing.
        GameSession.Play("call SuperPackageTip.Invoke_BuySuperPackage", "frames 2");
        Assert.True(Shown(PopPackageLogic.m_pIns.failureBuyTipObj));
        Assert.Equal(gold, Currency(CURRENCY_TYPE.GOLD));

        AndroidJavaObject.AnswerPaid = true;
        GameSession.Play("call SuperPackageTip.Invoke_BuySuperPackage", "frames 2");
        Assert.Equal(gold + 45000, Currency(CURRENCY_TYPE.GOLD));
        Assert.True(tip.SuperPackageGet[1].activeSelf);
        // The purchase is also written to the local save as a flag.
        Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("HaveBuySuperPackageOnce", 0));
        GameSession.Play("call SuperPackageTip.Invoke_CloseSuperPackage");
        Assert.False(Shown(tip));
    }

    [Fact]
    public void AddCoinAndAddCandyOpenTheShopOnTheirTabs()
    {
        SecondStart();
        // The first tap opens the daily log, which is closed before the second tap reaches the
        // character panel.
        GameSession.Play("call InitPanelLogic.Invoke_CharacterPanel", "call DailyLogPanel.Invoke_CloseDailyLog", "call InitPanelLogic.Invoke_CharacterPanel",
            "call CharacterPanelLogic.Invoke_AddCoin", "frames 5");
        Assert.Equal(PANEL_NAME.POWERUPS_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.True(PowerupsPanelLogic.m_pIns.OptionItems[(int)OptionItem.Gold].activeSelf);
        GameSession.Play("call PowerupsPanelLogic.Invoke_AddCandy");
        Assert.True(PowerupsPanelLogic.m_pIns.OptionItems[(int)OptionItem.Candy].activeSelf);
        Assert.False(PowerupsPanelLogic.m_pIns.OptionItems[(int)OptionItem.Gold].activeSelf);
        // The candy tab brings the tip for a doubled first gem purchase. The candy test checks
        // that doubling.
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<FirstBuyGemDoubleTip>());
        GameSession.Play("call PowerupsPanelLogic.Invoke_Return", "frames 5");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
    }

    [Fact]
    public void TooLittleGoldOffersTheSmallestCoinPackThatCoversIt()
    {
        GameSession.Start();
        // A fresh save has too little gold for the magnet upgrade, so the game asks for more
        // coins.
        GameSession.Play("call InitPanelLogic.Invoke_ShopButton", "call PowerupsPanelLogic.Invoke_UpgradICPMagnet");
        NeedMoreCoinCandyTip tip = PopPackageLogic.m_pIns.needMoreCoinCandyTipObj;
        Assert.True(Shown(tip));
        Assert.Equal("3000", tip.NeedNumber.text);
        GameSession.Play("call NeedMoreCoinCandyTip.Invoke_GetMoreCoinCandyNO", "frames 2");
        Assert.False(Shown(tip));

        AndroidJavaObject.AnswerPaid = true;
        // Gold ends at exactly 3000. A first start has 0 gold (the month pass test shows the
        // same), so the pack's coins arrived and nothing went to the magnet.
        GameSession.Play("call PowerupsPanelLogic.Invoke_UpgradICPMagnet", "call NeedMoreCoinCandyTip.Invoke_GetMoreCoinCandyYES", "frames 2");
        Assert.Equal(3000, Currency(CURRENCY_TYPE.GOLD));

        // Past the biggest pack, the 45000 coins sold at 4 yuan.
        PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(CURRENCY_TYPE.GOLD, 50000);
        // 50000 is more than every pack, so the biggest pack is offered.
        Assert.Equal("45000", tip.NeedNumber.text);
        Assert.Equal("￥4.00", tip.text_Money.text);
    }

    [Fact]
    public void OnlyTheFirstCandyPurchaseIsDoubled()
    {
        GameSession.Start();
        AndroidJavaObject.AnswerPaid = true;
        GameSession.Play("call InitPanelLogic.Invoke_ShopButton", "call PowerupsPanelLogic.Invoke_BuyCandy1", "frames 2", "call SuccessPayTip.Invoke_CloseSuccessBuy",
            "call PowerupsPanelLogic.Invoke_BuyCandy1", "frames 2");
        // The first pack of 10 is doubled to 20, and the second gives 10: 20 + 10 = 30.
        Assert.Equal(30, Currency(CURRENCY_TYPE.GEM));
        // The second purchase's message shows the plain 10.
        Assert.Equal("棒棒糖X10", PopPackageLogic.m_pIns.successPayTipObj.SuccessIntroduce.text);
    }

    [Fact]
    public void TheMonthPassIsBoughtOnceAndPaysOutAtEachDailyClaim()
    {
        GameSession.Start();
        AndroidJavaObject.AnswerPaid = true;
        GameSession.Play("call InitPanelLogic.Invoke_ShopButton", "call PowerupsPanelLogic.Invoke_BuyMonthPackageBtn", "frames 2");
        // The month pass pays nothing until its daily tip is closed: gold is still 0.
        Assert.True(Shown(PopPackageLogic.m_pIns.monthPackageTodayTipObj));
        Assert.Equal(0, Currency(CURRENCY_TYPE.GOLD));
        GameSession.Play("call MonthPackageTodayTip.Invoke_CloseMonthPackageToday");
        Assert.Equal(30000, Currency(CURRENCY_TYPE.GOLD));
        Assert.Equal(100, Currency(CURRENCY_TYPE.GEM));
        // The claim moves the saved day count from its default of 1 to 2.
        Assert.Equal(2, LocalInfoLogic.m_pIns.GetInt("GetMonthPackageallDay", 1));

        // Buying the pass again shows no buying tip, so it can be bought only once.
        GameSession.Play("call PowerupsPanelLogic.Invoke_BuyMonthPackageBtn");
        Assert.False(Shown(PopPackageLogic.m_pIns.buyingTipObj));
    }

    [Fact]
    public void FinishedRunsOfferTheFreePackageThenTheSpecialOffer()
    {
        using ServerStandIn server = new ServerStandIn(PackageTipsOn);
        SecondStart();
        // The character button brings the all-hero package that the switch allows (and, first, the day's log): back closes them.
        GameSession.Play("call InitPanelLogic.Invoke_CharacterPanel", "frames 5", "key Escape", "frames 5", "key Escape", "frames 5",
            "call InitPanelLogic.Invoke_CharacterPanel", "frames 5", "key Escape", "click UI Root/PopPackage/startBtnPrefab(Clone)", "frames 5");
        HeroesAndItemsTests.RunToItsEnd();
        // The end of the finish panel's last animation (the total score's effect) pops the package.
        GameSession.Play("frames 300", "call FinishPanelLogic.Invoke_FinishPanelClickPackage");
        // The save counts one finished game.
        Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("TimesOfPlayGame", 0));
        FreePackageTip free = UnityEngine.Object.FindObjectOfType<FreePackageTip>();
        Assert.True(Shown(free));
        GameSession.Play("call FreePackageTip.Invoke_BuyFreePackage");
        // The free package gives one IPDash.
        Assert.Equal(1, ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IPDash));
        Assert.True(free.FreePackageGet[1].activeSelf);
        GameSession.Play("call FreePackageTip.Invoke_CloseFreePackage");
        Assert.False(Shown(free));
        Assert.True(free.FreePackageGet[0].activeSelf);

        // A restart starts a second run, which is then ended by force through a death.
        GameSession.Play("call FinishPanelLogic.Invoke_RestartGame", "frames 90");
        GameUIController.m_pIns.EnterDeath(DEATH_TYPE.BLOCK);
        GameSession.Play("frames 30");
        MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();   // the revive refused
        // After this second finished run, the special offer pops instead of the free package.
        GameSession.Play("frames 300", "call FinishPanelLogic.Invoke_FinishPanelClickPackage");
        Assert.True(Shown(UnityEngine.Object.FindObjectOfType<SpecialOfferPackageTip>()));
    }
}
