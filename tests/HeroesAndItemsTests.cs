// Heroes, suits, power-ups, hero upgrade, start items and the magic box, played from the game's start.
using System;
using System.Linq;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test rebuilds the game through GameSession and drives it with the host's "call", "click",
/// "frames", "labels" and "key" commands, then reads the outcome from the game's m_pIns singletons.
/// The tests depend on one another's order of setup only through these statics.
/// </summary>
public class HeroesAndItemsTests
{
    /// <summary>Each test starts from the same random numbers, so its roads are the same in every run of it.</summary>
    public HeroesAndItemsTests() { UnityEngine.Random.seed = 1; }

    /// <summary>
    /// The getter reads m_pIns on every access, so after a second GameSession.Start it follows
    /// whatever instance is current instead of one held from before.
    /// </summary>
    static GameRunningData Data { get { return GameRunningData.m_pIns; } }

    /// <summary>
    /// The hero is looked up by its number; the HeroType constants passed in are ints, as this
    /// parameter shows.
    /// </summary>
    static HERO_STATE State(int _hero) { return Data.LoadedHeroInfoMap[_hero].RoleRunningInfoObj.HeroState; }

    /// <summary>
    /// The cast drops any fraction of CurrencyValue, so the assertions compare whole units.
    /// </summary>
    static int Currency(CURRENCY_TYPE _type) { return (int)Data.CurrencyInfoMap[_type].CurrencyValue; }

    static bool Shown<T>() where T : Component
    {
        // Only the one instance this finds is checked; if several exist, the others are ignored.
        T tip = (T)UnityEngine.Object.FindObjectOfType(typeof(T));
        // A tip that exists but is hidden, itself or through an inactive parent, counts as not
        // shown.
        return tip != null && tip.gameObject.activeInHierarchy;
    }

    /// <summary>A game after its first start (which has the tutorial) to the character panel: the first tap shows the
    /// daily award, closing it comes back.</summary>
    internal static void OpenCharacterPanel()
    {
        // The first start wipes the saves and goes through the first session; the second keeps
        // them, so the game comes up as for a returning player.
        GameSession.Start();
        GameSession.Start(keepSaves: true);
        // The frames between commands let the UI react before the next tap.
        GameSession.Play("call InitPanelLogic.Invoke_CharacterPanel", "frames 10", "call DailyLogPanel.Invoke_CloseDailyLog", "frames 10",
            "call InitPanelLogic.Invoke_CharacterPanel", "frames 30");
        // Every caller relies on starting from this panel.
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
    }

    [Fact]
    public void ALockedHeroIsRefusedWithTooLittleAndUnlockedWithTheCurrencyItsTableAsks()
    {
        OpenCharacterPanel();
        // With a locked hero shown, trying to unlock it without enough gems leaves it locked and
        // brings up the shortfall tip.
        GameSession.Play("call CharacterPanelLogic.Invoke_NextPresentShowRole", "call CharacterPanelLogic.Invoke_UnlockCharacter", "frames 5");
        Assert.Equal(HeroType.BHFather, CharacterManager.m_pIns.CurShowRoleType);
        Assert.Equal(HERO_STATE.LOCK, State(HeroType.BHFather));
        Assert.True(Shown<NeedMoreCoinCandyTip>());

        Data.UpdateGem(100);
        // The same startBtnPrefab clone that leads other tests to the item-begin panel here opens
        // UnLockCharacterWin, because the shown hero is locked.
        GameSession.Play("click UI Root/PopPackage/startBtnPrefab(Clone)", "frames 5");
        Assert.True(UnLockCharacterWin.m_pInstance.gameObject.activeSelf);
        // Stepping back after the unlock checks that the view returns to BHSon.
        GameSession.Play("call UnLockCharacterWin.Invoke_LockRoleByCurrency", "frames 5", "call CharacterPanelLogic.Invoke_LastPresentShowRole");
        Assert.Equal(40, Currency(CURRENCY_TYPE.GEM));   // 30 chips of 2 gems
        Assert.NotEqual(HERO_STATE.LOCK, State(HeroType.BHFather));
        Assert.True(Shown<UnlockSuccessTip>());
        Assert.Equal(HeroType.BHSon, CharacterManager.m_pIns.CurShowRoleType);
    }

