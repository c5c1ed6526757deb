// PK mode, parent-child mode, the quiz panels and the run's slot machine, played through the host from the start.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameLogicNew;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test drives the game through GameSession commands and reads its state from the singletons'
/// m_pIns fields. Each test calls Start first, so no test depends on another test's panels or PK
/// progress.
/// </summary>
public class PkAndQuizTests
{
    /// <summary>Each test starts from the same random numbers, so its roads are the same in every run of it.</summary>
    public PkAndQuizTests() { UnityEngine.Random.seed = 1; }

    /// <summary>A start of the game (a new one unless the saves are kept) with the tutorial run switched off in the
    /// options, as a player who knows the game does. PKLogic is a plain singleton, which a new process starts without.</summary>
    static void Start(bool keepSaves = false)
    {
        // Clears PKLogic's private static instance field by reflection, so that PKLogic.m_pIns
        // builds a new one and no PK state from an earlier test carries over. If that field were
        // renamed, GetField would return null and SetValue would throw before the game starts.
        typeof(PKLogic).GetField("_pIns", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // Passing true keeps the saved data of the previous start; the first test uses this to
        // reopen the game with a PK tournament in progress.
        GameSession.Start(keepSaves);
        GameSession.Play("call InitPanelLogic.Invoke_OptionsPanel");
        // Presses the option only while the tutorial is still enabled, so a save that already has
        // it off gets no press. The bound of two presses keeps the loop finite if a press does not
        // switch it off.
        for (int i = 0; i < 2 && TutorialManager.m_pIns.m_Enable; i++) GameSession.Play("call OptionPanelLogic.Invoke_EnableTutorial", "frames 5");
        GameSession.Play("call OptionPanelLogic.Invoke_Return", "frames 5");
    }

    /// <summary>A menu button of the init panel (the day's log, shown first once a day, closed on the way).</summary>
    static void FromMenu(string button)
    {
        // If the daily log opened in place of the wanted panel, it is closed and the same button
        // is pressed again. A second press is not checked for, so the log is expected only once.
        GameSession.Play("call InitPanelLogic." + button, "frames 5");
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.DAILYLOG_PANEL)
            GameSession.Play("call DailyLogPanel.Invoke_CloseDailyLog", "call InitPanelLogic." + button, "frames 5");
    }

