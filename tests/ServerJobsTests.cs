// The jobs that talk to the game's server: mail, redeem codes, rank, the lantern shop and its activity,
// sharing, server time and the version check, played from the game's start through the host with the server
// stand-in (stubs/GameServer) running on a free port with a fresh state file, and offline with it stopped.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test and calls Dispose after it, so a server started by one
/// test is stopped before the next test runs.
/// </summary>
public class ServerJobsTests : IDisposable
{
    /// <summary>Each test starts from the same random numbers, so its roads are the same in every run of it.</summary>
    public ServerJobsTests() { UnityEngine.Random.seed = 1; }

    /// <summary>
    /// This stays null in tests that go offline or never start a server, and Dispose checks for
    /// that.
    /// </summary>
    ServerStandIn m_Server;

    static PANEL_NAME Panel { get { return UILogic.m_pIns.CurPanelName; } }

    /// <summary>
    /// The value is a float, so asserts such as gold + 1000 compare whole-number sums exactly.
    /// </summary>
    static float Currency(CURRENCY_TYPE _type) { return GameRunningData.m_pIns.CurrencyInfoMap[_type].CurrencyValue; }

    /// <summary>
    /// This is false both when no object has the path and when the object or a parent is inactive.
    /// So an Assert.False passes for a tip that was never made as well as for one that was hidden.
    /// </summary>
    static bool Shown(string _path) { GameObject go = GameObject.Find(_path); return go != null && go.activeInHierarchy; }

    /// <summary>
    /// edit receives the text of the state file and returns the changed text. ServerStandIn
    /// restarts the server on that text before the game is pointed at it.
    /// </summary>
    void StartServer(Func<string, string> edit = null) { m_Server = new ServerStandIn(edit); }

    /// <summary>
    /// After this, GAME_SERVER still names the dead port, so the game's later requests fail instead
    /// of going nowhere. m_Server stays set, so Dispose still deletes the state file.
    /// </summary>
    void StopServer() { m_Server.Stop(); }

    /// <summary>
    /// Offline makes no process and leaves m_Server null. It only sets the address to a free port
    /// where nothing listens.
    /// </summary>
    static void Offline() { ServerStandIn.Offline(); }

    public void Dispose()
    {
        if (m_Server != null) m_Server.Dispose();
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
    }

    /// <summary>A game after its first start (which has the tutorial), logged in, on its init panel.</summary>
    static void StartGame()
    {
        // The first Start has no kept saves and runs the tutorial. The second keeps those saves,
        // so the tutorial is behind the player.
        GameSession.Start();
        GameSession.Start(keepSaves: true);
        // These frames give the start's server requests time to answer before tests read mail
        // counts, activity rates or server time.
        GameSession.Play("frames 30");
    }

    /// <summary>A tap on the mail list's row (counted from 1).</summary>
    static void TapMail(int _row) { GameSession.Play("call UI Root/MailPanel/uiGridObj/mailViewItemPrefab(Clone)#" + _row + ": MailViewItem.Invoke_Click"); }

    [Fact]
    public void MailListsTheServersMailsAndGivesEachAwardOnce()
    {
        StartServer();
        StartGame();
        // The default server state lists three new mails. The steps below show that two carry
        // awards and the third, "News", has none.
        Assert.Equal("3", InitPanelLogic.m_pIns.MailNewCountTxt.text);
        GameSession.Play("call InitPanelLogic.Invoke_OpenMailPanel", "frames 5");
        Assert.Equal(PANEL_NAME.MAIL_PANEL, Panel);
        float gold = Currency(CURRENCY_TYPE.GOLD);
        TapMail(1);   // "Welcome": 1000 coins and 10 lollipops
        GameSession.Play("frames 30");
        Assert.True(Shown("UI Root/PopPackage/MailAwardLogic(Clone)/animRoot"));
        Assert.Equal(gold + 1000, Currency(CURRENCY_TYPE.GOLD));
        // Taking row 1's award counts it as read, so the new count drops from 3 to 2.
        Assert.Equal(2, Singleton<MailManager>.Instance.MailNewCount);
        // The award pop is closed first, so that accept-all runs from the mail panel itself.
        GameSession.Play("call MailAwardLogic.Invoke_Close", "call MailPanel.Invoke_AcceptAllMailAward", "frames 30");
        Assert.True(Shown("UI Root/PopPackage/MailPopTip(Clone)/receiveAllAwardPop"));
        // Assert.Single both checks that exactly one mail remains and returns it. So this line
        // proves that accept-all took every award mail and kept only the one without an award.
        Assert.Equal("News", Assert.Single(Singleton<MailManager>.Instance.MailLst).Title);
        GameSession.Play("call MailPopTip.Invoke_CloseAcceptAllSuccessPop");
        // Restarting with kept saves reloads the list from the server, so the check below covers
        // the server's record and not only the game's local list.
        GameSession.Start(keepSaves: true);   // the server lists the accepted mails no more
        GameSession.Play("frames 30", "call InitPanelLogic.Invoke_OpenMailPanel", "frames 5", "call MailPanel.Invoke_AcceptAllMailAward", "frames 30");
        Assert.Single(Singleton<MailManager>.Instance.MailLst);
        // Gold stays at gold + 1000 through both accept-alls. So the restart's accept-all paid
        // nothing again.
        Assert.Equal(gold + 1000, Currency(CURRENCY_TYPE.GOLD));
    }