    [Fact]
    public void AHeroWithASecondSuitIsUnlockedThroughUnlockNewRoleTip()
    {
        OpenCharacterPanel();
        Data.UpdateGem(80);
        // Three steps forward reach the hero asserted below as Sugar; clicking start while she is
        // locked shows UnlockNewRoleTip.
        GameSession.Play("call CharacterPanelLogic.Invoke_NextPresentShowRole", "call CharacterPanelLogic.Invoke_NextPresentShowRole",
            "call CharacterPanelLogic.Invoke_NextPresentShowRole", "click UI Root/PopPackage/startBtnPrefab(Clone)", "frames 5");
        Assert.True(Shown<UnlockNewRoleTip>());
        GameSession.Play("call UnlockNewRoleTip.Invoke_BuyNewRoleEnough", "frames 5");
        Assert.Equal(0, Currency(CURRENCY_TYPE.GEM));
        Assert.Equal(HeroType.Sugar, Data.CurHeroType);
        // Her suit, bought apart, shows its success tip.
        Data.UpdateGem(100);
        // The preview is switched to the second suit first, so suitBtn opens BuyNewSuitTip, whose
        // BuyButton is then clicked by its path.
        GameSession.Play("call SuitPreviewLogic.Invoke_ChangeSuitBtn", "click UI Root/CharacterPanel/suitBtn", "frames 5",
            "click UI Root/PopPackage/BuyNewSuitTip(Clone)/BuyButton", "frames 5");
        // "labels" lists label paths with their texts; the success tip's suit-name label is
        // matched as a substring of that output.
        Assert.Contains("GetClothesSuccessPopTip(Clone)/suitNameTxt: 贴贴的蜘蛛侠装", GameSession.Play("labels"));
    }

    [Fact]
    public void TheActivatedHeroIsTheRunnerOfTheNextRun()
    {
        OpenCharacterPanel();
        Data.UpdateGem(200);
        // The trailing 6 is the argument given to Invoke_UnlockHero; the asserts below show hero 6
        // is MeiXian.
        GameSession.Play("call HeroPanelLogic.Invoke_UnlockHero 6", "call CharacterPanelLogic.Invoke_ActiveCharacter", "frames 5");
        Assert.Equal(100, Currency(CURRENCY_TYPE.GEM));
        // Unlocking alone leaves BHSon as the current hero; only ActiveHero makes hero 6 the
        // runner.
        Assert.Equal(HeroType.BHSon, Data.CurHeroType);
        GameSession.Play("call HeroPanelLogic.Invoke_ActiveHero 6", "frames 5");
        Assert.Equal(HERO_STATE.EQUIP, State(HeroType.MeiXian));
        Assert.Equal(HeroType.MeiXian, RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<Hero>().HeroType);
    }

    /// <summary>Whether the first part of the hero's second suit is on the model (HeroSuitManager puts it under its root).</summary>
    static bool WearsSuitParts(GameObject _model)
    {
        // HeroSuitRoot[0] holds the suit parts; the childCount test keeps GetChild from being
        // called on an empty root.
        Transform root = _model.GetComponent<HeroSuitManager>().HeroSuitRoot[0].transform;
        return root.childCount > 0 && root.GetChild(0).gameObject.activeSelf;
    }