    /// <summary>
    /// Reads the persistent count of one chip type from the collection map as an int; a map with no
    /// entry for that type fails the lookup.
    /// </summary>
    static int Chips(StudyItemType type) { return (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[type].ItemCount; }

    static void Answer(QuesOptionsLogic[] options, bool right)
    {
        // FindIndex takes the first option whose rightness matches the flag, and its index becomes
        // the object's name suffix. This only works while the QuesOptions array keeps the order of
        // the objects QuesOptions0, QuesOptions1 and so on. With no matching option the index is
        // -1, and the path names an object that does not exist. The 35 frames let the answer's
        // feedback pass.
        GameSession.Play("call UI Root/QuestionPanel/QuesOptions" + System.Array.FindIndex(options, o => o.thisOptionIsRight == right)
            + ": QuesOptionsLogic.Invoke_ChoiceOption", "frames 35");
    }

    /// <summary>From the character panel into a run (the start items' panel passed), its opening camera flight over.</summary>
    static void StartRun()
    {
        // The start button opens the start items' panel, and its start call begins the run; the 90
        // frames cover the opening camera flight before any test acts in the run.
        GameSession.Play("click UI Root/PopPackage/startBtnPrefab(Clone)", "frames 5", "call ItemBeginPanelLogic.Invoke_StartGame", "frames 90");
    }

    /// <summary>The death that ends a run, its revive offer refused.</summary>
    static void EndRun()
    {
        // Calls the death directly, with no collision. The 30 frames let the revive offer come up
        // before it is refused, and the 5 after let the end panel show.
        GameUIController.m_pIns.EnterDeath(DEATH_TYPE.BLOCK);
        GameSession.Play("frames 30");
        MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();
        GameSession.Play("frames 5");
    }

    /// <summary>Into the first room of PK mode with its fee, and from the tree into the race with hero 1.</summary>
    static void StartFirstPKRace()
    {
        // The 500 coins pay the room's fee; the first test asserts that gold is 0 right after
        // entry, so a new save holds no gold beyond these 500.
        GameRunningData.m_pIns.AcceptReward(ChipType.Coin, 500);
        // Shows the PK entrance, enters the first room, and starts the current turn from the tree,
        // which lands on the character panel.
        GameSession.Play("call InitPanelLogic.Invoke_ShowPK", "call PKRoomInfo.Invoke_EnterRoom", "call PKTreeViewPanelLogic.Invoke_StartPKGame", "frames 5");
        RaceWithHero1();
    }

    /// <summary>From the character panel, where PK mode shows the theme's hero, into the race with hero 1.</summary>
    static void RaceWithHero1()
    {
        // Steps the preview back one role at a time until role 1 shows. The bound of 8 steps stops
        // the loop if role 1 never comes up, and the run then starts with whichever role is shown.
        for (int i = 0; i < 8 && CharacterPanelLogic.m_pIns.PreSeeRoleType != 1; i++) GameSession.Play("call CharacterPanelLogic.Invoke_LastPresentShowRole");
        StartRun();
    }

    /// <summary>The opponent knocked out by the player's weapon (twice for one with the revive skill): its end tip, then
    /// the comparison.</summary>
    static void WinPKRace()
    {
        // The loop ends as soon as the opponent counts as dead, so an opponent without the revive
        // skill takes one hit and one with it takes two.
        for (int i = 0; i < 2 && !RoleControl.m_pIns.NPCIsDead; i++)
        {
            UnityEngine.Object.FindObjectOfType<PKControl>().BeAttack(1000);   // the player's weapon hits
            GameSession.Play("frames 5");
        }
        // The labels dump must show the end tip's text; only then is that tip confirmed, which
        // opens the comparison panel.
        Assert.Contains("gameOverDesc: 对手的血量已经降为0", GameSession.Play("labels"));
        GameSession.Play("call PKEndTip.Invoke_PKGameOverOK", "frames 5");
    }

    [Fact]
    public void APKRaceWonAgainstItsOpponentLeadsToTheNextTurnAndIsSaved()
    {
        Start();
        StartFirstPKRace();
        Assert.Equal(0, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        // The rival is the opponent object for this turn, taken from the NPC map under the current
        // NPC type.
        GameObject rival = PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType].NPC4ThisTurn;
        Assert.True(rival.activeInHierarchy);
        GameSession.Play("frames 5");
        // After five frames, the progress bar's marker for the opponent tracks its real z position
        // to three decimal places.
        Assert.Equal(rival.transform.position.z, PKProgressbar.m_pIns.NPCInfo.CurPos.z, 3);
        GameSession.Play("frames 60");
        PKControl control = rival.GetComponent<PKControl>();
        Assert.Equal(control.CurPropety.NPCRunSpeed, control.RunSpeed);   // after its opening boost, its level's speed
        WinPKRace();
        Assert.Equal(PANEL_NAME.PKCONTRASTPANEL, UILogic.m_pIns.CurPanelName);
        // On a win the comparison panel hides the replay button; the losing test checks that it
        // shows.
        Assert.False(PKContrastPanelLogic.m_pIns.AgainBtn.activeSelf);
        GameSession.Play("call PKContrastPanelLogic.Invoke_Continue", "frames 5");
        Assert.Equal(PANEL_NAME.PKTREEVIEWPANEL, UILogic.m_pIns.CurPanelName);
        // Turns count down toward the final, so winning turn 4, the first, makes the current turn
        // 3.
        Assert.Equal(3, PKRunningLogic.m_pIns.TurnID);
        // The win is written to the turn-4 history entry, whose saved string ends in ;1;.
        Assert.EndsWith(";1;", LocalInfoLogic.m_pIns.GetString("PKHistoryItem4", ""));

        // A restart that keeps saves shows the archive tip on entering PK, and continuing resumes
        // at turn 3 with no second fee.
        Start(true);
        GameSession.Play("call InitPanelLogic.Invoke_ShowPK", "frames 5");
        Assert.True(Object.FindObjectOfType<PKArchiveTip>().gameObject.activeSelf);
        GameSession.Play("call PKArchiveTip.Invoke_ArchivePopContinue", "call PKTreeViewPanelLogic.Invoke_StartPKGame", "frames 5");
        Assert.Equal(PANEL_NAME.ITEMBEGIN_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(3, PKRunningLogic.m_pIns.TurnID);
    }

    [Fact]
    public void APKRaceLostEndsTheTournamentWithItsAwardUnlessTheTurnIsBoughtAgain()
    {
        Start();
        StartFirstPKRace();
        // A player's first death: the tutorial's dialog, then its free revive.
        GameUIController.m_pIns.EnterDeath(DEATH_TYPE.BLOCK);
        // As the player's first death, this one brings up the tutorial dialog. The two mask clicks
        // step through it, and afterwards its object is destroyed, which Unity's equality treats
        // as null.
        GameSession.Play("frames 30");
        Assert.True(PKTutorialDialogManager.m_pIns.DialogObj.activeInHierarchy);
        GameSession.Play("click PKTutorialDialogManager/Dialog(Clone)/Mask", "click PKTutorialDialogManager/Dialog(Clone)/Mask", "frames 5");
        Assert.True(PKTutorialDialogManager.m_pIns.DialogObj == null);
        Assert.Equal("免费复活", MainPanelLogic.m_pIns.fuhuo_TitleTxt.text);
        // The first revive offer is a free one, so buying it costs nothing, and the revive count
        // goes to 1.
        GameSession.Play("call MainPanelLogic.Invoke_BuyRevive", "frames 5");
        Assert.Equal(1, RoleRunLogic.m_pIns.CurStatisticsInfo.ReviveCount);

        // A second death ends the race as a loss, and on a loss the replay button shows.
        EndRun();
        Assert.True(PKContrastPanelLogic.m_pIns.AgainBtn.activeSelf);
        // With no gems, the replay fails and the comparison panel stays up.
        GameSession.Play("call PKContrastPanelLogic.Invoke_RestartThisTurn");
        Assert.Equal(PANEL_NAME.PKCONTRASTPANEL, UILogic.m_pIns.CurPanelName);   // no gems for the replay
        GameSession.Play("call PKContrastPanelLogic.Invoke_Continue", "frames 5");
        // Losing the first turn gives the achievement text of the sixteen-player round.
        Assert.Equal("16强", PKLoseOrGiveUpPanelLogic.m_pIns.AchievementTxt.text);
        GameRunningData.m_pIns.AcceptReward(ChipType.Gem, 2);
        // With two gems granted, buying the turn again spends both and returns to the character
        // panel; the turn stays at 4.
        GameSession.Play("call PKLoseOrGiveUpPanelLogic.Invoke_RestartThisTurn", "frames 5");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(0, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
        Assert.Equal(4, PKRunningLogic.m_pIns.TurnID);

        RaceWithHero1();
        EndRun();
        // A second loss, this time with no replay bought. Restarting PK pays the turn's award of
        // 100 gold, goes back to the entrance, and clears the saved history.
        GameSession.Play("call PKContrastPanelLogic.Invoke_Continue", "frames 5");
        int gold = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;
        GameSession.Play("call PKLoseOrGiveUpPanelLogic.Invoke_RestartPK", "frames 5");
        Assert.Equal(PANEL_NAME.PKENTERANCEPANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(gold + 100, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        Assert.Equal("", LocalInfoLogic.m_pIns.GetString("PKHistoryItem4", ""));
    }

    [Fact]
    public void WinningTheFinalMakesTheChampionAndOpensTheNextRoom()
    {
        // Overrides the constructor's seed of 1; the comment on this line gives the reason the
        // other roads are not used.
        UnityEngine.Random.seed = 2;   // the first opponent's skill adds to its score at the race's end
        Start();
        StartFirstPKRace();
        for (int turn = 4; turn >= 1; turn--)
        {
            // From turn 3 on, the tree's start leads to the start items' panel, whose start call
            // begins the race; the first turn came through StartFirstPKRace instead.
            if (turn < 4) GameSession.Play("call PKTreeViewPanelLogic.Invoke_StartPKGame", "call ItemBeginPanelLogic.Invoke_StartGame", "frames 90");
            PKStatisticsInfo rival = PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType].CurStatisticsInfo;
            // The opponent's score must equal its own run length, so no bonus from an earlier race
            // carries over.
            Assert.Equal((int)rival.Length, rival.Score);   // its own run's score: no bonus of an earlier race carried in
            WinPKRace();
            // The 60 frames let the comparison panel's continue reach the tree, or the champion
            // panel after the final.
            GameSession.Play("call PKContrastPanelLogic.Invoke_Continue", "frames 60");
        }
        Assert.Equal(PANEL_NAME.PKCHAMPIONPANEL, UILogic.m_pIns.CurPanelName);
        // Winning the final leaves 10 gems on a save that had none and unlocks room 2. The current
        // model ID and the turn-1 history are left unset or cleared, so a new tournament starts
        // fresh.
        Assert.Equal(10, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
        Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("PKModelUnLock2", 0));
        Assert.Equal(-1, LocalInfoLogic.m_pIns.GetInt("CurModelID", -1));
        Assert.Equal("", LocalInfoLogic.m_pIns.GetString("PKHistoryItem1", ""));
    }

    [Fact]
    public void LeavingPKAsksFirstOnTheTreeAndInTheRace()
    {
        Start();
        StartFirstPKRace();
        // Leaving the race from the pause panel asks through the in-game exit tip instead of
        // leaving at once.
        GameSession.Play("call MainPanelLogic.Invoke_Pause", "call PausePanelLogic.Invoke_Return", "frames 5");
        Assert.True(Object.FindObjectOfType<PKExitInGameTip>().gameObject.activeSelf);
        GameSession.Play("call PKExitInGameTip.Invoke_ExitInGamePopOK", "frames 5");
        Assert.Equal(PANEL_NAME.PKLOSEORGIVEUPPANEL, UILogic.m_pIns.CurPanelName);   // given up: this turn's award
        GameSession.Play("call PKLoseOrGiveUpPanelLogic.Invoke_RestartPK", "frames 5");
        // Giving up pays the same turn award as a loss, 100 gold after the 500 fee was spent.
        Assert.Equal(100, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);

        // A fresh start, so the second half begins with no tournament in progress.
        Start();
        GameRunningData.m_pIns.AcceptReward(ChipType.Coin, 500);
        GameSession.Play("call InitPanelLogic.Invoke_ShowPK", "call PKRoomInfo.Invoke_EnterRoom", "key Escape");
        // Escape on the tree opens the exit tip. Answering no keeps the tree, and answering yes
        // leaves to the init panel with PK mode switched off.
        GameSession.Play("call PKExitTip.Invoke_ExitPKPopNO", "frames 5");
        Assert.Equal(PANEL_NAME.PKTREEVIEWPANEL, UILogic.m_pIns.CurPanelName);
        GameSession.Play("key Escape", "call PKExitTip.Invoke_ExitPKPopOK", "frames 5");
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.False(PKRunningLogic.m_pIns.BeInPKModel);
    }

    [Fact]
    public void ParentAndChildRaceOnceEachAndTheWinnerSpinsTheRewardSlot()
    {
        Start();
        FromMenu("Invoke_StartQinZi");
        GameSession.Play("call QinZiPanelLogic.Invoke_StartQinZiGame");
        // Parent-child mode is two runs. The game number shown during each run is 1, then 2, and
        // each run ends on the finish panel, whose continue leads on.
        for (int game = 1; game <= 2; game++)
        {
            GameSession.Play("call QinZiPanelLogic.Invoke_ContinueIntoQinZiGame", "frames 5");
            StartRun();
            Assert.Equal(game, QinZiLogic.m_pIns.CurrentGameNum);
            EndRun();
            Assert.Equal(PANEL_NAME.FINISH_PANEL, UILogic.m_pIns.CurPanelName);
            GameSession.Play("call FinishPanelLogic.Invoke_QinZiContinue", "frames 5");
        }
        Assert.Equal(PANEL_NAME.QINZIRESULT_PANEL, UILogic.m_pIns.CurPanelName);
        // The result panel's award text is the config's text for the winner, chosen by whether the
        // child won.
        Assert.Equal(QinZiConfig.IsChildWinAbideMap[QinZiLogic.m_pIns.ChildWin], QinZiPanelLogic.m_pIns.AwardAbide.text);
        // Scroll spins the reward slot. The 150 frames let it stop and return to the parent-child
        // panel, where the shown result is the slot manager's result and starts with a star.
        GameSession.Play("call QinZiResultPanelLogic.Invoke_StartQinZiLottory", "call QZSlotManager.Scroll", "frames 150");
        Assert.Equal(PANEL_NAME.QINZI_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(QZSlotManager.m_pIns.GetResult(), QinZiPanelLogic.m_pIns.LottoryResultTxt.text);
        Assert.StartsWith("★", QinZiPanelLogic.m_pIns.LottoryResultTxt.text);
    }

    [Fact]
    public void ParentAndChildModeIsLeftMidwayThroughItsExitTip()
    {
        Start();
        FromMenu("Invoke_StartQinZi");
        GameSession.Play("call QinZiPanelLogic.Invoke_StartQinZiGame", "call QinZiPanelLogic.Invoke_ContinueIntoQinZiGame", "frames 5");
        StartRun();
        GameSession.Play("call MainPanelLogic.Invoke_Pause", "call PausePanelLogic.Invoke_Return", "frames 5");
        // Answering yes in the exit tip during the run leaves parent-child mode, and the pause
        // panel is not left on screen.
        GameSession.Play("call QinZiExitTip.Invoke_QinZiExitYes", "frames 5");
        Assert.False(QinZiLogic.m_pIns.IsInQinZiMode);
        Assert.NotEqual(PANEL_NAME.PAUSE_PANEL, UILogic.m_pIns.CurPanelName);
    }

    [Fact]
    public void ThePreRunQuizGivesAMagicBoxForARightAnswerOnly()
    {
        Start();
        FromMenu("Invoke_CharacterPanel");
        GameSession.Play("click UI Root/PopPackage/startBtnPrefab(Clone)", "call ItemBeginPanelLogic.Invoke_PreAnswerStart", "frames 5");
        PreWarAnswerPanelLogic quiz = PreWarAnswerPanelLogic.m_pInstance;
        Assert.True(quiz.PreWarAnsPanel.activeSelf);
        // The option object is named by the wrong option's own option value, so the click needs no
        // index lookup. After 90 frames the panel is closed and no magic box is active, shown by
        // -1.
        GameSession.Play("call UI Root/PreAnswerPanel/Option" + quiz.PreWarQuesOptions.First(o => !o.thisOptionIsRight).ThisOption
            + ": PreWarQuesOptionsLogic.Invoke_ChoiceOption", "frames 90");
        Assert.False(quiz.PreWarAnsPanel.activeSelf);
        Assert.Equal(-1, MagicBoxManager.m_pIns.MBRunningData.CurActiveMB);
        GameSession.Play("call ItemBeginPanelLogic.Invoke_PreAnswerStart", "frames 5");
        // The second attempt picks the right option and activates a magic box. Two of the three
        // daily chances are then used, which leaves 1.
        GameSession.Play("call UI Root/PreAnswerPanel/Option" + quiz.PreWarQuesOptions.First(o => o.thisOptionIsRight).ThisOption
            + ": PreWarQuesOptionsLogic.Invoke_ChoiceOption", "frames 90");
        Assert.NotEqual(-1, MagicBoxManager.m_pIns.MBRunningData.CurActiveMB);
        Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("PreWarAnswerChance", 3));
    }

    [Fact]
    public void TheRunsSlotMachineSpinsItsLotteryCoinsAndPaysThePrizes()
    {
        Start();
        FromMenu("Invoke_CharacterPanel");
        StartRun();
        ((CurStatistics)RoleRunLogic.m_pIns.CurStatisticsInfo).LotteryCoinCount = 15;   // picked up in the run
        // With 15 lottery coins set on the run's statistics just before, this death opens the slot
        // machine once the revive offer is refused.
        GameUIController.m_pIns.EnterDeath(DEATH_TYPE.BLOCK);
        GameSession.Play("frames 30");
        MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();   // the revive offer refused
        GameSession.Play("frames 5");
        Assert.True(MainPanelLogic.m_pIns.LotteryPanel.activeSelf);
        // Each spin spends a coin; a prize respins after it, a revive (once in the bag of 15) closes the machine on the run.
        List<SLOT_ITEM> drawn = new List<SLOT_ITEM>();
        // Pulls only while the machine is in its spin state, at most 15 times. Each pull's result
        // is read after 120 frames.
        for (int i = 0; i < 15 && UI_SlotMachine.m_pIns.m_State == MACHINE_STATE.SLOT_SPIN; i++)
        {
            GameSession.Play("call UI_SlotMachine.PullSlot", "frames 120");
            drawn.Add(UI_SlotMachine.m_pIns.m_SpinResult);
        }
        // The revive ends the spins, so it is the last result drawn. The coins left are the 15
        // less the pulls made, and the run counts one revive.
        Assert.Equal(SLOT_ITEM.REVIVE, drawn.Last());
        Assert.Equal(15 - drawn.Count, LotteryManager.m_pIns.LRunningData.LotteryCount);
        Assert.Equal(1, RoleRunLogic.m_pIns.CurStatisticsInfo.ReviveCount);
        // After the revive's countdown, the lottery panel and the lottery flag are cleared and the
        // game is no longer paused.
        GameSession.Play("frames 150");   // the revive's count
        Assert.False(MainPanelLogic.m_pIns.LotteryPanel.activeSelf || UILogic.m_pIns.inLottorPanel || GameUIController.m_pIns.m_PauseGame);
        // The dash and double-coin prizes set their slot buff flags only when they were drawn.
        Assert.Equal(drawn.Contains(SLOT_ITEM.DASH), PropLogicManager.m_pIns.PropBoostAhead.BuffPropItemFlagBySlot);
        Assert.Equal(drawn.Contains(SLOT_ITEM.DOUBLE_COIN), PropLogicManager.m_pIns.PropDoubleCoin.BuffPropItemFlagBySlot);
    }

    [Fact]
    public void TheQuestionBoxGivesAChipForEachRightAnswer()
    {
        Start();
        FromMenu("Invoke_CharacterPanel");
        GameSession.Play("call CharacterPanelLogic.Invoke_QuestionButton", "call QuestionPanelLogic.Invoke_StartAnswer", "frames 5");
        QuestionPanelLogic quiz = QuestionPanelLogic.m_pIns;
        Assert.Equal(PANEL_NAME.QUESTION_PANEL, UILogic.m_pIns.CurPanelName);
        // One right answer moves the counter to the second of five questions; the four wrong
        // answers finish the set.
        Answer(quiz.QuesOptions, true);
        Assert.Equal("2/5", quiz.QuestionIndexTxt.text);
        for (int i = 0; i < 4; i++) Answer(quiz.QuesOptions, false);
        Assert.Equal(QuestionState.FINISH, quiz.CurQuestionState);
        GameSession.Play("call QuestionPanelLogic.Invoke_OpenBox", "frames 5");
        // Opening the box after one right answer gives one chip, of either the sugar or the
        // MeiXian type, and one of three chances is used.
        Assert.Equal(1, Chips(StudyItemType.SugarChip) + Chips(StudyItemType.MeiXianChip));
        Assert.Equal("2/3", quiz.RemainChanceTxt.text);
    }

    [Fact]
    public void OutOfQuizChancesMoreAreBoughtWithGemsUntilTheDaysLimit()
    {
        Start();
        FromMenu("Invoke_CharacterPanel");
        GameSession.Play("call CharacterPanelLogic.Invoke_QuestionButton");
        // Each pass starts a quiz and leaves it with Escape, using up one of the three chances.
        for (int i = 0; i < 3; i++) GameSession.Play("call QuestionPanelLogic.Invoke_StartAnswer", "key Escape", "frames 5", "call CharacterPanelLogic.Invoke_QuestionButton");
        // With the chances used up, starting again offers more chances. Accepting with no gems
        // leaves the panel in its regulation state instead of answering.
        GameSession.Play("call QuestionPanelLogic.Invoke_StartAnswer", "call MoreAnswerChanceTip.Invoke_MoreAnswerChanceYes");
        Assert.Equal(QuestionState.REGULATION, QuestionPanelLogic.m_pIns.CurQuestionState);   // no gems: the billing answers unpaid
        GameRunningData.m_pIns.AcceptReward(ChipType.Gem, 10);
        // Each purchase must reach the answer state. Together the ten purchases spend all ten
        // gems.
        for (int i = 0; i < 10; i++)
        {
            GameSession.Play("call QuestionPanelLogic.Invoke_StartAnswer", "call MoreAnswerChanceTip.Invoke_MoreAnswerChanceYes");
            Assert.Equal(QuestionState.ANSWER, QuestionPanelLogic.m_pIns.CurQuestionState);
            GameSession.Play("key Escape");
        }
        Assert.Equal(0, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
        // After the ten bought chances, the day's limit is reached, and a further start shows the
        // no-chance tip.
        GameSession.Play("call QuestionPanelLogic.Invoke_StartAnswer");
        Assert.True(QuestionPanelLogic.m_pIns.GetComponentInChildren<NoAnswerChanceTip>(true).gameObject.activeSelf);
    }
}