    [Fact]
    public void AMailWithoutAwardOpensInTheDetailPanelAndItsCloseDeletesIt()
    {
        StartServer();
        StartGame();
        GameSession.Play("call InitPanelLogic.Invoke_OpenMailPanel", "frames 5");
        TapMail(3);
        Assert.Equal(PANEL_NAME.MAILDETAIL_PANEL, Panel);
        Assert.Equal("News", GameObject.Find("UI Root/MailDetailPanel/titleTxt").GetComponent<UILabel>().text);
        // Opening "News" marks it read: 3 new becomes 2.
        Assert.Equal(2, Singleton<MailManager>.Instance.MailNewCount);
        // The close button deletes the mail. MailLst goes from 3 to 2.
        GameSession.Play("click UI Root/MailDetailPanel/closeBtn", "frames 30");
        Assert.Equal(PANEL_NAME.MAIL_PANEL, Panel);
        Assert.Equal(2, Singleton<MailManager>.Instance.MailLst.Count);
        // After a restart the list comes from the server again. A count of 2 means the delete
        // reached the server.
        GameSession.Start(keepSaves: true);
        GameSession.Play("frames 30");
        Assert.Equal(2, Singleton<MailManager>.Instance.MailLst.Count);   // the server deleted it too
    }

    [Fact]
    public void DeleteAllReadAsksFirstAndDeletesOnlyReadMailsWithoutAward()
    {
        StartServer();
        StartGame();
        GameSession.Play("call InitPanelLogic.Invoke_OpenMailPanel", "frames 5");
        TapMail(3);
        // Return leaves the detail panel without deleting the mail, unlike the close button in the
        // previous test. This leaves three mails, one of them read.
        GameSession.Play("call MailDetailPanel.Invoke_Return", "call MailPanel.Invoke_DeleteAllCheckedMail", "frames 5");
        Assert.True(Shown("UI Root/PopPackage/MailPopTip(Clone)/deleteAllReadPop"));
        // Cancelling must leave all three mails and must not fall through to any other pop.
        GameSession.Play("call MailPopTip.Invoke_CancleDeleteAllCheckedMail", "frames 30");
        Assert.False(Shown("UI Root/PopPackage/MailPopTip(Clone)/receiveAllAwardPop"));   // the accept-all pop never showed
        Assert.Equal(3, Singleton<MailManager>.Instance.MailLst.Count);
        GameSession.Play("call MailPanel.Invoke_DeleteAllCheckedMail", "call MailPopTip.Invoke_ConfirmDeleteAllCheckedMail", "frames 30");
        Assert.False(Shown("UI Root/PopPackage/MailPopTip(Clone)/deleteAllReadPop"));
        Assert.DoesNotContain(Singleton<MailManager>.Instance.MailLst, m => m.Title == "News");
        // "News" is the only mail that is both read and without an award, so 3 becomes 2 and the
        // two unread award mails stay.
        Assert.Equal(2, Singleton<MailManager>.Instance.MailLst.Count);
    }