    [Fact]
    public void ASuitIsPreviewedBoughtPutOnAndKept()
    {
        OpenCharacterPanel();
        GameSession.Play("call SuitPreviewLogic.Invoke_ChangeSuitBtn", "frames 5");
        // HeroModelLst is indexed from 0 while hero numbers start at 1, hence BHSon - 1; the
        // preview changes that panel model but not the runner's model.
        Assert.True(WearsSuitParts(RoleModel.m_pIns.HeroModelLst[HeroType.BHSon - 1]));
        Assert.False(WearsSuitParts(RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel));

        Data.UpdateGem(100);
        GameSession.Play("click UI Root/CharacterPanel/suitBtn", "frames 5",
            "click UI Root/PopPackage/BuyNewSuitTip(Clone)/BuyButton", "frames 5");
        Assert.Equal(40, Currency(CURRENCY_TYPE.GEM));
        Assert.True(WearsSuitParts(RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel));

        // A restart that keeps saves must bring back the bought suit, its index (2, the second
        // suit) and the heal-HP buff asserted below.
        GameSession.Start(keepSaves: true);
        Assert.Equal(2, Singleton<ChangeSuitManager>.Instance.ThisRoleNowSuitIndex(HeroType.BHSon));
        Assert.True(WearsSuitParts(RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel));
        Assert.True(Data.HasHealHPBuff());
    }

