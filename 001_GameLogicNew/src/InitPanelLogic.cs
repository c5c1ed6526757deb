/*
 * Runs the start screen. Its buttons open other panels through UILogic, pushing INIT_PANEL (or
 * another panel) as the return target. It also manages the skip-tutorial button, the exit prompt,
 * the logo animation, the QB-login visibility switch and the new-mail badge. The flags
 * bInCameraAnim and isLoginSuccess, together with tutorial state, decide whether the skip button
 * shows. qbLoginHideLst holds every object revealed after login, including that button once it
 * exists. Awake must run before the tween list, the QB list or StepBtn are touched, because it
 * creates the two lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class InitPanelLogic : MonoBehaviour
{
    private static InitPanelLogic _pIns = null;
    public static InitPanelLogic m_pIns
    {
        get
        {
            // With no instance set, the panel is registered with UILogic, and the getter then
            // returns whatever _pIns holds. It is non-null only if that registration woke this
            // component and its Awake assigned itself.
            if(_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.INIT_PANEL, "InitPanel");
            }

            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }

    public UISprite BG;
    public UISprite LastBG;
    public GameObject MoreGameBtnForEgame;
    public UILabel MailNewCountTxt;

    private IList<UIPlayTween> forceColseTweenLst;

    // Use this for initialization
    void Awake()
    {
        m_pIns = this;

        // Each dialog-index change re-evaluates the skip button through refreshSkipBtn.
        TutorialDialogManager.OnDialogIndexChangeEvent += refreshSkipBtn;


        if (forceColseTweenLst == null)
            forceColseTweenLst = new List<UIPlayTween>();

        // The list is seeded from the QBLoginHide inspector array. The StepBtn getter later
        // appends the skip button to it, so that getter fails if it runs before this point.
        if (qbLoginHideLst == null)
        {
            qbLoginHideLst = new List<GameObject>();
            for (int i = 0; i < QBLoginHide.Length; i++)
            {
                qbLoginHideLst.Add(QBLoginHide[i]);
            }
        }

        // The width is 800 divided by screen height, times screen width. For 1920x1080 that is
        // 1422.2: BG rounds it to 1422, and LastBG truncates it and adds 3 for 1425.
        BG.width = Mathf.RoundToInt(800f / Screen.height * Screen.width);
        LastBG.width = (int)(800f / Screen.height * Screen.width) + 3;
    }

    public void InitMoreGameBtnState(bool _state)
    {
        MoreGameBtnForEgame.SetActive(_state);
    }

    public void RegistTween(UIPlayTween _playTween)
    {
        forceColseTweenLst.Add(_playTween);
    }

    // Use this for initialization
    void Start()
    {
    }


    public GameObject[] TutorHidQinZi;
    public GameObject Finger;



    bool bInCameraAnim = false;

    bool isLoginSuccess = false;

    /// <summary>
    /// Always hides first, then shows the button only if all of these hold: the dialog index is at
    /// most ENTER_HERO, no camera animation is running, the QB login succeeded, the tutorial is
    /// enabled and the main panel is current. The first access to StepBtn creates the button.
    /// </summary>
    private void refreshSkipBtn(int _index)
    {
        StepBtn.SetActive(false);

        if (_index < (int)TUTORIAL_NODE.ENTER_HERO + 1 && !bInCameraAnim && isLoginSuccess && TutorialManager.m_pIns.m_Enable && UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
        {
            StepBtn.SetActive(true);
        }
    }


    /// <summary>
    /// Setting bInCameraAnim blocks refreshSkipBtn from reshowing the button until RefreshSkipBtn
    /// clears the flag.
    /// </summary>
    public void HideSkipBtn()
    {
        bInCameraAnim = true;

        StepBtn.SetActive(false);
    }

    public void RefreshSkipBtn()
    {
        bInCameraAnim = false;

        StepBtn.SetActive(false);

        // Unlike refreshSkipBtn, this requires an index strictly below ENTER_HERO and ignores
        // isLoginSuccess. It leaves the button hidden when no TutorialDialogManager instance
        // exists.
        if (TutorialDialogManager.m_pIns != null && TutorialDialogManager.m_pIns.DialogIndex < (int)TUTORIAL_NODE.ENTER_HERO && TutorialManager.m_pIns.m_Enable && UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
            StepBtn.SetActive(true);
    }

    /// <summary>
    /// The finger is always set opposite to the tutorial-hidden objects.
    /// </summary>
    public void ShowTutorHidQinZi(bool _set)
    {
        for (int i = 0; i < TutorHidQinZi.Length; i++)
        {
            TutorHidQinZi[i].SetActive(_set);
        }

        Finger.SetActive(!_set);
    }

    /// <summary>
    /// Re-enables the tweens that Invoke_CharacterPanel disabled in its tutorial branch.
    /// </summary>
    public void OpenTween()
    {
        for (int i = 0; i < forceColseTweenLst.Count; i++)
        {
            forceColseTweenLst[i].enabled = true;
        }
    }

    #region CharacterPanel

    /// <summary>
    /// The login event is recorded first, on every path.
    /// </summary>
    public void Invoke_CharacterPanel()
    {
        CollectInfoManager.GameLogin();

        // While the tutorial's key node is unfinished, this runs the INIT dialog step, plays the
        // teaching voice and disables every registered tween. It returns before any panel change.
        if(TutorialManager.m_pIns.m_Enable && !TutorialDialogManager.m_pIns.FinishKeyNode())
        {
            Finger.SetActive(false);

            TutorialDialogManager.m_pIns.TutorialDialogLogic((int)TUTORIAL_NODE.INIT);

            SoundPlayerController.m_pIns.PlaySoundByName("Dudu_", "Teach_1");

            for (int i = 0; i < forceColseTweenLst.Count; i++)
            {
                forceColseTweenLst[i].enabled = false;
            }

            return;
        }



        // Either branch pushes INIT_PANEL, so going back returns to this screen. The daily-log
        // panel is registered before its singleton is used.
        if (DayilyLoginLogic.m_pInstance.whetherShowDailyLog())
        {
            UILogic.m_pIns.RegistPanel(PANEL_NAME.DAILYLOG_PANEL, "DailyLogPanel");
            DailyLogPanel.m_pIns.ShowDailyLog();

            UILogic.m_pIns.BringIn(PANEL_NAME.DAILYLOG_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        }
        else
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        }

        if (GameUIController.m_pIns.enable_IAP_tip)//iap开关
        {

            PopPackageLogic.m_pIns.OpenAllHeroPackage();
        }

        UnLockCharacterWin.m_pInstance.OnExit();

        SoundController.m_pIns.PlaySoundByName("Button");

    }

    #endregion

    #region CreditPanel

    public void Invoke_HelpPanel()
    {
    }

    /// <summary>
    /// Shows the daily-log panel but pushes OPTIONS_PANEL as the return target, not INIT_PANEL.
    /// </summary>
    public void Invoke_CreditPanel()
    {
        UILogic.m_pIns.RegistPanel(PANEL_NAME.DAILYLOG_PANEL, "DailyLogPanel");
        DailyLogPanel.m_pIns.ShowDailyLog();

        UILogic.m_pIns.BringIn(PANEL_NAME.DAILYLOG_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.OPTIONS_PANEL);

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    #endregion

    #region OptionsPanel

    public void Invoke_OptionsPanel()
    {
        // Registration comes before RegistOption and BringIn, which act on the registered panel.
        UILogic.m_pIns.RegistPanel(PANEL_NAME.OPTIONS_PANEL, "OptionsPanel");
        GameRunningData.m_pIns.RegistOption();
        UILogic.m_pIns.BringIn(PANEL_NAME.OPTIONS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);

        SoundController.m_pIns.PlaySoundByName("Button");

    }

    #endregion

    #region SelectGamePanel


    public void Invoke_ShowMoreGameTip()
    {
        PGNativeInterface.Instance.More();
    }

    /// <summary>
    /// Ignored while the tutorial is enabled. The default pay channel hands the exit to the native
    /// layer; any other channel shows the in-game exit prompt.
    /// </summary>
    public void Invoke_ShowExitGameTip()
    {
        if (TutorialManager.m_pIns.m_Enable)
            return;

        if (PGIAPManager.sharedInstance.payChannel == PAY_CHANNEL.IAP_DEFAULT)
        {
            PGNativeInterface.Instance.Exit();
        }
        else
        {
            gameExitTipObj.Show(true);
        }
    }

    public void DefaultExit()
    {
        gameExitTipObj.Show(true);
    }
    #endregion

    #region SelectGameTip

    private GameExitTip _gameExitTipObj = null;
    /// <summary>
    /// Created through PopPackageLogic on first use and initialised with this panel once; later
    /// reads reuse the same prompt.
    /// </summary>
    private GameExitTip gameExitTipObj
    {
        get
        {
            if (null == _gameExitTipObj)
            {
                _gameExitTipObj = PopPackageLogic.m_pIns.RegistTip<GameExitTip>("GameExitTip");
                _gameExitTipObj.Init(this);
            }

            return _gameExitTipObj;
        }
    }

    public void Invoke_ExitGameTipYes()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        Application.Quit();
    }
    public void Invoke_ExitGameTipNo()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        gameExitTipObj.Show(false);
    }
    #endregion

    #region Icon

    public Animation startAnim;
    private bool havePlayLogo = false;

    /// <summary>
    /// Plays only once per component. The logo is hidden now and reappears when delayPlayAnim runs
    /// after `time` seconds (0.8 unless set in the inspector). Invoke finds the method by its
    /// string name, so a rename must update that string.
    /// </summary>
    public void PlayIconAnim()
    {
        if (havePlayLogo)
            return;

        havePlayLogo = true;

        startAnim.gameObject.SetActive(false);

        Invoke("delayPlayAnim", time);
    }

    [SerializeField]
    float time = 0.8f;

    void delayPlayAnim()
    {
        startAnim.gameObject.SetActive(true);

        startAnim.Play("LogoInitAnim");

        SoundController.m_pIns.PlaySoundByName("LOGO");
    }

    /// <summary>
    /// While the init panel is current, any stop of the logo animation, including the end of the
    /// intro clip, starts the roll clip again, so it loops.
    /// </summary>
    void Update()
    {
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.INIT_PANEL)
        {
            if (startAnim.gameObject.activeSelf && !startAnim.isPlaying)
            {
                startAnim.Play("LogoInitAnim_ROLL");
            }
        }
    }
    #endregion



    public GameObject[] InitPanelIcon;

    public void HideInitPanelIcon()
    {
        for (int i = 0; i < InitPanelIcon.Length; i++)
        {
            InitPanelIcon[i].SetActive(false);
        }
    }

    public void ShowInitPanelIcon()
    {
        for (int i = 0; i < InitPanelIcon.Length; i++)
        {
            InitPanelIcon[i].SetActive(true);
        }
    }

    public GameObject BackBtn;

    public GameObject SetBtn;

    /// <summary>
    /// The back and settings buttons are hidden while the tutorial is enabled. With the key node
    /// unfinished, the tutorial-hidden objects go off and the finger comes on. OnEnable calls this
    /// each time the panel is enabled.
    /// </summary>
    public void InitRedeemBtn()
    {
        if (TutorialManager.m_pIns != null)
        {
            BackBtn.SetActive(!TutorialManager.m_pIns.m_Enable);
            SetBtn.SetActive(!TutorialManager.m_pIns.m_Enable);

            if (TutorialManager.m_pIns.m_Enable && !TutorialDialogManager.m_pIns.FinishKeyNode())
            {
                ShowTutorHidQinZi(false);
            }
        }
    }

    /// <summary>
    /// The super package is offered while the stored purchase flag is still 0, its default when
    /// unset.
    /// </summary>
    public void Invoke_ShowPK()
    {
        if (GameUIController.m_pIns.enable_IAP_tip && LocalInfoLogic.m_pIns.GetInt("HaveBuySuperPackageOnce", 0) == 0)
        {
            PopPackageLogic.m_pIns.IsShowPKIF = true;
            PopPackageLogic.m_pIns.ShowSuperPackage();
        }
            

        PKEntrancePanelLogic.m_pIns.Init();
        UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    #region 跳过教程按钮

    [SerializeField]
    UIButton StepBtnPrefab;

    GameObject stepBtn;
    public GameObject StepBtn
    {
        get
        {
            if (null == stepBtn)
            {
                // First read builds the button from the prefab, wires its click to
                // Invoke_StepTutor and places it under the pop-package root. Its y position is 180
                // + 164 + 7.27 = 351.27. It is added to qbLoginHideLst so the QB show/hide calls
                // toggle it too.
                UIButton tempBtn = UnityEngine.Object.Instantiate(StepBtnPrefab) as UIButton;
                EventDelegate.Set(tempBtn.onClick, () => { Invoke_StepTutor(); });
                stepBtn = tempBtn.gameObject;
                stepBtn.transform.parent = UILogic.m_pIns.PopPackageRootTrans;
                stepBtn.transform.localPosition = new Vector3(145f, 180+164f+7.27f, 0f);
                stepBtn.transform.localRotation = Quaternion.identity;
                stepBtn.transform.localScale = Vector3.one;

                qbLoginHideLst.Add(stepBtn);
            }

            return stepBtn;
        }
    }

    /// <summary>
    /// The game reset, tutorial skip and progress reset all happen before the skip is reported. The
    /// button is hidden after DialogIndex is set, so the hide is the final state whatever that
    /// assignment triggers.
    /// </summary>
    public void Invoke_StepTutor()
    {
        GameUIController.m_pIns.ResetGame();
        MusicController.m_pIns.PlayMusicByIndex(6);
        TutorialDialogManager.m_pIns.SkipTutorial();
        TutorialDialogManager.m_pIns.DialogIndex = (int)TUTORIAL_NODE.ENTER_HERO;
        FinishPanelLogic.m_pIns.Force_SkipTutorial();
        StepBtn.SetActive(false);
        ProgressManager.m_pIns.Reset();

        CollectInfoManager.instance.GuideEvent("Guide_Skip");
    }

    public void UpdateStepBtnPos()
    {
        // Moves the button to y = 164 + 156.31 = 320.31.
        StepBtn.transform.localPosition = new Vector3(102.24f, 164 + 156.31f, 0f);
    }
    #endregion

    #region other

    public void Invoke_ShopButton()
    {
        OpenShopPanel(OptionItem.Gold);
    }

    /// <summary>
    /// The panel is registered before PowerupsPanelLogic is used, so its singleton exists.
    /// </summary>
    public void OpenShopPanel(OptionItem _optionItem)
    {
        UILogic.m_pIns.RegistPanel(PANEL_NAME.POWERUPS_PANEL, "PowerupsPanel");
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);

        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(_optionItem);
    }

    public void Invoke_EventButton()
    {
        PGNativeInterface.Instance.OpenUrl(string.Empty);
    }

    #endregion

    #region QB

    public GameObject[] QBLoginHide;
    public GameObject[] QBLoginShow;//启动界面有qb某些功能，在qb登陆成功之前显示
    IList<GameObject> qbLoginHideLst = null;

    public void Invoke_LogicQB()
    {
        QBLoginCallBack(true);
    }

    /// <summary>
    /// A failed login only records the flag.
    /// </summary>
    public void QBLoginCallBack(bool _loginSuccess)
    {
        isLoginSuccess=_loginSuccess;
        if (_loginSuccess)
        {
            // The loop re-reads Count, because the first StepBtn access inside refreshSkipBtn can
            // append the button mid-loop; it is then activated and re-checked in a later pass. The
            // final state matches a single refresh. With tutorial off, tutorial-hidden objects
            // show and the finger hides; with it on, the reverse. An empty list skips these steps.
            for (int i = 0; i < qbLoginHideLst.Count; i++)
            {
                qbLoginHideLst[i].SetActive(true);
                refreshSkipBtn(TutorialDialogManager.m_pIns.DialogIndex);

                ShowTutorHidQinZi(false);
                if (!TutorialManager.m_pIns.m_Enable)
                    ShowTutorHidQinZi(true);
            }

            for(int i=0;i<QBLoginShow.Length;i++)
            {
                QBLoginShow[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// true shows the login-only objects and hides everything in the list; false does the reverse.
    /// </summary>
    public void QBShowPannel(bool _isShow)
    {
        for (int i = 0; i < qbLoginHideLst.Count; i++)
        {
            qbLoginHideLst[i].SetActive(!_isShow);
        }
        for (int i = 0; i < QBLoginShow.Length; i++)
        {
            QBLoginShow[i].SetActive(_isShow);
        }
    }

    #endregion

    public void Invoke_OpenMailPanel()
    {
        UILogic.m_pIns.RegistPanel(PANEL_NAME.MAIL_PANEL, "MailPanel");
        UILogic.m_pIns.BringIn(PANEL_NAME.MAIL_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        MailViewManager.m_pIns.ShowMailInfo(Singleton<MailManager>.Instance.MailLst);
    }

    /// <summary>
    /// Subscribes, then refreshes at once so the badge is current. OnDisable removes the handler,
    /// so a disabled panel gets no count updates.
    /// </summary>
    void OnEnable()
    {
        InitRedeemBtn();

        Singleton<MailManager>.Instance.OnMailNewCountChangeEvent += refreshMailNewCount;
        refreshMailNewCount(Singleton<MailManager>.Instance.MailNewCount);
    }

    void OnDisable()
    {
        Singleton<MailManager>.Instance.OnMailNewCountChangeEvent -= refreshMailNewCount;
    }

    public void Invoke_StartQinZi()
    {
        QinZiPanelLogic.m_pIns.Invoke_StartQinZi();
    }

    /// <summary>
    /// Only a count of exactly 0 hides the badge.
    /// </summary>
    private void refreshMailNewCount(int _mailNewCount)
    {
        if (_mailNewCount == 0)
            MailNewCountTxt.gameObject.SetActive(false);
        else
        {
            MailNewCountTxt.gameObject.SetActive(true);
            MailNewCountTxt.SetText(_mailNewCount);
        }
    }
}