    [Fact]
    public void WithTheServerStoppedAnAwardRequestShowsTheRequestFailTip()
    {
        StartServer();
        StartGame();
        GameSession.Play("call InitPanelLogic.Invoke_OpenMailPanel", "frames 5");
        // The server stops after the mail panel has loaded, so the list is on screen but the award
        // request has no answer.
        StopServer();
        float gold = Currency(CURRENCY_TYPE.GOLD);
        TapMail(1);
        // Sixty frames let the failed request come back to the game before the checks.
        GameSession.Play("frames 60");
        Assert.True(Shown("UI Root/PopPackage/RequestFailTip(Clone)"));
        // A failed award request gives nothing and keeps the mail.
        Assert.Equal(gold, Currency(CURRENCY_TYPE.GOLD));
        Assert.Equal(3, Singleton<MailManager>.Instance.MailLst.Count);
    }

    static void Redeem(string _code)
    {
        // The options panel and the redeem tip stay open afterwards, and callers close them
        // themselves (the lantern test presses Escape twice). The 30 frames let the server's
        // answer arrive.
        GameSession.Play("call InitPanelLogic.Invoke_OptionsPanel", "frames 5", "call OptionPanelLogic.Invoke_OpenRedeemPanel",
            "type UI Root/PopPackage/RedeemGiftTip(Clone)/CDK: " + _code, "call RedeemGiftTip.Invoke_Submit", "frames 30");
    }

    [Fact]
    public void AGoodRedeemCodeGivesItsAwardOnce()
    {
        StartServer();
        StartGame();
        float gold = Currency(CURRENCY_TYPE.GOLD);
        Redeem("WELCOME");
        Assert.True(Shown("UI Root/PopPackage/RedeemGiftSuccessTip(Clone)"));
        // The "labels" command returns the screen's label texts as "path: text" lines. The award
        // icon's count shows the 500 coins.
        Assert.Contains("RedeemGiftSuccessTip(Clone)/awardIcons0/Count: X500", GameSession.Play("labels"));
        Assert.Equal(gold + 500, Currency(CURRENCY_TYPE.GOLD));
        GameSession.Play("call RedeemGiftSuccessTip.Invoke_CloseRedeemFailedPanel");
        // The same code a second time is refused, because the server remembers that it was used.
        Redeem("WELCOME");
        Assert.True(Shown("UI Root/PopPackage/RedeemFailedTip(Clone)"));
        Assert.Equal(gold + 500, Currency(CURRENCY_TYPE.GOLD));
    }

    [Fact]
    public void AWrongOrEmptyCodeIsRefusedAndOfflineTheNetFailTipShows()
    {
        StartServer();
        StartGame();
        Redeem("NOSUCHCODE");
        Assert.True(Shown("UI Root/PopPackage/RedeemFailedTip(Clone)"));
        GameSession.Play("call RedeemFailedTip.Invoke_CloseRedeemFailedPanel");
        // An empty code ends in the same refusal tip as an unknown one.
        Redeem("");
        Assert.True(Shown("UI Root/PopPackage/RedeemFailedTip(Clone)"));
        GameSession.Play("call RedeemFailedTip.Invoke_CloseRedeemFailedPanel");
        // With the server stopped, the net-fail tip shows. The next assert checks that the refusal
        // tip does not, so the two cases stay apart.
        StopServer();
        Redeem("GEMS10");
        Assert.True(Shown("UI Root/PopPackage/RedeemNetFailedTip(Clone)"));
        Assert.False(Shown("UI Root/PopPackage/RedeemFailedTip(Clone)"));
    }

    static bool Until(Func<bool> _condition, int _max = 3000)
    {
        // The loop plays one frame at a time and stops as soon as the condition holds, or after
        // _max frames. For example, a condition that becomes true after 40 frames costs 40 plays
        // and returns true.
        for (int i = 0; i < _max && !_condition(); i++) GameSession.Play("frames 1");
        // The condition is checked once more so that a success on the last allowed frame still
        // counts. With _max 0 this is the only check.
        return _condition();
    }