    [Fact]
    public void APowerUpIsRaisedForItsPriceWhileTheCurrencyLasts()
    {
        OpenCharacterPanel();
        // UpdateGold adds its argument, so adding the difference sets gold to exactly 1200
        // whatever it was: with 300 held, 900 is added.
        Data.UpdateGold(1200 - Currency(CURRENCY_TYPE.GOLD));
        // The first upgrade costs 500 (1200 to 700); the second is refused.
        GameSession.Play("call CharacterPanelLogic.Invoke_Powerups", "frames 5", "call PowerupsPanelLogic.Invoke_UpgradICPMagnet",
            "call PowerupsPanelLogic.Invoke_UpgradICPMagnet", "frames 5");
        Assert.Equal(PANEL_NAME.POWERUPS_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(2, ItemClassManager.m_pIns.GetCurLevel(GameLogicNew.ItemLogic.ItemType.ICPMagnet));
        Assert.Equal(700, Currency(CURRENCY_TYPE.GOLD));   // level 2 costs 1000: refused
        Assert.True(Shown<NeedMoreCoinCandyTip>());

        // 700 plus 14300 is exactly 15000, the sum of the four prices, so the last paid level
        // leaves nothing.
        Data.UpdateGold(15000 - 700);   // levels 2 to 6: 1000 + 2000 + 4000 + 8000
        // Only four of the five calls raise the level; the fifth, with no gold left, changes
        // nothing.
        for (int i = 0; i < 5; i++) GameSession.Play("call PowerupsPanelLogic.Invoke_UpgradICPMagnet");
        Assert.Equal(6, ItemClassManager.m_pIns.GetCurLevel(GameLogicNew.ItemLogic.ItemType.ICPMagnet));
        Assert.Equal(0, Currency(CURRENCY_TYPE.GOLD));
    }

    [Fact]
    public void PastItsFreeTriesTheQuizForABoxCostsItsPriceOrIsRefused()
    {
        OpenCharacterPanel();
        // The whole gem balance is spent so that no paid try can be afforded.
        Data.CurrencyInfoMap[CURRENCY_TYPE.GEM].UseCurrency(Currency(CURRENCY_TYPE.GEM));
        GameSession.Play("click UI Root/PopPackage/startBtnPrefab(Clone)", "frames 5");
        for (int i = 0; i < 3; i++)
        {
            GameSession.Play("call MagicBoxManager.Invoke_RandomMB", "frames 5");
            // The first wrong option is picked; the 70 frames let the quiz panel finish before the
            // next draw.
            PreWarAnswerPanelLogic.m_pInstance.PreWarQuesOptions.First(o => !o.thisOptionIsRight).Invoke_ChoiceOption();
            GameSession.Play("frames 70");
        }
        GameSession.Play("call MagicBoxManager.Invoke_RandomMB", "frames 5");
        Assert.False(PreWarAnswerPanelLogic.m_pInstance.PreWarAnsPanel.activeSelf);
        Assert.True(Shown<NeedMoreCoinCandyTip>());
        // One gem pays for exactly one try, as the zero balance after it shows.
        Data.UpdateGem(1);
        GameSession.Play("call MagicBoxManager.Invoke_RandomMB", "frames 5");
        Assert.True(PreWarAnswerPanelLogic.m_pInstance.PreWarAnsPanel.activeSelf);
        Assert.Equal(0, Currency(CURRENCY_TYPE.GEM));
    }

    [Fact]
    public void TheHeroIsUpgradedForItsPriceUpToItsTopLevel()
    {
        OpenCharacterPanel();
        Data.UpdateGold(100000);
        Data.UpdateGem(1000);
        int gold = Currency(CURRENCY_TYPE.GOLD);
        GameSession.Play("click UI Root/PopPackage/upgradeBtnPrefab(Clone)", "frames 5", "call UpgradePanelLogic.Invoke_UpgradeNormal", "frames 5");
        Assert.Equal(2, Data.GetPropertyAndSkillLevel(HeroType.BHSon));
        Assert.Equal(gold - 500, Currency(CURRENCY_TYPE.GOLD));
        // The bound of 30 ends the loop even if the top level is never reached; gems may be spent
        // along the way, so the gem count is read only after.
        for (int i = 0; i < 30 && !Data.RoleLevelMax(HeroType.BHSon); i++) GameSession.Play("call UpgradePanelLogic.Invoke_UpgradeNormal");
        int gem = Currency(CURRENCY_TYPE.GEM);
        Assert.True(Shown<MaxLevelTip>());
        GameSession.Play("call UpgradePanelLogic.Invoke_UpgradeNormal");
        Assert.Equal(gem, Currency(CURRENCY_TYPE.GEM));
    }

    static int Stock(int _itemType) { return ItemClassManager.m_pIns.GetItemSurplusNumber(_itemType); }

    [Fact]
    public void StartItemsAreBoughtAndTheNextRunUsesThem()
    {
        OpenCharacterPanel();
        // 4000 gold pays for exactly two items at 2000 each.
        Data.UpdateGold(4000 - Currency(CURRENCY_TYPE.GOLD));
        ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBPlane, 98, true);   // one short of the 99 held at most
        GameSession.Play("click UI Root/PopPackage/startBtnPrefab(Clone)", "frames 5", "call ItemBeginPanelLogic.Invoke_BuyIBPlane",
            "call ItemBeginPanelLogic.Invoke_BuyIBPlane", "call ItemBeginPanelLogic.Invoke_BuyIBMoreHP", "call ItemBeginPanelLogic.Invoke_BuyIBDash", "frames 5");
        Assert.Equal(0, Currency(CURRENCY_TYPE.GOLD));   // 2000 each: the second plane (a full stock) and the dash are refused
        Assert.Equal(new[] { 99, 1, 0 }, new[] { Stock(GameLogicNew.ItemLogic.ItemType.IBPlane), Stock(GameLogicNew.ItemLogic.ItemType.IBMoreHP), Stock(GameLogicNew.ItemLogic.ItemType.IBDash) });
        // The run's statistics object is taken before the run starts and read after it.
        CurStatistics run = (CurStatistics)RoleRunLogic.m_pIns.CurStatisticsInfo;
        GameSession.Play("call ItemBeginPanelLogic.Invoke_StartGame", "frames 150");
        Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
        // Starting the run uses one of each bought start item: planes 99 to 98, MoreHP 1 to 0.
        Assert.Equal(new[] { 98, 0 }, new[] { Stock(GameLogicNew.ItemLogic.ItemType.IBPlane), Stock(GameLogicNew.ItemLogic.ItemType.IBMoreHP) });
        Assert.True(RoleRunLogic.m_pIns.IBPaperPlane);
        Assert.True(FlyControl.m_pIns.BeInAir);
        int hp = (int)RoleRunLogic.m_pIns.CurHeroPropertyLevelMap[RolePropertyType.HP];
        // Integer arithmetic: with hp 205 the expected MaxHP is 205 + 20 = 225.
        Assert.Equal(hp + hp / 10, run.MaxHP);   // IBMoreHP's level 1: 10% more
    }

