/*
 * Runs the PK entrance screen: it owns the model rooms and switches the main and character panels
 * into and out of PK mode. On Init it loads the saved progress and offers to resume a run or claim
 * a championship. The archive, exit, in-game exit and end popups are created on first use through
 * PopPackageLogic and lead back to the Invoke_ handlers here. HaveShowExit and HaveShowExitInGame
 * record which exit popup is open.
 */
using GameLogicNew.ItemLogic;
using UnityEngine;

public class PKEntrancePanelLogic : MonoBehaviour {
    public PKRoomInfo[] RoomInfo;

    private static PKEntrancePanelLogic _pIns = null;
    /// <summary>
    /// If no instance has run Awake yet, asks UILogic to register the panel first, then returns
    /// whatever _pIns holds after that.
    /// </summary>
    public static PKEntrancePanelLogic m_pIns {
        get {
            if (_pIns == null)
                UILogic.m_pIns.RegistPanel(PANEL_NAME.PKENTERANCEPANEL, "PKEntrancePanel");
            return _pIns;
        }
        private set { _pIns = value; }
    }

    void Awake() {
        m_pIns = this;
        // PKReset on load puts the main and character panels into their non-PK state; Init later
        // calls PKSet to switch them over.
        PKReset();

        for (int i = 0; i < RoomInfo.Length; i++) {
            // Every room shares MainPanelLogic's ThemeIcon.
            RoomInfo[i].ThemeIcon = MainPanelLogic.m_pIns.ThemeIcon;
        }
    }

    public void Init() {
        PKSet();
        PKLogic.m_pIns.PKProgressInfoObj.LoadLocalArchive();
        for (int i = 0; i < RoomInfo.Length; i++) {
            // Rooms get 1-based model IDs, so RoomInfo[id - 1] is the room for model id, as
            // Invoke_ArchivePopContinue uses it.
            RoomInfo[i].Init(i + 1);
        }
        ShowPKProgress();
    }