    /// <summary>The character panel, past the daily log that the day's first tap shows.</summary>
    static void CharacterPanel()
    {
        // On a day's first tap the character button opens the daily log instead. Escape closes the
        // log, and a second tap reaches the character panel.
        GameSession.Play("call InitPanelLogic.Invoke_CharacterPanel", "frames 5", "key Escape", "frames 5",
            "call InitPanelLogic.Invoke_CharacterPanel", "frames 5");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, Panel);
    }

    /// <summary>From the started game: a run, its first fall (the tutorial's word and a revive), the second fall's
    /// offer declined, to the finish panel's end.</summary>
    static void RunToFinish()
    {
        CharacterPanel();
        // The start button leads to the item panel before the run, and StartGame begins the run
        // from there.
        GameSession.Play("click UI Root/PopPackage/startBtnPrefab(Clone)", "frames 5", "call ItemBeginPanelLogic.Invoke_StartGame");
        // Each Until waits at most 3000 frames, and Assert.True fails the test if a wait runs out.
        Assert.True(Until(() => PKTutorialDialogManager.m_pIns.DialogObj != null));
        // The two mask clicks, 60 frames apart, step through the tutorial's dialog. Then the
        // revive is bought for the first fall.
        GameSession.Play("click PKTutorialDialogManager/Dialog(Clone)/Mask", "frames 60", "click PKTutorialDialogManager/Dialog(Clone)/Mask",
            "call MainPanelLogic.Invoke_BuyRevive");
        Assert.True(Until(() => GameUIController.m_pIns.haveShowResurrect));
        // Escape declines the second fall's revive offer, which leads to the finish panel.
        GameSession.Play("key Escape");
        Assert.True(Until(() => FinishPanelLogic.m_pIns.CouldExitFinishPanel));
    }

    [Fact]
    public void ARecordPastTheFirstRankShowsTheClimbOnTheRankPanelAndPaysItOnce()
    {
        Offline();   // the ranks are the game's own
        GameSession.Start();
        // The record is written between the two starts, so the second start loads it as a saved
        // score that the rank panel has not shown yet.
        LocalInfoLogic.m_pIns.SetInt("Single_Score", 2000000);   // a record of an earlier game, not yet seen on the rank panel
        GameSession.Start(keepSaves: true);
        RunToFinish();
        float gold = Currency(CURRENCY_TYPE.GOLD);
        GameSession.Play("call FinishPanelLogic.Invoke_EnterRank", "frames 100");
        Assert.Equal(PANEL_NAME.RANK_PANEL, Panel);
        Assert.Equal(1, RankLogic.m_pIns.LastRank);
        Assert.True(Shown("UI Root/PopPackage/RankAwardTip(Clone)"));
        Assert.Equal("第一名", GameObject.Find("UI Root/PopPackage/RankAwardTip(Clone)/rank123Txt").GetComponent<UILabel>().text);
        string rows = GameSession.Play("labels");
        Assert.Equal(rows.IndexOf("ItemRoot/RankItem(Clone)/NameTxt: "), rows.IndexOf("ItemRoot/RankItem(Clone)/NameTxt: 你"));   // the player's row on top
        Assert.Equal(gold + 79000, Currency(CURRENCY_TYPE.GOLD));   // the coins of the five ranks passed
        // Closing the tip and entering the rank panel again checks that the climb is remembered as
        // paid: no tip, and no more coins.
        GameSession.Play("call RankAwardTip.Invoke_RankAwardOK", "call RankPanelLogic.Invoke_Return", "frames 5",
            "call FinishPanelLogic.Invoke_EnterRank", "frames 100");
        Assert.False(Shown("UI Root/PopPackage/RankAwardTip(Clone)"));
        Assert.Equal(gold + 79000, Currency(CURRENCY_TYPE.GOLD));
    }

    [Fact]
    public void TheCharacterPanelsRankButtonShowsTheRanksWithThePlayersRow()
    {
        Offline();
        StartGame();
        CharacterPanel();
        GameSession.Play("call CharacterPanelLogic.Invoke_EnterRank", "frames 5");
        Assert.Equal(PANEL_NAME.RANK_PANEL, Panel);
        Assert.Contains("NameTxt: 你", GameSession.Play("labels"));
        // Return goes back to the panel the rank panel was opened from, here the character panel.
        GameSession.Play("call RankPanelLogic.Invoke_Return", "frames 5");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, Panel);
    }

    [Fact]
    public void LanternsBuyClothesAndGiftsAndTooFewShowTheFailTip()
    {
        StartServer();
        StartGame();
        Redeem("LANTERNS");   // 210 lanterns, handed out by the server
        float gem = Currency(CURRENCY_TYPE.GEM);
        // The two Escapes close what Redeem left open, the success tip and then the options panel.
        GameSession.Play("key Escape", "frames 5", "key Escape", "frames 5");
        CharacterPanel();
        GameSession.Play("call CharacterPanelLogic.Invoke_EnterLanternShop", "frames 5",
            "call LanternShopPanelLogic.Invoke_ClothesExchange UI Root/LanternShopPanel/ClothesExBtnItems1");
        Assert.Equal(PANEL_NAME.LANTERNSHOPPANEL, Panel);
        Assert.True(Shown("UI Root/PopPackage/GetClothesSuccessPopTip(Clone)"));
        // The first suit button unlocks BHMother's suit 2.
        Assert.True(Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(GameLogicNew.RoleLogicNew.HeroType.BHMother, 2));
        GameSession.Play("call ExchangeClothSuccessTip.Invoke_CloseGetClothesSuccessPanel",
            "call LanternShopPanelLogic.Invoke_GiftExchange UI Root/LanternShopPanel/GiftExBtnItems1");
        Assert.True(Shown("UI Root/PopPackage/ExchangeFailTip(Clone)"));   // 10 left, the diamond card costs 40
        GameSession.Play("call ExchangeAwardFailTip.Invoke_CloseExPanel",
            "call LanternShopPanelLogic.Invoke_GiftExchange UI Root/LanternShopPanel/GiftExBtnItems4");
        Assert.True(Shown("UI Root/PopPackage/ExchangeAwardSuccessTip(Clone)"));
        Assert.Contains("ExchangeAwardSuccessTip(Clone)/awardIcons0/Count: X30", GameSession.Play("labels"));
        Assert.Equal(gem + 30, Currency(CURRENCY_TYPE.GEM));
        Assert.False(Shown("UI Root/LanternShopPanel/GiftItems4"));   // a gift to be had once
        // 210 lanterns, less the suit, leaves 10, and gift 4 costs those 10, so the count shows 0.
        Assert.Equal("0", GameObject.Find("UI Root/LanternShopPanel/lanternNumText").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheLanternBadgeCountsOnlyWhatCanStillBeExchanged()
    {
        StartGame();
        // 400 lanterns, less the 200 for suit 2, leaves 200 for the badge to count against.
        GameRunningData.m_pIns.AcceptReward(ChipType.Lantern, 400);   // as a redeem code's or a mail's award gives them: two suits' worth
        CharacterPanel();
        GameSession.Play("call CharacterPanelLogic.Invoke_EnterLanternShop", "frames 5",
            "call LanternShopPanelLogic.Invoke_ClothesExchange UI Root/LanternShopPanel/ClothesExBtnItems2",
            "call ExchangeClothSuccessTip.Invoke_CloseGetClothesSuccessPanel", "call LanternShopPanelLogic.Invoke_Return", "frames 5");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, Panel);
        // The expected count comes from the gift prices in the config, so it follows price
        // changes. Every gift priced at 200 or less is still within reach.
        int giftsToHave = Singleton<LanternLogic>.Instance.GiftsConfig.Values.Count(price => price <= 200);
        Assert.Contains("CanExchangeTypeNumText: " + (2 + giftsToHave), GameSession.Play("labels"));   // XiaoMing's suit is owned
    }

    [Fact]
    public void TheServersActivitySetsTheRatesAndItsCountDownAndOfflineTheRatesAreOne()
    {
        StartServer();
        StartGame();
        CharacterPanel();
        GameSession.Play("call CharacterPanelLogic.Invoke_OpenLimitActivityIntro");
        string screen = GameSession.Play("labels");
        Assert.Contains("LimitActivityTip(Clone)/coinRateTxt: X2", screen);
        Assert.Contains("LimitActivityTip(Clone)/gemRateTxt: X1.5", screen);
        Assert.Equal("距活动结束", TimeLimitView.instance.CountDownTitleTxt.text);
        Assert.StartsWith("16", TimeLimitView.instance.CountDownTxt.text);   // the week's flash award ends in 167:59:xx
        StopServer();
        // A new StartGame with the server gone, so the rates come from an offline start and not
        // from values the first half fetched.
        StartGame();
        CharacterPanel();
        GameSession.Play("call CharacterPanelLogic.Invoke_OpenLimitActivityIntro");
        Assert.Contains("LimitActivityTip(Clone)/coinRateTxt: X1", GameSession.Play("labels"));
    }

    [Fact]
    public void AHighScoreIsSharedThroughThePlugInAndTodaysFirstShareGivesTwoGems()
    {
        StartServer();
        StartGame();
        RunToFinish();
        // With the server up, the finish panel shows the share button. The offline test checks
        // that it is hidden there.
        Assert.True(FinishPanelLogic.m_pIns.SharaBtnObj.activeSelf);
        GameSession.Play("call FinishPanelLogic.Invoke_Share");
        Assert.True(Shown("UI Root/PopPackage/HighScoreShareTip(Clone)/ShareBtnsArr4"));
        float gem = Currency(CURRENCY_TYPE.GEM);
        // The share goes through the phone plug-in, and two frames are enough for its answer.
        GameSession.Play("call HighScoreShareTip._invoke_ShareWEIXIN", "frames 2");
        Assert.True(Shown("UI Root/PopPackage/ShareAwardSuccessTip(Clone)"));
        Assert.False(Shown("UI Root/PopPackage/HighScoreShareTip(Clone)"));
        Assert.Equal(gem + 2, Currency(CURRENCY_TYPE.GEM));
        // A second share the same day, through another button, adds no gems.
        GameSession.Play("call ShareSuccessAwardTip.Invoke_Exit", "call FinishPanelLogic.Invoke_Share", "call HighScoreShareTip._invoke_ShareSINA", "frames 2");
        Assert.Equal(gem + 2, Currency(CURRENCY_TYPE.GEM));
    }

    [Fact]
    public void OfflineTheFinishPanelHasNoShareButton()
    {
        Offline();
        StartGame();
        RunToFinish();
        Assert.False(FinishPanelLogic.m_pIns.SharaBtnObj.activeSelf);
    }

    [Fact]
    public void ANewerVersionOnTheServerBringsTheTipThatOpensItsAddressOrQuits()
    {
        // The edit turns ENABLE_UPDATE on in the state text before the server serves it. If the
        // text were not in exactly this form, Replace would change nothing and the tip would not
        // show.
        StartServer(state => state.Replace("\"ENABLE_UPDATE\": \"0\"", "\"ENABLE_UPDATE\": \"1\""));
        StartGame();
        Assert.True(Shown("UI Root/PopPackage/HaveNewVersionPanel(Clone)"));
        // The download address the tip opens comes from the server's state.
        Assert.Equal("http://game.example/download/", GameUIController.m_pIns.url);
        GameSession.Play("call NewVersionTip.Invoke_GotoDownLoadUrl");
        // Opening the address does not quit the game.
        Assert.False(Engine.QuitRequested);
        GameSession.Play("call NewVersionTip.Invoke_CloseNewVersionPanel");
        Assert.False(Shown("UI Root/PopPackage/HaveNewVersionPanel(Clone)"));
        // Closing the tip requests a quit.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheServersTimeIsTheGamesClockAndOfflineThereIsNone()
    {
        StartServer();
        StartGame();
        Assert.False(Shown("UI Root/PopPackage/HaveNewVersionPanel(Clone)"));
        Assert.InRange((DateTime.Now - Singleton<ServerTimeManager>.Instance.CurTime.Value).TotalSeconds, -5, 5);
        StopServer();
        StartGame();
        // Offline, CurTime has no value at all. There is no fallback to the local clock.
        Assert.Null(Singleton<ServerTimeManager>.Instance.CurTime);
    }

    [Fact]
    public void TheDailyLogShowsOnceADayAndItsAwardIsTakenOnce()
    {
        Offline();
        StartGame();
        GameSession.Play("call InitPanelLogic.Invoke_CharacterPanel", "frames 5");
        Assert.Equal(PANEL_NAME.DAILYLOG_PANEL, Panel);
        float chips = GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.FatherChip].ItemCount;
        // Accept is called twice, but only the first call pays.
        GameSession.Play("call DailyLogPanel.Invoke_AcceptDailyAward", "call DailyLogPanel.Invoke_AcceptDailyAward");
        // The float cast makes both arguments of Assert.Equal the same type as chips.
        Assert.Equal(chips + 1, (float)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.FatherChip].ItemCount);
        Assert.False(DailyLogPanel.m_pIns.AcceptBtn.activeSelf);
        // A restart on the same day skips the daily log, so the character button goes straight to
        // its panel.
        GameSession.Start(keepSaves: true);
        GameSession.Play("call InitPanelLogic.Invoke_CharacterPanel", "frames 5");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, Panel);
    }
}