    /// <summary>Runs frames until the condition holds (at most max), and says whether it did.</summary>
    static bool Until(Func<bool> _condition, int _max = 3000)
    {
        // The condition is checked before each frame, and again at the end, so a condition that
        // turns true on the last frame still gives true.
        for (int i = 0; i < _max && !_condition(); i++) GameSession.Play("frames 1");
        return _condition();
    }

    /// <summary>From the item-begin panel, a run to its end at an obstacle: a save's first fall gets the tutorial's word and
    /// a revive it has to take, the next one the offer, which is turned down.</summary>
    internal static void RunToItsEnd()
    {
        GameSession.Play("call ItemBeginPanelLogic.Invoke_StartGame");
        Assert.True(Until(() => PKTutorialDialogManager.m_pIns.DialogObj != null));
        // The dialog mask is clicked twice, 60 frames apart, to get through the tutorial's words
        // before the revive is taken.
        GameSession.Play("click PKTutorialDialogManager/Dialog(Clone)/Mask", "frames 60", "click PKTutorialDialogManager/Dialog(Clone)/Mask",
            "call MainPanelLogic.Invoke_BuyRevive");
        Assert.True(Until(() => GameUIController.m_pIns.haveShowResurrect));
        // Escape turns the second revive offer down, which ends the run on the finish panel.
        GameSession.Play("key Escape");
        Assert.Equal(PANEL_NAME.FINISH_PANEL, UILogic.m_pIns.CurPanelName);
    }

    [Fact]
    public void ChipsCollectedInARunUnlockTheirHero()
    {
        // This overrides the seed the constructor set.
        UnityEngine.Random.seed = 2;   // roads with no FatherChip of their own on the way
        OpenCharacterPanel();
        GameSession.Play("click UI Root/PopPackage/startBtnPrefab(Clone)", "frames 5");
        // What a chip picked up on the road does (StudyItem), for the 30 that BHFather takes.
        Data.CollectionManager.CollectItem(StudyItemType.FatherChip, 30);
        RunToItsEnd();
        // After the run, the 30 collected chips unlock BHFather and are used up, as the zero count
        // shows.
        Assert.Equal(HERO_STATE.EQUIP, State(HeroType.BHFather));
        Assert.Equal(0, (int)Data.CollectionManager.PersistantCollectionMap[StudyItemType.FatherChip].ItemCount);
        Assert.True(Shown<UnlockSuccessTip>());
    }

    [Fact]
    public void ARightAnswerOpensAMagicBoxWhoseBonusTheRunsSettlementAdds()
    {
        OpenCharacterPanel();
        Data.UpdateGem(10);
        GameSession.Play("click UI Root/PopPackage/startBtnPrefab(Clone)", "frames 5");
        // A box of hurt shows no bonus at the settlement: the test draws again, as a player may.
        MagicBoxType box = 0;
        // box starts at 0, meaning none drawn yet; at most 8 draws keep the loop bounded.
        for (int i = 0; i < 8 && (box == 0 || box == MagicBoxType.MBHurt); i++)
        {
            GameSession.Play("call MagicBoxManager.Invoke_RandomMB", "frames 5");
            PreWarAnswerPanelLogic.m_pInstance.PreWarQuesOptions.First(o => o.thisOptionIsRight).Invoke_ChoiceOption();
            GameSession.Play("frames 70");
            box = (MagicBoxType)MagicBoxManager.m_pIns.MBRunningData.CurActiveMB;
        }
        Assert.True(box == MagicBoxType.MBCoin || box == MagicBoxType.MBScore);
        RunToItsEnd();
        Assert.True(Until(() => FinishPanelLogic.m_pIns.CouldExitFinishPanel));
        // The finish panel's buff label for the drawn kind of box shows its bonus.
        Assert.Equal("10%", (box == MagicBoxType.MBCoin ? FinishPanelLogic.m_pIns.CoinBuffNumber : FinishPanelLogic.m_pIns.ScoreBuffNumber).text);
        // -1 after the settlement means no box is active any more.
        Assert.Equal(-1, MagicBoxManager.m_pIns.MBRunningData.CurActiveMB);
    }
}
