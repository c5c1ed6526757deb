/*
 * Drives the run lifecycle through one scene-wide instance: starting and restarting runs, pausing,
 * death and revival, and end-of-run scoring. It does most of this by calling other managers'
 * singletons in a fixed order. A start goes through _invoke_StartGame, which resets everything via
 * RestartGame and leaves the game paused, and then RealStartGame, which unpauses it. A death goes
 * through EnterDeath, which schedules a revive or resurrect prompt by name with Invoke or shows
 * the PK game-over; RealDeath then submits the run. Remote settings arrive through ServerControl
 * events and are applied here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew.ItemLogic;
using UnityEngine;


public class GameUIController : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other scripts reach through this
    /// field.
    /// </summary>
    public static GameUIController m_pIns = null;

    /// <summary>
    /// The setter also forwards the flag to RoadSideMonsterManager when one exists. PauseGame
    /// additionally pauses SpeedManager, and the setter is private, so outside code pauses through
    /// PauseGame.
    /// </summary>
    public bool m_PauseGame
    {
        get
        {
            return _PauseGame;
        }
        private set
        {
            //脉冲传递暂停消息
            if (RoadSideMonsterManager.m_pIns != null)
            {
                RoadSideMonsterManager.m_pIns.Pause(value);
            }

            _PauseGame = value;
        }
    }
    private bool _PauseGame = false;

    public Transform DoorEffectRoot;
    /// <summary>
    /// EnterDeath records this in PK mode, and pkGameOverTip reads it to choose the game-over
    /// display.
    /// </summary>
    public PKEND_TYPE CurPKGameEndType = PKEND_TYPE.PlayerDeath;
    [HideInInspector]
    public bool haveShowResurrect;
    public bool IsTutorialRevive = false;

    [HideInInspector]
    public bool enableShare;
    [HideInInspector]
    public bool enableVideo;
    [HideInInspector]
    public bool enable_IAP_tip;
    [HideInInspector]
    public bool enableGameWin = true;

    /// <summary>
    /// Download link taken from the server settings and opened by Invoke_GotoDownLoadUrl; it stays
    /// empty until settings arrive.
    /// </summary>
    public string url = String.Empty;
    [HideInInspector]
    public string curPayChannel = String.Empty;

    private NewVersionTip _newVersionTipObj;

    void Awake()
    {
        m_pIns = this;
        // Keeps the screen awake during play and limits input to a single touch.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Input.multiTouchEnabled = false;
    }

    // Use this for initialization
    void Start()
    {
        UpdateGameNumberDisplay();
    }

    void Update()
    {
        if (!m_PauseGame)
        {
            computeScore(false);
        }
    }

    public void PauseGame(bool bPause)
    {
        m_PauseGame = bPause;
        SpeedManager.m_pIns.Pause(m_PauseGame);
    }

    /// <summary>
    /// Returns the scene to its pre-run state: it clears roads without building a first one, puts
    /// the camera back at its initial position and stays paused. Unlike RestartGame, it does not
    /// call RoleRunLogic.GameStart.
    /// </summary>
    public void ResetGame()
    {
        CountDownLogic.m_pIns.Reset();
        MainPanelLogic.m_pIns.SuperReviveFlag = false;
        RoleRunLogic.m_pIns.SetEnableSorbCoin(false);
        SceneStartObj.m_pIns.DestoryStartCoins();
        FlyControl.m_pIns.Init();
        RoleControl.m_pIns.Reset();
        SpeedManager.m_pIns.Reset(true);
        InitTips();
        PauseGame(true);
        SceneBuilder.m_pIns.ClearAllRoads();
        if (TutorialManager.m_pIns.m_Enable)
        {
            TutorialManager.m_pIns.ResetAllTutorial();
        }
        DeathControl.m_pIns.Reset();
        TouchScreenInput.m_pIns.Reset();
        SceneStartObj.m_pIns.SetActive(true);
        SceneStartObj.m_pIns.SetAvataActive(true);
        AudioManager.m_pIns.SetPause(false);
        CameraFocus.m_pIns.ResetToInit();//本函数一调用直接设置摄像机到最初位置 也就是非游戏中状态
        SwitchRoleTextureLogic.m_pIns.Reset();
        BossViewLogic.m_pIns.HideHP();
        MudTrpLogic.m_pIns.ResetMud();
    }

    /// <summary>
    /// Builds a fresh run: it clears and re-creates the first road, arms touch input and calls
    /// RoleRunLogic.GameStart with the begin-item flag. PauseGame(true) keeps the run frozen until
    /// RealStartGame unpauses it.
    /// </summary>
    private void RestartGame(bool _useBeginItem = true)
    {
        SceneStartObj.m_pIns.DestoryStartCoins();
        FinishPanelLogic.m_pIns.HidBuffObj();
        FlyControl.m_pIns.Init();
        RoleControl.m_pIns.Reset();
        SpeedManager.m_pIns.Reset(true);
        InitTips();
        MainPanelLogic.m_pIns.SumDeltaScore = 0;
        MainPanelLogic.m_pIns.InitItemBtn();
        FinishPanelLogic.m_pIns.Reset();
        PauseGame(true);
        SceneBuilder.m_pIns.ClearAllRoads();
        TutorialManager.m_pIns.ShowFreePackageState = true;
        if (TutorialManager.m_pIns.m_Enable)
        {
            TutorialManager.m_pIns.ResetAllTutorial();
        }
        SceneBuilder.m_pIns.CreateFirstRoad();
        DeathControl.m_pIns.Reset();
        TouchScreenInput.m_pIns.m_bStart = true;
        SceneStartObj.m_pIns.SetActive(true);
        SceneStartObj.m_pIns.SetAvataActive(true);
        AudioManager.m_pIns.SetPause(false);
        RoleRunLogic.m_pIns.GameStart(_useBeginItem);
        RoadSideMonsterManager.m_pIns.Reset();
    }

    /// <summary>
    /// With the begin item in use, it first calls GameRealStart. Then it either plays the camera's
    /// start animation or, when the role is on the paper plane, turns off the plane collider
    /// instead.
    /// </summary>
    private void CameraSet(bool _useBeginItem)
    {
        if (_useBeginItem) { RoleRunLogic.m_pIns.GameRealStart(true); }

        if (!RoleRunLogic.m_pIns.IBPaperPlane)
        {
            CameraFocus.m_pIns.StartAnim_Begin();
        }
        else
        {
            RoleControl.m_pIns.SetPlaneCollider(false);
        }
    }

    public void _invoke_StartGame()
    {
        SceneStartObj.m_pIns.SetAvataActive(false);

        // The hero's appear sound is skipped only while a tutorial is running and its key node is
        // not yet finished.
        if (!TutorialManager.m_pIns.m_Enable || (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.FinishKeyNode()))
        {
            RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetAppearSoundName());
        }

        RestartGame(true);
        RoleControl.m_pIns.PlayStartPaperAnim();

        // Early in the tutorial (dialog index below 16) the fly state is forced off. Otherwise it
        // is on exactly when at least one IBPlane item remains.
        if (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.DialogIndex < 16)
        {
            CameraFocus.m_pIns.SetFlyState(false);
        }
        else
        {
            CameraFocus.m_pIns.SetFlyState(ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBPlane) > 0);
        }

        if(PKRunningLogic.m_pIns.BeInPKModel)
        {
            MusicController.m_pIns.PlayMusicByIndex(3);
        }
        else
        {
            MusicController.m_pIns.PlayMusicByIndex(2);
        }

        //教学关boss逻辑处理
        if (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.FinishKeyNode())
        {
            BossLogicManager.m_pIns.Init();
        }
        else if (!TutorialManager.m_pIns.m_Enable)
        {
            // Boss logic is initialised in a tutorial past its key node and in normal non-PK runs.
            // PK runs and tutorials before the key node only hide the boss icons.
            if(PKRunningLogic.m_pIns.BeInPKModel)
            {
                //PK跑酷不初始化boss逻辑 仍然隐藏boss图标
                BossViewLogic.m_pIns.HideAllBossIcon();
            }
            else
            {
                BossLogicManager.m_pIns.Init();
            }
        }
        else
        {
            BossViewLogic.m_pIns.HideAllBossIcon();
            //由于没有播放教学音效 不必继续出现图标
        }

        TutorialDialogManager.m_pIns.LoadTutorialInfo();
        TutorialManager.m_pIns.StartTutorial();
        BossLogicManager.m_pIns.BossSpotLightContrl(false);
    }

    /// <summary>
    /// Second half of a start, after _invoke_StartGame: the countdown is initialised before the
    /// game is unpaused.
    /// </summary>
    public void RealStartGame()
    {
        CameraSet(true);
        CountDownLogic.m_pIns.Init();//设置开始游戏前畫面變黑的時間
        PauseGame(false);
    }

    public void _invoke_ReplayGame()
    {
        _invoke_StartGame();
    }

    /// <summary>
    /// With SubmitToRecord set, it updates and saves the run's statistics and collections. It then
    /// walks every StudyItemType by name and, for each role chip, tries to unlock every hero type
    /// that chip maps to.
    /// </summary>
    private void computeScore(bool SubmitToRecord)
    {
        if (SubmitToRecord)
        {
            RoleRunLogic.m_pIns.UpdateCurStatisticsInfo();
            GameRunningData.m_pIns.CollectionManager.SumbitAndSave2Local();

            string[] itemStrs = System.Enum.GetNames(typeof(StudyItemType));
            for (int i = 0; i < itemStrs.Length; i++)
            {
                StudyItemType item = ExMethod.Convert2EnumType<StudyItemType>(itemStrs[i]);
                if (ExMethods.IsRoleChip(item))
                {
                    IList<int> typeList = ChipManager.m_pIns.ConfigInfo.GetHeroTypeByChipType(item);
                    for (int j = 0; j < typeList.Count; j++)
                    {
                        GameRunningData.m_pIns.UnlockHeroByChips(item, typeList[j]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The case is picked by dialog index relative to TutorialBossNode. For example, with
    /// TutorialBossNode 10, index 12 pauses and shows dialog 22 without reviving. Index 11 with the
    /// key node finished revives plainly. Every other case revives and sends HERO_DIE to the
    /// tutorial.
    /// </summary>
    public void TutorialRevive()
    {
        if(TutorialManager.m_pIns.IsBossTutorial() 
            && TutorialDialogManager.m_pIns.DialogIndex > TutorialDialogManager.m_pIns.TutorialBossNode + 1)
        {
            PauseGame(true);
            TutorialDialogManager.m_pIns.TutorialDialogLogicNew(22);
            SoundPlayerController.m_pIns.PlaySoundByName("Bobo_", "Teach_10");
        }
        else if(TutorialManager.m_pIns.IsBossTutorial() 
            && TutorialDialogManager.m_pIns.FinishKeyNode()
            && TutorialDialogManager.m_pIns.DialogIndex <= TutorialDialogManager.m_pIns.TutorialBossNode + 1)
        {
            Revive();
        }
        else
        {
            Revive();
            TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.HERO_DIE);
        }
    }

    /// <summary>
    /// Returns true only when the count stored under ReviveCount4Tutorial is 0. In that case the
    /// count becomes 1, PK tutorial dialog 3 plays and 1 is saved. Later calls compute 2, return
    /// false and save nothing, so the stored count stays 1.
    /// </summary>
    private bool showTutorialRevive()
    {
        int reviveCount = LocalInfoLogic.m_pIns.GetInt("ReviveCount4Tutorial", 0);
        if (++reviveCount == 1)
        {
            PKTutorialDialogManager.m_pIns.TutorialDialogLogic(3, null);
            SoundPlayerController.m_pIns.PlaySoundByName("Bobo_", "Teach_6");
            LocalInfoLogic.m_pIns.SetInt("ReviveCount4Tutorial", reviveCount);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The delayed calls name methods by string through MonoBehaviour.Invoke, so renaming
    /// TutorialRevive or ShowResurrectTip breaks them without a compile error.
    /// </summary>
    public void EnterDeath(DEATH_TYPE inDeathType, PKEND_TYPE _pkEndType = PKEND_TYPE.PlayerDeath)
    {
        // 若在Tutorial中，则调用教学复活
        if (TutorialManager.m_pIns.m_Enable)
        {
            Invoke("TutorialRevive", 0.7f);
        }
        else
        {
            // In PK mode only a player death offers a resurrect; any other end type goes straight
            // to the game-over display with no delay.
            if (PKRunningLogic.m_pIns.BeInPKModel)
            {
                NPCViewLogic.m_pIns.HideHP();
                CurPKGameEndType = _pkEndType;

                if (_pkEndType == PKEND_TYPE.PlayerDeath)
                {
                    Invoke("ShowResurrectTip", 0.7f);
                }
                else
                {
                    pkGameOverTip();
                }
            }
            else
            {
                Invoke("ShowResurrectTip", 0.8f);
            }
        }
    }

    public void ShowResurrectTip()
    {
        PauseGame(true);

        // The first-time tutorial prompt replaces the normal resurrect prompt and its failure
        // sounds.
        if (!showTutorialRevive())
        {
            MainPanelLogic.m_pIns.ShowResurrectTipReal();
            // Random.Range with ints excludes the upper bound, so this picks 1 or 2, giving
            // Failure1 or Failure2.
            int SoundId = UnityEngine.Random.Range(1, 3);
            RoleRunLogic.m_pIns.PlayHeroSound("Failure" + SoundId);
            SoundController.m_pIns.PlaySoundByName("Failure");
        }
    }

    /// <summary>
    /// Same prompt as ShowResurrectTip, but it marks the revive as tutorial-driven and skips the
    /// first-time check.
    /// </summary>
    public void ShowTutorialResurrectTip()
    {
        IsTutorialRevive = true;
        PauseGame(true);
        MainPanelLogic.m_pIns.ShowResurrectTipReal();
        int SoundId = UnityEngine.Random.Range(1, 3);
        RoleRunLogic.m_pIns.PlayHeroSound("Failure" + SoundId);
        SoundController.m_pIns.PlaySoundByName("Failure");
    }

    void pkGameOverTip()
    {
        PauseGame(true);
        PKEntrancePanelLogic.m_pIns.ShowPKGameOver(CurPKGameEndType);
    }

    /// <summary>
    /// Opens the end-of-game panels and submits the run's statistics and chip unlocks through
    /// computeScore(true).
    /// </summary>
    public void RealDeath()
    {
        UILogic.m_pIns.EndGameOpenPanel();

        computeScore(true);
    }

    /// <summary>
    /// Restores the role and its systems after a death, passing _rate to RoleControl.Revive. It
    /// then pauses again and starts the countdown.
    /// </summary>
    public void Revive(float _rate = 1f)
    {
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            PKProgressbar.m_pIns.UpdateRoleState(PKStatus.Revive);
        }
        MainPanelLogic.m_pIns.SuperReviveFlag = false;
        RoleRunLogic.m_pIns.SetEnableSorbCoin(false);
        SoundController.m_pIns.PlaySoundByName("Revive");
        RoleControl.m_pIns.Revive(_rate);
        SpeedManager.m_pIns.SetEnable(true);
        CameraFocus.m_pIns.Reset();
        AudioManager.m_pIns.SetPause(false);
        MusicController.m_pIns.PlayMusicByIndex(2);

        EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_REVIVE, RoleControl.m_pIns.transform.position, RoleControl.m_pIns.transform.rotation);

        PauseGame(true);
        CountDownLogic.m_pIns.CountDownStart();

        // Speed is cut by REVIVE_REDUCE_SPEED only above REVIVE_TEST_SPEED; slower runs keep their
        // speed.
        if (SpeedManager.m_pIns.speed > SpeedManager.REVIVE_TEST_SPEED)
        {
            SpeedManager.m_pIns.ChangeSpeed(-SpeedManager.REVIVE_REDUCE_SPEED);
        }
        //复活时清理掉分数倍增数据
        ScoreMultipleLogic.m_pIns.ResetMultiply();

        // Counts revives in the run's statistics, which computeScore(true) later records.
        ++RoleRunLogic.m_pIns.CurStatisticsInfo.ReviveCount;
    }

    void InitTips()
    {
        MainPanelLogic.m_pIns.GameStart();
    }

    public void UpdateGameNumberDisplay()
    {
        // Distance is truncated to a whole number, and ProcDistanceTip returns -1 when no tip
        // applies.
        int iLength = (int)RoleRunLogic.m_pIns.CurStatisticsInfo.Length;
        int iTipsIndex = RoleRunLogic.m_pIns.ProcDistanceTip(iLength);
        if (iTipsIndex != -1)
        {
            MainPanelLogic.m_pIns.ShowDistanceTips(iTipsIndex);
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
    }

    public void _invoke_Share()
    {
        // Sharing is ignored while a tutorial runs.
        if (TutorialManager.m_pIns.m_Enable)
        {
            return;
        }

        FinishPanelLogic.m_pIns.ShareHighScorePanelShow();
    }

    //========================================================================//

    public void Invoke_GotoDownLoadUrl()
    {
        Application.OpenURL(url);
    }

    void OnConnectionSuccess(string[] strs)
    {
    }

    void OnConnectionFailed(string[] strs)
    {
    }

    /// <summary>
    /// Registers the HaveNewVersionPanel tip on first access and reuses it afterwards.
    /// </summary>
    private NewVersionTip newVersionTipObj
    {
        get
        {
            if (null == _newVersionTipObj)
            {
                _newVersionTipObj = PopPackageLogic.m_pIns.RegistTip<NewVersionTip>("HaveNewVersionPanel");
            }

            return _newVersionTipObj;
        }
    }

    /// <summary>
    /// The flags differ in strictness. enableUpdate and enable_IAP_TIP count as on only when
    /// exactly "1", while enableShare and enableAD count as on for any value other than "0",
    /// including null or empty.
    /// </summary>
    void OnGetServerControlSuccess(ServerInfo info)
    {
        url = info.downloadURL;
        if (info.enableUpdate == "1")
        {
            newVersionTipObj.Show();
        }
        enableShare = info.enableShare != "0";
        if (enableShare)
        {
            // The share setup receives the raw flag string, then the finish panel is hidden again.
            FinishPanelLogic.m_pIns.ShareCodeInit(info.enableShare);
            FinishPanelLogic.m_pIns.gameObject.SetActive(false);
        }

        enableVideo = info.enableAD != "0";
        enable_IAP_tip = info.enable_IAP_TIP == "1";
        //切换支付方式
        curPayChannel = info.pay_Channel;
        // int.Parse throws on a null or non-numeric channel, and by then curPayChannel has already
        // been stored.
        PGNativeInterface.Instance.SetPayChannelID(int.Parse(info.pay_Channel));
    }

    void OnGetServerControlFailed()
    {
    }

    /// <summary>
    /// The events are static, so each subscription added here is removed in OnDisable; otherwise a
    /// disabled or destroyed controller would still receive callbacks.
    /// </summary>
    void OnEnable()
    {
        ServerControl.OnConnectionSuccess += OnConnectionSuccess;
        ServerControl.OnConnectionFailed += OnConnectionFailed;
        ServerControl.OnGetServerControlInfoSuccess += OnGetServerControlSuccess;
        ServerControl.OnGetServerControlInfoFailed += OnGetServerControlFailed;
    }

    void OnDisable()
    {
        ServerControl.OnConnectionSuccess -= OnConnectionSuccess;
        ServerControl.OnConnectionFailed -= OnConnectionFailed;
        ServerControl.OnGetServerControlInfoSuccess -= OnGetServerControlSuccess;
        ServerControl.OnGetServerControlInfoFailed -= OnGetServerControlFailed;
    }
}
