/*
 * Drives the QinZi mode panel: entering and leaving the mode, switching between the rule, goal and
 * result views, filling score widgets borrowed from the main panel, and building the result screen
 * from widgets that belong to QinZiResultPanelLogic. Awake records the singleton, and init copies
 * widget references from MainPanelLogic and QinZiResultPanelLogic, so both must be reachable
 * before this panel wakes. Objects registered through RegistQinZiHide and RegistQinZiShow are
 * toggled in opposite directions when the mode is entered and when it is left. The current view,
 * held in curQinZiState, works with QinZiLogic's game counter to decide what the return button
 * does.
 */
using LitJson;
using P31RestKit;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QinZiPanelLogic : MonoBehaviour
{

    public UIWidget BG;
    /// <summary>
    /// Filled by RegistQinZiHide; these objects are hidden on entering the mode and shown again by
    /// ExitQinZiReset, while the show list below is toggled the opposite way.
    /// </summary>
    private IList<GameObject> QinZiHideObjLst = new List<GameObject>();
    private IList<GameObject> QinZiShowObjLst = new List<GameObject>();
    /// <summary>
    /// Holds one view root per QinZiState. ChangeQinZiStateShow activates element (int)state - 1,
    /// so the array order must follow the enum values starting at 1.
    /// </summary>
    public GameObject[] QinZiTreeStateObj;
    public UILabel RegulationTxt;
    public Animation ShowGoalAnim;
    public UILabel GameNumberTxt;
    public UILabel GoalTxt;
    public UILabel ParentOrChildTxt;
    public UILabel ParentOrChildTxt2;

    /// <summary>
    /// These private widget fields are not set here; init fills them with references owned by
    /// QinZiResultPanelLogic, so both classes drive the same objects.
    /// </summary>
    private UILabel[] GameGoalContext;
    private UILabel[] ResultName;
    private UILabel FormerResultNumber;
    private UILabel LatterResultNumber;
    private GameObject[] FormerPicObj;
    private GameObject[] LatterPicObj;
    private GameObject[] FormerNamePic;
    private GameObject[] LatterNamePic;
    private UILabel FormerRoleName;
    private UILabel LatterRoleName;
    private Animation GameResultAnim;
    private Animation[] WinAnim;
    private GameObject[] TimeShort;
    public UILabel AwardAbide;
    private Animation[] ScoreAnim;
    private GameObject[] FailLine;
    private UISprite[] GoalIcon;

    public UILabel LottoryResultTxt;


    /// <summary>
    /// Starts on the rule view, is changed only through ChangeQinZiStateShow, and is read by
    /// Invoke_QinZiReturnBtn.
    /// </summary>
    private QinZiState curQinZiState = QinZiState.REGULATION;

    private static QinZiPanelLogic _pIns = null;
    /// <summary>
    /// Lazy singleton: when no instance exists yet, it asks UILogic to register the panel and then
    /// returns _pIns. That value is non-null only if the registration ran this component's Awake.
    /// </summary>
    public static QinZiPanelLogic m_pIns
    {
        get
        {
            if (_pIns == null)
                UILogic.m_pIns.RegistPanel(PANEL_NAME.QINZI_PANEL, "QinZiPanel");
            return _pIns;
        }
        private set { _pIns = value; }
    }

    void Awake()
    {
        m_pIns = this;
        init();
        // Scales the background width to a layout 800 units high. On a 1920x1080 screen, 800 /
        // 1080 * 1920 ≈ 1422.2, which rounds to 1422.
        BG.width = Mathf.RoundToInt(800f / Screen.height * Screen.width);
    }

    /// <summary>
    /// Copied from MainPanelLogic in init, because the score, name and exceed widgets used during
    /// play live on the main panel.
    /// </summary>
    private UILabel FormerScore;
    private UILabel LatterScore;
    private UISprite FormerName;
    private UISprite LatterName;
    private UISprite ExceedPic;
    private GameObject FormerDesc;
    private UISprite GameIcon;
    private Animation ExceedAnim;
    void init()
    {
        // Reading QinZiResultPanelLogic.m_pIns may register that panel first. Its Awake
        // deactivates its own object, but the references copied here stay usable.
        FormerScore = MainPanelLogic.m_pIns.FormerScore;
        LatterScore = MainPanelLogic.m_pIns.LatterScore;
        FormerName = MainPanelLogic.m_pIns.FormerName;
        LatterName = MainPanelLogic.m_pIns.LatterName;
        ExceedPic = MainPanelLogic.m_pIns.ExceedPic;
        FormerDesc = MainPanelLogic.m_pIns.FormerDesc;
        GameIcon = MainPanelLogic.m_pIns.GameIcon;
        ExceedAnim = MainPanelLogic.m_pIns.ExceedAnim;

        GameGoalContext = QinZiResultPanelLogic.m_pIns.GameGoalContext;
        ResultName = QinZiResultPanelLogic.m_pIns.ResultName;
        FormerResultNumber = QinZiResultPanelLogic.m_pIns.FormerResultNumber;
        LatterResultNumber = QinZiResultPanelLogic.m_pIns.LatterResultNumber;
        FormerPicObj = QinZiResultPanelLogic.m_pIns.FormerPicObj;
        LatterPicObj = QinZiResultPanelLogic.m_pIns.LatterPicObj;
        FormerNamePic = QinZiResultPanelLogic.m_pIns.FormerNamePic;
        LatterNamePic = QinZiResultPanelLogic.m_pIns.LatterNamePic;
        FormerRoleName = QinZiResultPanelLogic.m_pIns.FormerRoleName;
        LatterRoleName = QinZiResultPanelLogic.m_pIns.LatterRoleName;
        GameResultAnim = QinZiResultPanelLogic.m_pIns.GameResultAnim;
        WinAnim = QinZiResultPanelLogic.m_pIns.WinAnim;
        TimeShort = QinZiResultPanelLogic.m_pIns.TimeShort;
        ScoreAnim = QinZiResultPanelLogic.m_pIns.ScoreAnim;
        FailLine = QinZiResultPanelLogic.m_pIns.FailLine;
        GoalIcon = QinZiResultPanelLogic.m_pIns.GoalIcon;
    }

    public void RegistQinZiHide(GameObject _obj)
    {
        QinZiHideObjLst.Add(_obj);
    }

    public void RegistQinZiShow(GameObject _obj)
    {
        QinZiShowObjLst.Add(_obj);
    }

    /// <summary>
    /// Deactivates every view root, then activates the one for _state. A state whose value is 0, or
    /// larger than the array length, would index out of range. Only the goal view plays
    /// ShowGoalAnim on entry.
    /// </summary>
    public void ChangeQinZiStateShow(QinZiState _state)
    {
        for (int i = 0; i < QinZiTreeStateObj.Length; i++)
        {
            QinZiTreeStateObj[i].SetActive(false);
        }
        curQinZiState = _state;
        QinZiTreeStateObj[((int)_state) - 1].SetActive(true);
        if (_state == QinZiState.GOAL)
            ShowGoalAnim.Play();
    }

    /// <summary>
    /// Entry point into the mode. It resets the game counter to 0 so the return button treats the
    /// player as not yet playing, hides the time warning, suppresses pop packages and shows the
    /// rule text. When a daily log is due, that panel is brought in first; in either case
    /// INIT_PANEL is pushed as the panel to return to.
    /// </summary>
    public void Invoke_StartQinZi()
    {
        QinZiLogic.m_pIns.CurrentGameNum = 0;
        ShowTimeShort(false);
        QinZiLogic.m_pIns.IsInQinZiMode = true;
        PopPackageLogic.m_pIns.ShowPopPackage = false;
        ChangeQinZiStateShow(QinZiState.REGULATION);
        RegulationTxt.SetText(QinZiConfig.RuleDesc);

        CollectInfoManager.GameLogin();

        if (DayilyLoginLogic.m_pInstance.whetherShowDailyLog())
        {
            UILogic.m_pIns.RegistPanel(PANEL_NAME.DAILYLOG_PANEL, "DailyLogPanel");
            DailyLogPanel.m_pIns.ShowDailyLog();
            UILogic.m_pIns.BringIn(PANEL_NAME.DAILYLOG_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        }
        else
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        }

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Starts the first game in QinZiLogic, then switches to the goal view and labels it as the
    /// first game.
    /// </summary>
    public void Invoke_StartQinZiGame()
    {
        QinZiLogic.m_pIns.StartQinZiGame();
        ChangeQinZiStateShow(QinZiState.GOAL);
        GameNumberTxt.SetText("第一局");
        SoundController.m_pIns.PlaySoundByName("Button");

    }

    public void StartSecondQinZiGame()
    {
        GameNumberTxt.SetText("第二局");
    }

    /// <summary>
    /// Writes the goal text and the two lines describing who plays.
    /// </summary>
    public void UpdateGoalShow(string _goal, string _whitchOne, string _WhitchDesc)
    {
        GoalTxt.SetText(_goal);
        ParentOrChildTxt.SetText(_whitchOne);
        ParentOrChildTxt2.SetText(_WhitchDesc);
    }

    /// <summary>
    /// Uses the who-plays descriptions for the info's IsChild flag when _state is true, or for the
    /// opposite flag when it is false. It then passes the goal string for CurGoal to the string
    /// overload.
    /// </summary>
    public void UpdateGoalShow(QinZiLogic.QinZiInfo _qinziInfo, bool _state)
    {
        QinZiConfig.GoalDescUp _goalDescUp = QinZiConfig.WitchPlayDesMap[_qinziInfo.IsChild];
        if (!_state)
            _goalDescUp = QinZiConfig.WitchPlayDesMap[!_qinziInfo.IsChild];

        UpdateGoalShow(QinZiConfig.GoalDescMap[_qinziInfo.CurGoal].GoalStr, _goalDescUp.Desc1, _goalDescUp.Desc2);
    }

    /// <summary>
    /// Hides the registered hide objects and shows the registered show objects. It then moves to
    /// the character panel, pushing this panel as the one to return to.
    /// </summary>
    public void Invoke_ContinueIntoQinZiGame()
    {
        for (int i = 0; i < QinZiHideObjLst.Count; i++)
        {
            QinZiHideObjLst[i].SetActive(false);
        }
        for (int i = 0; i < QinZiShowObjLst.Count; i++)
        {
            QinZiShowObjLst[i].SetActive(true);
        }

        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.QINZI_PANEL);

        UnLockCharacterWin.m_pInstance.OnExit();
        SoundController.m_pIns.PlaySoundByName("Button");
        CharacterPanelLogic.m_pIns.Set4QinZiModel(false);

    }

    /// <summary>
    /// Reverses the toggles made by Invoke_ContinueIntoQinZiGame and re-enables pop packages;
    /// Invoke_QinZiExitYes calls it after the exit is confirmed.
    /// </summary>
    public void ExitQinZiReset()
    {
        PopPackageLogic.m_pIns.ShowPopPackage = true;
        for (int i = 0; i < QinZiHideObjLst.Count; i++)
        {
            QinZiHideObjLst[i].SetActive(true);
        }
        for (int i = 0; i < QinZiShowObjLst.Count; i++)
        {
            QinZiShowObjLst[i].SetActive(false);
        }
        CharacterPanelLogic.m_pIns.Set4QinZiModel(true);
    }

    private String getRoleName(int _roleType)
    {
        return RolePropertyManager.m_pIns.GetRoleName(_roleType);
    }

    /// <summary>
    /// The former slot shows _childInfo when its IsChild flag is true, and the former side wins
    /// when _childWin is true. Otherwise the parent is former, and the former side wins when the
    /// child lost. showLoseOrWinPic runs before the name pictures are enabled because it first
    /// deactivates all of them.
    /// </summary>
    public void ShowResult(bool _childWin, QinZiLogic.QinZiInfo _childInfo, QinZiLogic.QinZiInfo _parentInfo)
    {
        showGoalIcon(_childInfo.CurGoal);
        for (int i = 0; i < GameGoalContext.Length; i++)
        {
            // Every goal label and finish label shows the same goal.
            GameGoalContext[i].SetText(QinZiConfig.GoalDescMap.GetValueByKey(_childInfo.CurGoal).GoalStr);
            ResultName[i].SetText(QinZiConfig.GoalDescMap.GetValueByKey(_childInfo.CurGoal).FinishStr);
        }

        if (_childInfo.IsChild)
        {
            FormerResultNumber.SetText(_childInfo.Result);
            LatterResultNumber.SetText(_parentInfo.Result);

            showLoseOrWinPic(_childWin);

            FormerNamePic[0].SetActive(true);
            LatterNamePic[1].SetActive(true);
            FormerRoleName.SetText(getRoleName(_childInfo.RoleType));
            LatterRoleName.SetText(getRoleName(_parentInfo.RoleType));
        }
        else
        {
            FormerResultNumber.SetText(_parentInfo.Result);
            LatterResultNumber.SetText(_childInfo.Result);
            showLoseOrWinPic(!_childWin);
            FormerNamePic[1].SetActive(true);
            LatterNamePic[0].SetActive(true);
            FormerRoleName.SetText(getRoleName(_parentInfo.RoleType));
            LatterRoleName.SetText(getRoleName(_childInfo.RoleType));
        }

        // Lets the result panel place the 3D models and effects before the result animation
        // starts.
        QinZiResultPanelLogic.m_pIns.ShowResult(_childWin, _childInfo, _parentInfo);

        GameResultAnim.Play();

        AwardAbide.SetText(QinZiConfig.IsChildWinAbideMap.GetValueByKey(_childWin));
    }

    /// <summary>
    /// Stops the score animations and clears all pictures, then shows the set for the winning side.
    /// When the former side wins, former picture 1 and latter picture 0 are shown; otherwise the
    /// reverse. FailLine[0] belongs to the former side and FailLine[1] to the latter, and only the
    /// loser's line is shown and animated.
    /// </summary>
    private void showLoseOrWinPic(bool _formerWin)
    {
        ScoreAnim[0].Stop();
        ScoreAnim[1].Stop();
        for (int i = 0; i < FormerPicObj.Length; i++)
        {
            FormerPicObj[i].SetActive(false);
            LatterPicObj[i].SetActive(false);
            FormerNamePic[i].SetActive(false);
            LatterNamePic[i].SetActive(false);
        }
        if (_formerWin)
        {
            FormerPicObj[1].SetActive(true);
            LatterPicObj[0].SetActive(true);
            WinAnim[0].Play();
            ScoreAnim[0].Play();
            FailLine[0].SetActive(false);
            FailLine[1].SetActive(true);
            FailLine[1].GetComponent<Animation>().Play();
        }
        else
        {
            FormerPicObj[0].SetActive(true);
            LatterPicObj[1].SetActive(true);
            WinAnim[1].Play();
            ScoreAnim[1].Play();
            FailLine[0].SetActive(true);
            FailLine[1].SetActive(false);
            FailLine[0].GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// Sets every goal icon to the sprite configured for _target.
    /// </summary>
    private void showGoalIcon(QinZiGameTarget _target)
    {
        for (int i = 0; i < GoalIcon.Length; i++)
        {
            GoalIcon[i].spriteName = QinZiConfig.GoalIconMap.GetValueByKey(_target);
        }
    }

    public GameObject QZSlot
    {
        get
        {
            return UILogic.m_pIns.GetQZLotteryPanel();
        }
    }

    /// <summary>
    /// Shows the lottery result text on the result view, hides the lottery slot, and brings this
    /// panel back with INIT_PANEL as the panel to return to.
    /// </summary>
    public void ShowLottoryResult(string _resultString)
    {
        LottoryResultTxt.SetText(_resultString);
        ChangeQinZiStateShow(QinZiState.RESULT);
        QZSlot.SetActive(false);
        UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
    }

    /// <summary>
    /// Shows or hides every time-short marker. Showing also schedules the warning sound 0.8 s later
    /// through MonoBehaviour.Invoke.
    /// </summary>
    public void ShowTimeShort(bool _show)
    {
        for (int i = 0; i < TimeShort.Length; i++)
        {
            TimeShort[i].SetActive(_show);
        }
        if (_show)
            Invoke("timeShortSound", 0.8f);
    }

    private void timeShortSound()
    {
        SoundController.m_pIns.PlaySoundByName("Time Short");
    }

    private QinZiExitTip _qinZiExitTipObj;
    /// <summary>
    /// Created on first use through PopPackageLogic and initialised with this panel, so every later
    /// access reuses the same tip.
    /// </summary>
    private QinZiExitTip qinZiExitTipObj
    {
        get 
        {
            if (null == _qinZiExitTipObj) 
            {
                _qinZiExitTipObj = PopPackageLogic.m_pIns.RegistTip<QinZiExitTip>("QinZiExitTip");
                _qinZiExitTipObj.Init(this);
            }    
            return _qinZiExitTipObj;
        }
    }
    /// <summary>
    /// The checks run in order. After the second game's result, the panel simply goes back. While
    /// the game counter is above 0, the exit confirmation is shown. Before play, the rule view goes
    /// back and the goal view returns to the rules. Other combinations do nothing.
    /// </summary>
    public void Invoke_QinZiReturnBtn()
    {
        if (QinZiLogic.m_pIns.CurrentGameNum == 2 && curQinZiState == QinZiState.RESULT)
        {
            UILogic.m_pIns.BringLastPanelIn();
        }
        else if (QinZiLogic.m_pIns.CurrentGameNum > 0)
        {
            ExitInPlayQinZiGame();
            SoundController.m_pIns.PlaySoundByName("Button");
        }
        else if (curQinZiState == QinZiState.REGULATION)
        {
            UILogic.m_pIns.BringLastPanelIn();
        }
        else if (curQinZiState == QinZiState.GOAL)
        {
            ChangeQinZiStateShow(QinZiState.REGULATION);
            SoundController.m_pIns.PlaySoundByName("Button");
        }
    }

    public bool QinZiExitFromGame;
    /// <summary>
    /// Leaves the mode. The current panel is checked before BringLastPanelIn, so QinZiExitFromGame
    /// reflects the panel the exit was confirmed from.
    /// </summary>
    public void Invoke_QinZiExitYes()
    {
        QinZiLogic.m_pIns.IsInQinZiMode = false;
        qinZiExitTipObj.Show(false);
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.PAUSE_PANEL || UILogic.m_pIns.CurPanelName == PANEL_NAME.FINISH_PANEL)
        {
            QinZiExitFromGame = true;
        }
        UILogic.m_pIns.BringLastPanelIn();
        ExitQinZiReset();
    }

    public void InvokeQinZiExitNo()
    {
        qinZiExitTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void ExitInPlayQinZiGame()
    {
        qinZiExitTipObj.Show(true);
    }

    /// <summary>
    /// Prepares the main panel for the first game: it sets the goal icon and the latter name sprite
    /// for whoever is playing. The former description is hidden because there is no earlier score
    /// yet.
    /// </summary>
    public void ShowFirstGame(QinZiLogic.QinZiInfo _childInfo)
    {
        GameIcon.spriteName = QinZiConfig.GoalIconMap.GetValueByKey(_childInfo.CurGoal);
        if (_childInfo.IsChild)
        {
            LatterName.spriteName = "Text_Baby Results";
        }
        else
        {
            LatterName.spriteName = "Text_FatherResults";
        }
        FormerDesc.SetActive(false);
    }

    /// <summary>
    /// Before the second game, shows the first game's result in the former slot and resets the
    /// latter slot to 0. The IsChild flag picks which info's result is shown and which name and
    /// exceed sprites are used.
    /// </summary>
    public void ShowSecondGame(QinZiLogic.QinZiInfo _parentInfo, QinZiLogic.QinZiInfo _childInfo)
    {
        LatterScore.SetText("0");
        if (_childInfo.IsChild)
        {
            FormerScore.SetText(_childInfo.Result);
            FormerName.spriteName = "Text_Baby Results1";
            LatterName.spriteName = "Text_FatherResults";
            ExceedPic.spriteName = "Text_More than Baby";
        }
        else
        {
            FormerScore.SetText(_parentInfo.Result);
            FormerName.spriteName = "Text_FatherResults1";
            LatterName.spriteName = "Text_Baby Results";
            ExceedPic.spriteName = "Text_More than parents";
        }
        FormerDesc.SetActive(true);
    }

    /// <summary>
    /// Updates the live score of the current player in the latter slot.
    /// </summary>
    public void ChangeGoalNumber(int _num)
    {
        LatterScore.SetText(_num);
    }

    public void ResetMainPanelShow()
    {
        FormerScore.SetText("0");
        LatterScore.SetText("0");
        ExceedPic.gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays the exceed picture, animation and sound, then sets hide so that later calls return at
    /// once. hideExceed only hides the picture 3 s later and leaves hide set, so the effect can
    /// play again only after the public hide flag is cleared.
    /// </summary>
    public void LatterExceedFormer()
    {
        if (hide)
            return;
        ExceedPic.gameObject.SetActive(true);
        ExceedAnim.Play();
        SoundController.m_pIns.PlaySoundByName("Highscore");
        hide = true;
        Invoke("hideExceed", 3.0f);
    }

    void hideExceed()
    {
        ExceedPic.gameObject.SetActive(false);
    }

    /// <summary>
    /// Gate for LatterExceedFormer; it becomes true once the exceed effect has played.
    /// </summary>
    public bool hide = false;
}
