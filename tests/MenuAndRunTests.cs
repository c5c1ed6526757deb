// The menu, a run (its power-ups and slot machine), pause, the tutorial, the options and the music, played from the game's start.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuAndRunTests
{
    /// <summary>Each test starts from the same random numbers, so its roads are the same in every run of it.</summary>
    public MenuAndRunTests() { UnityEngine.Random.seed = 1; }

    static PANEL_NAME Panel { get { return UILogic.m_pIns.CurPanelName; } }

    static Vector3 Runner { get { return RoleControl.m_pIns.transform.position; } }

    /// <summary>Runs frames until the condition holds (at most max), and says whether it did.</summary>
    static bool Until(Func<bool> _condition, int _max = 3000)
    {
        for (int i = 0; i < _max && !_condition(); i++) GameSession.Play("frames 1");
        return _condition();
    }

    /// <summary>A game after its first start (which has the tutorial), from the init panel to a run on the main panel.</summary>
    static void StartRun()
    {
        GameSession.Start();
        GameSession.Start(keepSaves: true);
        Run();
    }

    /// <summary>From the init panel (the daily award shown first) through the character panel to a run.</summary>
    static void Run()
    {
        GameSession.Play("call InitPanelLogic.Invoke_CharacterPanel", "frames 5", "key Escape", "frames 5",
            "call InitPanelLogic.Invoke_CharacterPanel", "frames 5", "click UI Root/PopPackage/startBtnPrefab(Clone)", "frames 5",
            "call ItemBeginPanelLogic.Invoke_StartGame");
        Assert.Equal(PANEL_NAME.MAIN_PANEL, Panel);
        Assert.True(Until(() => CameraFocus.GameStartTruly && !GameUIController.m_pIns.m_PauseGame && Runner.y < 0.01f && Mathf.Abs(Runner.x) < 0.01f));
    }

    [Fact]
    public void TheMenuButtonsOpenTheirPanelsAndEscapeGoesBack()
    {
        GameSession.Start();
        GameSession.Start(keepSaves: true);
        GameSession.Play("call InitPanelLogic.Invoke_CharacterPanel", "frames 5");
        Assert.Equal(PANEL_NAME.DAILYLOG_PANEL, Panel);   // the first tap of the day shows the daily award
        GameSession.Play("key Escape", "frames 5", "call InitPanelLogic.Invoke_CharacterPanel", "frames 5");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, Panel);
        GameSession.Play("key Escape", "frames 5", "call InitPanelLogic.Invoke_OptionsPanel", "frames 5");
        Assert.Equal(PANEL_NAME.OPTIONS_PANEL, Panel);
        GameSession.Play("key Escape", "frames 5", "call InitPanelLogic.Invoke_HelpPanel", "call InitPanelLogic.Invoke_CreditPanel", "frames 5");
        Assert.Equal(PANEL_NAME.DAILYLOG_PANEL, Panel);
        GameSession.Play("key Escape", "frames 5");
        Assert.Equal(PANEL_NAME.OPTIONS_PANEL, Panel);   // the credits go back to the options
        GameSession.Play("key Escape", "frames 5", "key Escape", "frames 5");
        Assert.Equal(PANEL_NAME.INIT_PANEL, Panel);
        Assert.False(Engine.QuitRequested);   // this build's channel asks through the phone's own exit dialog
    }

    [Fact]
    public void ARunTakesSwipesAndCoinsEndsAtAnObstacleAndItsFinishIsSaved()
    {
        UnityEngine.Random.seed = 1;   // the same roads each time
        GameSession.Start();
        LocalInfoLogic.m_pIns.SetInt("Single_Score", 1);   // the best of an earlier game, which the run passes at once
        GameSession.Start(keepSaves: true);
        Run();
        GameSession.Play("swipe left", "frames 10");
        Assert.Equal(-2f, Runner.x, 1);
        Assert.False(MainPanelLogic.m_pIns.GameNewRecord.activeSelf);   // the new record's animation played once and ended
        GameSession.Play("swipe right", "frames 10", "swipe up", "frames 3");
        Assert.True(Runner.y > 0.5f);
        CurStatistics run = (CurStatistics)RoleRunLogic.m_pIns.CurStatisticsInfo;
        // The first fall of a save gets the tutorial's word and a revive it has to take; the next one the offer.
        Assert.True(Until(() => PKTutorialDialogManager.m_pIns.DialogObj != null));
        GameSession.Play("click PKTutorialDialogManager/Dialog(Clone)/Mask", "frames 60", "click PKTutorialDialogManager/Dialog(Clone)/Mask",
            "call MainPanelLogic.Invoke_BuyRevive");
        Assert.True(run.HP > 0);
        Assert.True(Until(() => GameUIController.m_pIns.haveShowResurrect));
        Assert.True(run.Gold > 0);
        GameSession.Play("key Escape");
        Assert.Equal(PANEL_NAME.FINISH_PANEL, Panel);
        Assert.True(Until(() => FinishPanelLogic.m_pIns.CouldExitFinishPanel));
        int gold = run.Gold, score = run.Score;
        Assert.Equal(score.ToString(), RecordPanelLogic.m_pIns.Score_SingleTxt.text);   // the record panel shows the saved records
        Assert.Equal("1", RecordPanelLogic.m_pIns.GamePlayCount_TotalTxt.text);
        GameSession.Start(keepSaves: true);
        Assert.Equal(gold, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        Assert.Equal(score, GameRunningData.m_pIns.SingleStatisticsInfo.Score);
    }

    [Fact]
    public void ARunOfAHeroAtItsTopLevelCountsOnceInTheRecordsAndItsDoubledGoldIsPaid()
    {
        HeroesAndItemsTests.OpenCharacterPanel();
        GameRunningData data = GameRunningData.m_pIns;
        data.UpdateGold(100000);
        data.UpdateGem(1000);
        GameSession.Play("click UI Root/PopPackage/upgradeBtnPrefab(Clone)", "frames 5");
        for (int i = 0; i < 30 && !data.RoleLevelMax(data.CurHeroType); i++) GameSession.Play("call UpgradePanelLogic.Invoke_UpgradeNormal");
        GameSession.Play("call MaxLevelTip.Invoke_CloseMaxLevel", "call UpgradePanelLogic.Invoke_Return", "frames 5",
            "click UI Root/PopPackage/startBtnPrefab(Clone)", "frames 5");
        int gold = (int)data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;
        HeroesAndItemsTests.RunToItsEnd();
        CurStatistics run = (CurStatistics)RoleRunLogic.m_pIns.CurStatisticsInfo;
        int runGold = run.Gold;
        Assert.True(Until(() => run.Gold == runGold * 2));   // the top level's double gold, paid after the settlement
        GameSession.Play("frames 150");
        Assert.Equal(gold + run.Gold, (int)data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        Assert.Equal(1, data.TotalStatisticsInfo.GamePlayCount);
        Assert.Equal(runGold, data.TotalStatisticsInfo.Gold);
    }

    /// <summary>A frame of a run in which the player swipes into the lane of the next power-up ahead, once it is near.</summary>
    static void Steer()
    {
        Transform next = SceneBuilder.m_pIns.GetComponentsInChildren<RoadItem>().Select(item => item.transform)
            .Where(item => item.position.z > Runner.z).OrderBy(item => item.position.z).FirstOrDefault();
        if (next != null && next.position.z < Runner.z + 40f && Mathf.Abs(next.position.x - Runner.x) > 1.5f)
            GameSession.Play(next.position.x < Runner.x ? "swipe left" : "swipe right", "frames 10");
        else GameSession.Play("frames 1");
    }

    [Fact]
    public void PowerUpsOnTheRoadTakeEffectAndALotteryCoinSpinsTheSlotMachineAtTheEnd()
    {
        UnityEngine.Random.seed = 51;   // the same roads each time: a lottery coin, a dash, then a magnet
        StartRun();
        CurStatistics run = (CurStatistics)RoleRunLogic.m_pIns.CurStatisticsInfo;
        Assert.True(Until(() => { Steer(); return RoleRunLogic.m_pIns.BeSorbCoin(); }));
        Assert.Equal(1, run.LotteryCoinCount);
        int gold = run.Gold;
        float z = Runner.z;
        Assert.True(Until(() => Runner.z > z + 25f));
        Assert.Equal(0f, Runner.x, 1);
        Assert.True(run.Gold >= gold + 2);   // the coins of the other lanes ahead were drawn in
        // The first fall's forced revive; at the second the revive is refused, and the slot machine spins the coin, then ends.
        Assert.True(Until(() => { Steer(); return PKTutorialDialogManager.m_pIns.DialogObj != null; }));
        GameSession.Play("click PKTutorialDialogManager/Dialog(Clone)/Mask", "frames 60", "click PKTutorialDialogManager/Dialog(Clone)/Mask",
            "call MainPanelLogic.Invoke_BuyRevive");
        Assert.True(Until(() => { Steer(); return GameUIController.m_pIns.haveShowResurrect; }));
        GameSession.Play("call MainPanelLogic.Invoke_ResurrectNoReturn", "frames 5");
        Assert.Equal(MACHINE_STATE.SLOT_SPIN, UI_SlotMachine.m_pIns.m_State);
        Assert.Equal(0, LotteryManager.m_pIns.LRunningData.LotteryCount);
        GameSession.Play("call UI_SlotMachine.PullSlot", "frames 200");
        Assert.Equal(PANEL_NAME.FINISH_PANEL, Panel);
        Assert.False(MainPanelLogic.m_pIns.LotteryPanel.activeSelf || UILogic.m_pIns.inLottorPanel);
    }

    [Fact]
    public void PauseStopsTheRunItsResumeGoesOnAfterTheCountAndReturnLeavesToTheMenu()
    {
        StartRun();
        Assert.False(MainPanelLogic.m_pIns.GameNewRecord.activeSelf);   // no record passed: no banner
        GameSession.Play("call MainPanelLogic.Invoke_Pause", "frames 1", "swipe left");
        Vector3 stopped = Runner;
        GameSession.Play("frames 30");
        Assert.Equal(PANEL_NAME.PAUSE_PANEL, Panel);
        Assert.Equal(stopped, Runner);
        GameSession.Play("call PausePanelLogic.Invoke_BackToGame", "frames 60");
        Assert.Equal(PANEL_NAME.MAIN_PANEL, Panel);
        Assert.Equal(stopped, Runner);   // the count of four seconds runs first
        Assert.True(Until(() => Runner.z > stopped.z, 150));
        GameSession.Play("frames 10");
        Assert.Equal(stopped.x, Runner.x, 1);   // the swipe made while paused is not carried out
        GameSession.Play("key Escape", "frames 1", "call PausePanelLogic.Invoke_Return", "frames 5");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, Panel);
        Assert.False(CameraFocus.GameStartTruly);
    }

    static string Dialog { get { return TutorialDialogManager.m_pIns.DialogObj == null ? null : TutorialDialogManager.m_pIns.ContentLst[TutorialDialogManager.m_pIns.DialogIndex - 1].TalkStr; } }

    /// <summary>Taps the tutorial's dialog on (a tap while its text is still coming shows it all).</summary>
    static void TapDialog()
    {
        GameSession.Play("frames 60");
        if (!UIDialogShow.m_pIns.ShowOver) GameSession.Play("click TutorialDialogManager/Dialog(Clone)/Mask");
        GameSession.Play("click TutorialDialogManager/Dialog(Clone)/Mask", "frames 1");
    }

    /// <summary>A frame of a run in which the player swipes out of the lane of an obstacle ahead (or jumps, when every lane is blocked).</summary>
    static void Dodge()
    {
        Func<float, float, bool> blocked = (lane, from) =>
        {
            foreach (Collider c in SceneBuilder.m_pIns.GetComponentsInChildren<Collider>())
                if (!c.isTrigger && RoleControl.tagHitHpMap.ContainsKey(c.gameObject.tag) && Mathf.Abs(c.transform.position.x - lane) < 1.2f
                    && c.transform.position.z > from && c.transform.position.z < Runner.z + 20f) return true;
            return false;
        };
        float now = Mathf.Round(Runner.x / 2f) * 2f;
        string swipe = !blocked(now, Runner.z) || GameUIController.m_pIns.m_PauseGame ? "frames 1" : now > -2f && !blocked(now - 2f, Runner.z - 3f) ? "swipe left"
            : now < 2f && !blocked(now + 2f, Runner.z - 3f) ? "swipe right" : "swipe up";
        GameSession.Play(swipe);
    }

    [Fact]
    public void ANewGameHasTheTutorialWhichPlaysToItsLastDialogAndTheNextStartHasNone()
    {
        GameSession.Start();
        Assert.True(TutorialManager.m_pIns.m_Enable);
        GameSession.Play("call InitPanelLogic.Invoke_CharacterPanel");
        // The dialogs go on with a tap when their text is all shown; the fifth starts the run on the tutorial's road.
        Assert.True(Until(() => { GameSession.Play("frames 30", "click TutorialDialogManager/Dialog(Clone)/Mask"); return CameraFocus.GameStartTruly; }, 30));
        Assert.Equal(PANEL_NAME.MAIN_PANEL, Panel);
        Assert.Equal(13001, (int)SceneBuilder.m_pIns.m_CurrentRoad.m_ID);   // Tutorial_1 in the road table
        Assert.True(Until(() => TutorialJump.JumpTutorialFlag));   // the jump step waits for a swipe up
        GameSession.Play("frames 30");
        Assert.True(GameUIController.m_pIns.m_PauseGame);
        GameSession.Play("swipe up");
        Assert.False(GameUIController.m_pIns.m_PauseGame);
        // The attack step: the first roadside monster near stops the game for the dialog that unlocks the tap attack.
        Assert.True(Until(() => TutorialAttack.m_pIns.AttackTip.activeSelf));
        Assert.True(GameUIController.m_pIns.m_PauseGame);
        TapDialog();
        Assert.False(GameUIController.m_pIns.m_PauseGame || TutorialAttack.m_pIns.AttackTip.activeSelf);
        Assert.True(Until(() => TutorialSwitchRoad.LeftTutorialFlag));
        Assert.True(((TutorialTurn)TutorialManager.m_pIns.TutorialLst[0]).m_LeftArrow.activeSelf);   // the arrow that the turn hint shows
        GameSession.Play("swipe left", "frames 10");
        Assert.True(Runner.x < -1.5f);
        GameSession.Play("frames 5", "key Space", "frames 1");   // a tap: the attack the dialog taught
        Assert.Equal(CharacterState.Attacking, RoleControl.m_pIns.m_characterState);
        // Taps hit the nearest monster ahead once it is close enough (MonsterManager.AttackMonster).
        Assert.True(Until(() => { GameSession.Play("key Space", "frames 1"); return RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill == 1; }, 300));
        Assert.True(Until(() => TutorialSwitchRoad.RightTutorialFlag));
        GameSession.Play("swipe right");
        // The magnet ahead stops the game for its two dialogs, the tutorial's key node; the run goes on to take it.
        Assert.True(Until(() => Dialog != null));
        Assert.StartsWith("快看，这是自动吸收金币的磁铁", Dialog);
        TapDialog();
        TapDialog();
        Assert.True(TutorialDialogManager.m_pIns.FinishKeyNode());
        Assert.True(Until(() => RoleRunLogic.m_pIns.BeSorbCoin()));
        // Past the finish line the race ends for the upgrades the dialogs and the finger lead to, and a restart.
        Assert.True(Until(() => { Dodge(); return Dialog != null; }));
        Assert.True(Runner.z > TutorialDialogManager.FinishLinePosZ);
        TapDialog();
        Assert.Equal(PANEL_NAME.FINISH_PANEL, Panel);
        TapDialog();
        TapDialog();
        Assert.True(FinishPanelLogic.m_pIns.IsForceIntoUpgrade);
        GameSession.Play("call FinishPanelLogic.Invoke_UpgradeRole", "frames 30", "call NewPlayerPackageTip.Invoke_GetNewPlayerPackage",
            "call NewPlayerPackageTip.Invoke_CloseNewPlayerPackage");
        TapDialog();
        GameSession.Play("call UpgradePanelLogic.Invoke_UpgradeNormal");
        TapDialog();
        GameSession.Play("call UpgradePanelLogic.Invoke_UpgradeNormal");
        Assert.Contains("UI Root/UpgradePanel/HeroLevelTxt: LV:3", GameSession.Play("labels"));
        TapDialog();
        GameSession.Play("call UpgradePanelLogic.Invoke_Return", "call FinishPanelLogic.Invoke_PowerupItem", "call PowerupsPanelLogic.Invoke_UpgradICPPlane",
            "call PowerupsPanelLogic.Invoke_UpgradICPMagnet", "call PowerupsPanelLogic.Invoke_Return", "call FinishPanelLogic.Invoke_RestartGame");
        Assert.Equal(PANEL_NAME.MAIN_PANEL, Panel);
        // The boss race: the raccoon comes out after its distance, and runs away when chased far enough.
        Assert.True(Until(() => { Dodge(); return Dialog != null; }, 9000));
        Assert.StartsWith("快看，是浣熊强盗团伙", Dialog);
        TapDialog();
        TapDialog();
        Assert.False(CameraFocus.BossAnimStart);
        Assert.True(Until(() => { Dodge(); return Dialog != null; }, 9000));
        Assert.StartsWith("真厉害，你把大坏蛋打跑了", Dialog);
        TapDialog();
        Assert.Equal(PANEL_NAME.INIT_PANEL, Panel);
        TapDialog();
        TapDialog();
        Assert.Contains("TutorialDialogManager/Dialog(Clone)/Content: 加油度度！你一定能赢得大奖赛！", GameSession.Play("frames 60", "labels"));
        TapDialog();
        Assert.Equal(PANEL_NAME.DAILYLOG_PANEL, Panel);   // the day's log, shown first once a day
        Assert.False(TutorialManager.m_pIns.m_Enable);
        GameSession.Start(keepSaves: true);
        Assert.False(TutorialManager.m_pIns.m_Enable);
    }

    [Fact]
    public void TheTutorialsSkipButtonLeadsToTheUpgradePanel()
    {
        GameSession.Start();
        GameSession.Play("call InitPanelLogic.Invoke_CharacterPanel");
        Assert.True(Until(() => { GameSession.Play("frames 30", "click TutorialDialogManager/Dialog(Clone)/Mask"); return CameraFocus.GameStartTruly; }, 30));
        GameSession.Play("frames 30", "click UI Root/PopPackage/StepBtnPrefab(Clone)", "frames 5");   // the skip button: Invoke_StepTutor
        Assert.Equal(PANEL_NAME.UPGRADE_PANEL, Panel);
        GameSession.Start(keepSaves: true);
        Assert.False(TutorialManager.m_pIns.m_Enable);
    }

    [Fact]
    public void TheOptionsSwitchAndSaveTheSettingsAndAboutOpensAndCloses()
    {
        GameSession.Start();
        GameSession.Start(keepSaves: true);   // a later start: music, sound and tutorial off unless saved on
        Assert.False(GameRunningData.m_pIns.GameConfigInfo.MusicState);
        GameSession.Play("call InitPanelLogic.Invoke_OptionsPanel", "frames 5", "call OptionPanelLogic.Invoke_EnableMusic",
            "call OptionPanelLogic.Invoke_EnableTutorial", "call SettingPanelLogic.Invoke_SetSoundState true", "call OptionPanelLogic.Invoke_About");
        Assert.Equal(1f, AudioManager.m_pIns.m_MusicVolume);
        Assert.True(TutorialManager.m_pIns.m_Enable);
        Assert.True(OptionPanelLogic.m_pIns.About_Obj.activeSelf);
        GameSession.Play("call OptionPanelLogic.Invoke_CloseAout");
        Assert.True(OptionPanelLogic.m_pIns.SystemSettings_Obj.activeSelf && !OptionPanelLogic.m_pIns.About_Obj.activeSelf);
        GameSession.Start(keepSaves: true);
        SimpleGameConfigBase config = GameRunningData.m_pIns.GameConfigInfo;
        Assert.True(config.MusicState && config.SoundState && config.TutorialState);
    }

    [Fact]
    public void TheMusicPlaysAtTheMenuAndARunStartAndFollowsTheMusicSwitch()
    {
        GameSession.Start();
        MusicController music = MusicController.m_pIns;
        AudioSource menu = music.GetComponent<AudioSource>();
        Assert.True(menu.isPlaying);
        Assert.Equal(1f, menu.volume);   // a new game has its music on
        GameSession.Play("call InitPanelLogic.Invoke_OptionsPanel", "frames 5", "call OptionPanelLogic.Invoke_EnableMusic",
            "call OptionPanelLogic.Invoke_EnableTutorial");
        Assert.Equal(0f, menu.volume);
        GameSession.Play("key Escape", "frames 5");
        Run();
        Assert.False(menu.isPlaying);
        Assert.True(music.m_audioSource[1].isPlaying);   // tune 2, the run's
        Assert.Equal(0f, music.m_audioSource[1].volume);
    }

    [Fact]
    public void InRunItemsAreUsedFromStockAndAnEmptyStockOpensTheirShop()
    {
        StartRun();
        ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IPDash, 1, false);
        ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IPHealHP, 1, false);
        GameSession.Play("call MainPanelLogic.Invoke_UseIPDash", "call MainPanelLogic.Invoke_UseIPHealHP", "frames 1");
        Assert.True(RoleControl.m_pIns.m_bDash);
        Assert.Equal(0, ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IPDash));
        Assert.Equal(1, ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IPHealHP));   // refused at full HP
        Assert.False(GameUIController.m_pIns.m_PauseGame);
        GameSession.Play("call MainPanelLogic.Invoke_UseIPShield");
        Assert.False(RoleRunLogic.m_pIns.BeInShield);
        Assert.True(GameUIController.m_pIns.m_PauseGame && MainPanelLogic.m_pIns.buyItem);   // none left: the shop opens
    }
}