    /// <summary>
    /// 是否显示存档弹窗
    /// </summary>
    public void ShowPKProgress() {
        Debug.Log("PopPackageLogic.m_pIns.IsShowPKIF = " + PopPackageLogic.m_pIns.IsShowPKIF);
        // Runs only when PopPackageLogic's IsShowPKIF is false and some history exists, and the
        // lowest recorded turn decides. A won turn 1 shows the champion panel; otherwise a won
        // turn moves to the next one down. E.g. a won min key 3 gives the archive popup for turn
        // 2, while a lost turn 3 resumes at 3.
        if (!PopPackageLogic.m_pIns.IsShowPKIF && PKLogic.m_pIns.PKHistoryInfo.HistoryMap.Count > 0) {
            int turn = PKLogic.m_pIns.PKHistoryInfo.HistoryMap.GetMinKey();
            if (turn == 1 && PKLogic.m_pIns.PKHistoryInfo.HistoryMap[turn].Success) {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.PKCHAMPIONPANEL, "PKChampionPanel");
                PKChampingPanel.m_pIns.InitShow();
                UILogic.m_pIns.BringIn(PANEL_NAME.PKCHAMPIONPANEL);
            } else {
                if (PKLogic.m_pIns.PKHistoryInfo.HistoryMap[turn].Success) {
                    --turn;
                }
                ShowArchivePop(turn);
            }
        }
    }

    private PKArchiveTip _pkArchiveTipObj;
    /// <summary>
    /// Tip popups are registered through PopPackageLogic on first use and cached, and the archive
    /// tip also receives this panel via Init.
    /// </summary>
    private PKArchiveTip pkArchiveTipObj {
        get {
            if (null == _pkArchiveTipObj) {
                _pkArchiveTipObj = PopPackageLogic.m_pIns.RegistTip<PKArchiveTip>("PKArchiveTip");
                _pkArchiveTipObj.Init(this);
            }
            return _pkArchiveTipObj;
        }
    }

    public void ShowArchivePop(int _turn) {
        pkArchiveTipObj.ShowArchivePop(_turn);
    }

    public void Invoke_ArchivePopContinue() {
        pkArchiveTipObj.Show(false);

        UILogic.m_pIns.RegistPanel(PANEL_NAME.PKTREEVIEWPANEL, "PKTreeViewPanel");
        RoomInfo[PKLogic.m_pIns.PKProgressInfoObj.CurModelID - 1].SetPKData();
        UILogic.m_pIns.BringIn(PANEL_NAME.PKTREEVIEWPANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKENTERANCEPANEL);
    }

    public void Invoke_ArchivePopGiveUp() {
        pkArchiveTipObj.Show(false);

        string[] _beWinAwards_;
        string[] _beLoseAwards_;

        // Uses the running TurnID rather than the archive's lowest key, so HistoryMap must contain
        // that turn. If that turn was won, the first array is its win award and the second the win
        // award of the turn below. If it was lost, they are that turn's lose and win awards.
        int _turn = PKRunningLogic.m_pIns.TurnID;
        if (PKLogic.m_pIns.PKHistoryInfo.HistoryMap[_turn].Success) {
            _beWinAwards_ = PKLogic.m_pIns.GetAward(_turn, true);
            _beLoseAwards_ = PKLogic.m_pIns.GetAward(_turn - 1, true);
        } else {
            _beWinAwards_ = PKLogic.m_pIns.GetAward(_turn, false);
            _beLoseAwards_ = PKLogic.m_pIns.GetAward(_turn, true);
        }
        string[] _winAwards_ = PKLogic.m_pIns.GetAward(1, true);

        UILogic.m_pIns.RegistPanel(PANEL_NAME.PKLOSEORGIVEUPPANEL, "PKLoseOrGiveUpPanel");
        PKLoseOrGiveUpPanelLogic.m_pIns.InitShow(false, _beWinAwards_, _beLoseAwards_, _winAwards_);
        UILogic.m_pIns.BringIn(PANEL_NAME.PKLOSEORGIVEUPPANEL);
    }

    private PKExitTip _pkExitTipObj;
    private PKExitTip pkExitTipObj {
        get {
            if (null == _pkExitTipObj) {
                _pkExitTipObj = PopPackageLogic.m_pIns.RegistTip<PKExitTip>("PKExitTip");
                _pkExitTipObj.Init(this);
            }
            return _pkExitTipObj;
        }
    }

    /// <summary>
    /// True while the exit popup opened from the archive screen is showing; ShowExitPKPop sets it
    /// and either answer clears it.
    /// </summary>
    public bool HaveShowExit;

    /// <summary> 弹出退出PK界面的弹窗(存档界面退出) </summary>
    public void ShowExitPKPop() {
        pkExitTipObj.Show(true);
        HaveShowExit = true;
    }

    public void Invoke_ExitPKPopOK() {
        pkExitTipObj.Show(false);
        // Confirming returns to the previous panel, resets the NPC with false (Invoke_Continue
        // uses true), and restores the non-PK panel state.
        UILogic.m_pIns.BringLastPanelIn();
        PKLogic.m_pIns.NPCReset(false);
        HaveShowExit = false;
        PKReset();
    }

    public void Invoke_ExitPKPopNO() {
        pkExitTipObj.Show(false);
        HaveShowExit = false;
    }

    private PKExitInGameTip _pkExitInGameTipObj;
    private PKExitInGameTip pkExitInGameTipObj {
        get {
            if (null == _pkExitInGameTipObj) {
                _pkExitInGameTipObj = PopPackageLogic.m_pIns.RegistTip<PKExitInGameTip>("PKExitInGameTip");
                _pkExitInGameTipObj.Init(this);
            }
            return _pkExitInGameTipObj;
        }
    }

    public bool HaveShowExitInGame;

    /// <summary> 弹出退出PK界面的弹窗(游戏中退出) </summary>
    public void ShowExitInGamePop() {
        pkExitInGameTipObj.Show(true);
        HaveShowExitInGame = true;
    }

    public void Invoke_ExitInGamePopOK() {
        // Unlike the archive-screen exit, leaving in game does not call PKReset.
        UILogic.m_pIns.BringLastPanelIn();
        pkExitInGameTipObj.Show(false);
        PKLogic.m_pIns.NPCReset(false);
        HaveShowExitInGame = false;
    }

    public void Invoke_ExitInGamePopNO() {
        pkExitInGameTipObj.Show(false);
        HaveShowExitInGame = false;
    }

    private PKEndTip _pkEndTipObj;
    public PKEndTip PKEndTipObj {
        get {
            if (null == _pkEndTipObj) {
                _pkEndTipObj = PopPackageLogic.m_pIns.RegistTip<PKEndTip>("PKEndTip");
            }
            return _pkEndTipObj;
        }
    }

    /// <summary>
    /// 展示提示信息
    /// </summary>
    public void ShowPKGameOver(PKEND_TYPE _type) {
        PKEndTipObj.ShowPKGameOver(_type);
    }

    /// <summary>
    /// PKSet and PKReset are opposites: each calls the matching MainPanelLogic method and passes
    /// false or true, respectively, to Set4PKModel.
    /// </summary>
    public void PKSet() {
        MainPanelLogic.m_pIns.PKSet();
        CharacterPanelLogic.m_pIns.Set4PKModel(false);
    }

    public void PKReset() {
        MainPanelLogic.m_pIns.PKReset();
        CharacterPanelLogic.m_pIns.Set4PKModel(true);
    }

    public void Invoke_Return() {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
