/*
 * Runs the in-game HUD: it keeps a singleton instance, binds run statistics and currency change
 * events to labels and bars, and runs the revive dialog plus the end-of-run route into the
 * lottery, finish or PK-contrast panel. The three item buttons (dash, shield, heal) use their
 * stock, or open a buy dialog that pauses the game when none are left. Update runs every frame to
 * check for a new high score, to show or hide the item buttons from the CameraFocus flags, and to
 * tick the three ItemInMainPanelShop helpers. Coin and score buff tips come from two pools; a
 * coroutine on GameUIController returns each tip to its pool after its animation. The
 * IsForceRevive and IsForceShield flags hold tutorial-forced clicks, and while IsForceRevive is
 * set most revive-dialog buttons do nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using GameLogicNew.RoleLogicNew;
using GameLogicNew.SkillLogicNew;
using GameLogicNew.ItemLogic;
using GameInfoData.RoleData;
using GameInfoData.SkillData;
using GameInfoData.ProjectData;

public class MainPanelLogic : MonoBehaviour
{
    public UIWidget BG;

    public UISprite ThemeIcon;

    public UIWidget GameContainer;

    public UISprite HPSprite;

    public UILabel HPTipAddTxt;

    public UILabel HPTipReduceTxt;

    public Animation HardAnim;

    /// <summary>
    /// Tweens handed to InitPanelLogic in Awake; null entries are skipped, so the array may contain
    /// gaps.
    /// </summary>
    [SerializeField]
    private UIPlayTween[] forceColseTweenArr;

    public UILabel FormerScore;

    public UILabel LatterScore;

    public UISprite FormerName;

    public UISprite LatterName;

    public UISprite ExceedPic;

    public GameObject FormerDesc;

    public UISprite GameIcon;

    public Animation ExceedAnim;

    /// <summary>
    /// Objects registered with QinZiPanelLogic in Awake as shown in that mode. Unlike the tween
    /// array, entries are passed on without a null check.
    /// </summary>
    [SerializeField]
    private GameObject[] qinZiShowArr;

    /// <summary>
    /// Objects registered as hidden in that mode. Awake also adds Coin_Txt and Score_Txt to this
    /// hidden set.
    /// </summary>
    [SerializeField]
    private GameObject[] qinZiHideArr;

    /// <summary>
    /// PKSet deactivates these and PKReset reactivates them; PKShowObj is toggled the opposite way.
    /// </summary>
    public GameObject[] PKHideObj;

    public GameObject[] PKShowObj;

    public UILabel GoldTxt;

    public UILabel GemTxt;

    public UILabel Coin_Txt;

    public UILabel Gem_Txt;

    public UILabel Score_Txt;

    public UILabel Length_Txt;

    public UILabel MonsterKill_Txt;

    public UILabel ReviveCount_Txt;

    /// <summary>
    /// Set to true by Invoke_ResurrectYesSuper. Nothing in this class sets it back to false.
    /// </summary>
    public bool SuperReviveFlag;

    public GameObject ResurrectTip;

    /// <summary>
    /// Set by ForceRevive. While it is true, the super-revive, no-return, return and unlock buttons
    /// exit at once. Only Invoke_ResurrectYesGoOn clears it.
    /// </summary>
    private bool IsForceRevive;

    /// <summary>
    /// Set by ForceUseShield and consumed by the tutorial branch of Invoke_UseIPDash.
    /// </summary>
    private bool IsForceShield;

    public Animation ShowTips;

    public UILabel TipDistance;

    public GameObject[] GoodTxt;

    public GameObject LoveEncourage;

    public UISprite ExHPObj;

    public UISprite NormalHPObj;

    /// <summary>
    /// HP ratio where the ExHPObj bar is capped. UpdateHPDisplay compares it with CurHP.
    /// </summary>
    private float exHP;

    /// <summary>
    /// Last computed ratio of current HP to MaxHP, written by UpdateHPDisplay.
    /// </summary>
    public float CurHP;

    public UILabel HPTxt;

    public UILabel HPMaxTxt;

    public UIProgressBar FeverProgressBar;

    public GameObject Unlock_Button;

    public UILabel FreeReadVideo_TitleTxt;

    public GameObject FreeVideo_Pic;

    public UILabel fuhuo_TitleTxt;

    public GameObject AnswerGlass_Pic;

    public Dictionary<int, bool> everyRoleStateMap = new Dictionary<int, bool>();

    /// <summary>
    /// Indexed by showRoleIndex - 2, so entry 0 belongs to hero type value 2.
    /// </summary>
    public GameObject[] ResurrectRolePanel;

    /// <summary>
    /// Hero type picked for the revive dialog. It is also passed to UnLockCharacterWin when the
    /// unlock button is pressed.
    /// </summary>
    public int showRoleIndex;

    public GameObject GameNewRecord;

    /// <summary>
    /// Score seen on the previous NewRecord call. It lets the record effect fire only on the frame
    /// the score first passes the best score.
    /// </summary>
    private int lastScore;

    public UILabel RewardCoinTipObj;

    public Animation RewardCoinAnim;

    public UILabel TotalCoinsTxt;

    public UILabel TotalGemsTxt;

    public ItemInMainPanelShop IPDashInShop;

    public ItemInMainPanelShop IPHealHPInShop;

    public ItemInMainPanelShop IPShieldInShop;

    //------------------左侧道具按钮部分-------------------//
    public UILabel[] MainSurplusNumber;

    /// <summary>
    /// Shown and hidden together with sureBtnLabel. Both loops index sureBtnLabel with this array's
    /// length, so sureBtnLabel must have at least as many entries.
    /// </summary>
    public GameObject[] buyIAPTips;

    public UILabel[] sureBtnLabel;

    /// <summary>
    /// True while a buy dialog is open. Invoke_ReturnFromShop clears it.
    /// </summary>
    public bool buyItem = false;

    /// <summary>
    /// Cast to PayType in Invoke_MoreCandyYes. Nothing in this class changes it.
    /// </summary>
    private int curBuyIndex = 9;

    public TweenPosition ShopTween;

    public GameObject Mask;
    
    //Item按钮集合
    public GameObject[] IPItemBtnObj;

    //IPDash购买弹出框
    public GameObject IPDashBuyDialog;

    //IPHealHP购买弹出框
    public GameObject IPHealHPBuyDialog;

    //IPShield购买弹出框
    public GameObject IPShieldBuyDialog;

    /// <summary>
    /// Tracks whether the item buttons are visible, so Update toggles them only when the wanted
    /// state changes.
    /// </summary>
    private bool haveShowItemBtn = true;

    public GameObject[] ItemBtnParObj;

    public Animation HPFull;
    //----------------------------------------------------//

    //标记按了哪个Item,用以区分强引导的道具按钮
    public int buyItemIndex = -1;

    public GameObject LimitDash;

    public GameObject CoinBuffAnimPrefab;

    public GameObject ScoreBuffAnimPrefab;

    public Transform CoinBuffAnimRoot;

    public Transform ScoreBuffAnimRoot;

    /// <summary>
    /// Idle coin buff tips ready for reuse. Tips are taken from the front and added back at the end
    /// by collectBuff.
    /// </summary>
    protected IList<BuffTipAnim> CoinBuffLst = new List<BuffTipAnim>();

    protected IList<BuffTipAnim> ScoreBuffLst = new List<BuffTipAnim>();

    public Animation TiTanAnim;

    public Animation CaShenAnim;

    /// <summary>
    /// Difference between the multiplied score shown on screen and the raw score in the statistics;
    /// setScoreTxt sets it.
    /// </summary>
    public int SumDeltaScore = 0;

    /// <summary>
    /// Maps a boss level to the heroes offered after dying in that boss fight.
    /// ShowResurrectRolePanel caps the level at the largest key, so a level of 5 uses key 3.
    /// </summary>
    public IDictionary<int, IList<int>> MapInfo = new Dictionary<int, IList<int>>()
    {
        {1,new List<int>(){HeroType.XiaoMing,HeroType.BHMother}},
        {2,new List<int>(){HeroType.BHFather,HeroType.XiaoMing}},
        {3,new List<int>(){HeroType.XiaoMing}},
    };

    //屏幕上方PK光条的玩家和NPC分数
    public UILabel PlayerScoreTxt;

    public UILabel NPCScoreTxt;

    [SerializeField]
    private Animation reviveSkillAnim;

    public Animation AddLanternAnim;

    private static MainPanelLogic _pIns = null;

    /// <summary>
    /// Lazy accessor: when no instance exists yet, it asks UILogic to register the main panel under
    /// "MainPanel" and then returns whatever _pIns holds. _pIns itself is only set in Awake.
    /// </summary>
    public static MainPanelLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.MAIN_PANEL, "MainPanel");
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }

    /// <summary>
    /// Sets the singleton first, so code reached from the registration calls below can already use
    /// m_pIns.
    /// </summary>
    private void Awake()
    {
        m_pIns = this;

        for (int i = 0; i < forceColseTweenArr.Length; i++)
        {
            if (forceColseTweenArr[i] != null)
            {
                InitPanelLogic.m_pIns.RegistTween(forceColseTweenArr[i]);
            }
        }

        for (int i = 0; i < qinZiShowArr.Length; i++)
        {
            QinZiPanelLogic.m_pIns.RegistQinZiShow(qinZiShowArr[i]);
        }

        for (int i = 0; i < qinZiHideArr.Length; i++)
        {
            QinZiPanelLogic.m_pIns.RegistQinZiHide(qinZiHideArr[i]);
        }

        QinZiPanelLogic.m_pIns.RegistQinZiHide(Coin_Txt.gameObject);
        QinZiPanelLogic.m_pIns.RegistQinZiHide(Score_Txt.gameObject);
        // Scales the background width to the screen's aspect ratio at a height of 800 units. For
        // example, 1920x1080 gives 800 / 1080 * 1920 = 1422.2, which rounds to 1422.
        BG.width = Mathf.RoundToInt(800f / Screen.height * Screen.width);
    }

    // Use this for initialization
    void Start()
    {
    }

    public void PKSet()
    {
        for (int i = 0; i < PKHideObj.Length; i++)
        {
            PKHideObj[i].SetActive(false);
        }
        for (int i = 0; i < PKShowObj.Length; i++)
        {
            PKShowObj[i].SetActive(true);
        }
    }

    public void PKReset()
    {
        for (int i = 0; i < PKHideObj.Length; i++)
        {
            PKHideObj[i].SetActive(true);
        }
        for (int i = 0; i < PKShowObj.Length; i++)
        {
            PKShowObj[i].SetActive(false);
        }
    }
       
    /// <summary>
    /// 获得绑定角色货币变化显示的数据
    /// </summary>
    /// <param name="_currencyInfoMap"></param>
    public void BindCurrencyValueShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        // Assigns the handler with = and not +=, so any handler attached earlier is replaced. The
        // dictionary must contain GOLD and GEM keys or the indexer throws. If this runs after the
        // overload further down, it removes that overload's total-coin and total-gem handlers.
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange = (_currencyValue) =>
        {
            GoldTxt.SetText(_currencyValue);
        };

        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange = (_currencyValue) =>
        {
            GemTxt.SetText(_currencyValue);
        };
    }

    /// <summary>
    /// 获得绑定角色行为数据统计的显示处理
    /// </summary>
    /// <param name="_curStatisticsInfo"></param>
    public void BindCurStatisticsInfoShow(CurStatistics _curStatisticsInfo)
    {
        // The score is only recomputed while the main panel is the current panel. The coin label
        // is updated in every case.
        _curStatisticsInfo.OnGoldChangeEvent += (obj) =>
        {
            Coin_Txt.SetText(obj);
            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
            {
                RoleRunLogic.m_pIns.UpdateScore();
            }
        };

        _curStatisticsInfo.OnGemChangeEvent += (obj) =>
        {
            Gem_Txt.SetText(obj);
        };

        _curStatisticsInfo.OnScoreChangeEvent += (obj) =>
        {
            setScoreTxt(obj);
        };

        _curStatisticsInfo.OnLengthChangeEvent += (obj) =>
        {
            RoleRunLogic.m_pIns.UpdateScore();
            // On a HealHP skill, each distance change is passed to both the heal and lantern
            // handlers of that skill.
            if (RoleRunLogic.m_pIns.CurSkill.CurSkillType.Equals(SkillType.HealHP))
            {
                (RoleRunLogic.m_pIns.CurSkill as SkillHealHP).UseHealHPSkill(obj);
                (RoleRunLogic.m_pIns.CurSkill as SkillHealHP).UseLanternSkill(obj);
            }
        };

        _curStatisticsInfo.OnMonsterKillChangeEvent += (obj) =>
        {
            RoleRunLogic.m_pIns.UpdateScore();
        };

        _curStatisticsInfo.OnReviveCountChangeEvent += (obj) =>
        {
            ReviveCount_Txt.SetText(obj);
        };

        _curStatisticsInfo.OnHPChangeEvent += (obj) =>
        {
            UpdateHPDisplay(obj);
        };

        _curStatisticsInfo.OnFeverChangeEvent += (obj) =>
        {
            // Both values are cast to float so the ratio is not truncated by integer division. A
            // fever value of half of MAX_FEVER gives 0.5.
            UpdateFeverRatio((float)obj/(float)CurStatistics.MAX_FEVER);
        };

        //倍率条改变
        _curStatisticsInfo.OnProgressChangeEvent += (obj) =>
        {
            ScoreMultipleLogic.m_pIns.UpdateMultipleProBar(obj / CurStatistics.MAX_PROGRESS);
        };

        //倍率数字改变
        _curStatisticsInfo.OnMultipleChangeEvent += (obj) =>
        {
            ScoreMultipleLogic.m_pIns.UpdateMultileNumber((int)obj);
        };

        _curStatisticsInfo.OnMaxHPChangeEvent += (obj) =>
        {
            UpdateMaxHPDisplay(obj);
        };
    }

    /// <summary>
    /// Looked up through UILogic on every access. It can be null before the lottery panel is
    /// registered, which is why HidLotteryPanel checks it.
    /// </summary>
    public GameObject LotteryPanel
    {
        get
        {
            return UILogic.m_pIns.GetPanel(PANEL_NAME.LOTTERY_PANEL);
        }
    }

    public void Invoke_ResurrectYesSuper()
    {
        // The resurrect flag is cleared before the forced-revive check, so it is reset even when
        // the forced revive blocks the rest.
        GameUIController.m_pIns.haveShowResurrect = false;
        if (IsForceRevive)
        {
            return;
        }
        CameraController.m_pIns.CharacterPanelRoleResetCamera();
        GameUIController.m_pIns.Revive();
        SuperReviveFlag = true;
        RoleRunLogic.m_pIns.SetEnableSorbCoin(true);
        ResurrectTip.SetActive(false);
        Mask.SetActive(false);
    }

    /// <summary>
    /// The only revive path that still works during a forced revive. It ends the forced click and
    /// clears IsForceRevive.
    /// </summary>
    public void Invoke_ResurrectYesGoOn()
    {
        GameUIController.m_pIns.haveShowResurrect = false;
        CameraController.m_pIns.CharacterPanelRoleResetCamera();
        GameUIController.m_pIns.Revive();
        ResurrectTip.SetActive(false);
        Mask.SetActive(false);
        if (IsForceRevive)
        {
            TutorialDialogManager.m_pIns.ResetForceClick();
            IsForceRevive = false;
        }
    }
    public void Invoke_ResurrectNoReturn()
    {
        if (IsForceRevive)
        {
            return;
        }
        // Lottery coins are counted from this run's statistics before the lottery check below
        // reads LotteryCount.
        GameRunningData.m_pIns.UpdateLotteryCoinCount(RoleRunLogic.m_pIns.CurStatisticsInfo as CurStatistics);

        BossViewLogic.m_pIns.HideHP();

        ResurrectTip.SetActive(false);
        
        PKEntrancePanelLogic.m_pIns.PKEndTipObj.gameObject.SetActive(false);
        PKEntrancePanelLogic.m_pIns.gameObject.SetActive(false);

        GameUIController.m_pIns.haveShowResurrect = false;
        Mask.SetActive(false);

        //覆盖引导过程中结束和随机到0关出现大转盘的问题
        if (!TutorialManager.m_pIns.m_Enable && LotteryManager.m_pIns.LRunningData.LotteryCount > 0 && !QinZiLogic.m_pIns.IsInQinZiMode && !PKRunningLogic.m_pIns.BeInPKModel)
        {
            // The panel is registered first so that showLotteryPanel can get it through GetPanel.
            UILogic.m_pIns.RegistPanel(PANEL_NAME.LOTTERY_PANEL, "LotteryPanel");
            showLotteryPanel();
            UILogic.m_pIns.PushPanel(PANEL_NAME.LOTTERY_PANEL);
        }
        else
        {
            Return();
        }
    }

    /// <summary>
    /// Finishes a run: normal runs bring in the finish panel, and PK runs switch to the PK contrast
    /// panel, which is set up with the end type. The video-revive counter and the answer-round flag
    /// are reset, and RealDeath is called last.
    /// </summary>
    public void Return()
    {
        if (IsForceRevive)
        {
            return;
        }

        HidLotteryPanel();

        if (!PKRunningLogic.m_pIns.BeInPKModel)
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.FINISH_PANEL);
        }
        else
        {
            UILogic.m_pIns.ExPanel();
            UILogic.m_pIns.RegistPanel(PANEL_NAME.PKCONTRASTPANEL, "PKContrastPanel");

            UILogic.m_pIns.BringIn(PANEL_NAME.PKCONTRASTPANEL);

            PKContrastPanelLogic.m_pIns.InitShow(GameUIController.m_pIns.CurPKGameEndType);
        }
        GameRunningData.m_pIns.ReadVideoRevive = 0;
        GameRunningData.m_pIns.m_BIsAnswerRound = false;
        MusicController.m_pIns.PlayMusicByIndex(4);
        GameUIController.m_pIns.RealDeath();
    }

    /// <summary>
    /// The character panel is set up before the upgrade panel is shown, and the main panel is
    /// pushed so it can be returned to.
    /// </summary>
    public void Invoke_RoleUpgrade()
    {
        CharacterPanelLogic.m_pIns.Init();
        UILogic.m_pIns.RegistPanel(PANEL_NAME.UPGRADE_PANEL, "UpgradePanel");
        UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.MAIN_PANEL);
    }

    /// <summary>
    /// Marks a tutorial-forced revive and shows a forced tap at a fixed panel position, which
    /// blocks the other revive buttons.
    /// </summary>
    public void ForceRevive()
    {
        IsForceRevive = true;
        TutorialDialogManager.m_pIns.ForceClick(new Vector3(130, 404, 0), "FingerAnim");
    }

    /// <summary>
    /// Makes the first item button visible for the forced tap. IsForceShield is later consumed by
    /// Invoke_UseIPDash.
    /// </summary>
    public void ForceUseShield()
    {
        IsForceShield = true;
        IPItemBtnObj[0].SetActive(true);
        TutorialDialogManager.m_pIns.ForceClick(new Vector3(159, 555, 0), "FingerAnim_2");
    }

    /// <summary>
    /// Order matters: the slot machine gets its spin count, is reset, and only then starts
    /// spinning.
    /// </summary>
    private void showLotteryPanel()
    {
        LotteryPanel.SetActive(true);
        UI_SlotMachine.m_pIns.InitSlotNum(LotteryManager.m_pIns.LRunningData.LotteryCount);
        UI_SlotMachine.m_pIns.Reset();
        UI_SlotMachine.m_pIns.BeginSpin();
    }

    public void HidLotteryPanel()
    {
        LotteryManager.m_pIns.ShowOrHideRewardList(true);
        if (LotteryPanel != null)
        {
            LotteryPanel.SetActive(false);
        }
    }

    public void ShowDistanceTips(int _inMeter)
    {
        TipDistance.SetText(_inMeter);
        for (int i = 0; i < GoodTxt.Length; i++)
        {
            GoodTxt[i].SetActive(false);
        }
        // Random.Range with int bounds excludes the upper bound, so this picks 0, 1 or 2. GoodTxt
        // must therefore hold at least three entries.
        int randomIndex = UnityEngine.Random.Range(0, 3);
        GoodTxt[randomIndex].SetActive(true);
        ShowTips.Play();
        RoleControl.m_pIns.ImmeCollectWeapon();
        RoleLookBack.m_pIns.LookBack();
        RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetCheerSoundName());
    }

    /// <summary>
    /// Setting ExHP through its setter also redraws the HP bars.
    /// </summary>
    public void ShowLoveEncourage(float _moreHP)
    {
        ExHP = _moreHP;
        LoveEncourage.SetActive(true);
    }

    public float ExHP
    {
        get
        {
            return exHP;
        }
        private set
        {
            exHP = value;
            // Redraws the bars using MaxHP as the current HP, so after ExHP changes both bars show
            // the full ratio of 1.
            UpdateHPDisplay((RoleRunLogic.m_pIns.CurStatisticsInfo as CurStatistics).MaxHP);
        }
    }

    public void Init()
    {
        ExHP = 0;
        LoveEncourage.SetActive(false);
    }

    /// <summary>
    /// Turns HP into a ratio of MaxHP and splits it over two bars. With MaxHP 120 and ExHP 0.4, HP
    /// 60 gives 0.5, so the extra bar shows 0.4 and the normal bar 0.5. HP 30 gives 0.25, which
    /// sets both bars to 0.25. A negative HP clears both bars and the label to 0.
    /// </summary>
    public void UpdateHPDisplay(int _curHP)
    {
        if (_curHP >= 0)
        {
            CurHP = _curHP * 1.0f / (RoleRunLogic.m_pIns.CurStatisticsInfo as CurStatistics).MaxHP;
            if (CurHP > ExHP)
            {
                ExHPObj.SetValue(ExHP);
                NormalHPObj.SetValue(CurHP);
            }
            else
            {
                ExHPObj.SetValue(CurHP);
                NormalHPObj.SetValue(CurHP);
            }
            HPTxt.SetText(_curHP);
        }
        else
        {
            ExHPObj.SetValue(0);
            NormalHPObj.SetValue(0);
            HPTxt.SetText(0);
        }
    }

    /// <summary>
    /// Passing the maximum as the current HP draws the bar as full after the maximum changes.
    /// </summary>
    public void UpdateMaxHPDisplay(int _maxHP)
    {
        HPMaxTxt.SetText(_maxHP);
        UpdateHPDisplay(_maxHP);
    }

    public void UpdateFeverRatio(float _value)
    {
        FeverProgressBar.SetValue(_value);
    }

    /// <summary>
    /// Setting haveShowItemBtn to true lets Update hide the item buttons until CameraFocus reports
    /// that the game has really started.
    /// </summary>
    public void GameStart()
    {
        ResurrectTip.SetActive(false);
        Mask.SetActive(false);
        haveShowItemBtn = true;
        if (!PKRunningLogic.m_pIns.BeInPKModel && !QinZiLogic.m_pIns.IsInQinZiMode)
        {
            PKReset();
        }
    }

    public void Invoke_ResurrectLockCurRole()
    {
        if (IsForceRevive)
        {
            return;
        }
        CollectInfoManager.instance.ClickUnlickRoleInGameOver();
        UnLockCharacterWin.m_pInstance.OnEnter(showRoleIndex);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Chooses the revive dialog texts: the tutorial or a tutorial revive gets free-revive texts. A
    /// stored ReviveAnswerChance of 1, which is the default when no value is stored, gets the
    /// answer-question texts and picture. Any other value gets the paid texts. Buy dialogs are
    /// hidden first so they do not overlap.
    /// </summary>
    public void ShowResurrectTipReal()
    {
        HideAllBuyDialog();
        ResurrectTip.SetActive(true);
        AnswerGlass_Pic.SetActive(false);
        FreeVideo_Pic.SetActive(false);
        GameUIController.m_pIns.haveShowResurrect = true;
        if (TutorialManager.m_pIns.m_Enable || GameUIController.m_pIns.IsTutorialRevive)
        {
            FreeReadVideo_TitleTxt.SetText("免费复活");
            fuhuo_TitleTxt.transform.localPosition = Vector3.zero;
            fuhuo_TitleTxt.SetText("免费复活");
        }
        else if (LocalInfoLogic.m_pIns.GetInt("ReviveAnswerChance",1) == 1)
        {
            FreeReadVideo_TitleTxt.SetText("答对题目,免费复活！");
            AnswerGlass_Pic.SetActive(true);
            fuhuo_TitleTxt.transform.localPosition = Vector3.zero;
            fuhuo_TitleTxt.SetText("答题复活");
        }
        else
        {
            fuhuo_TitleTxt.transform.localPosition = Vector3.zero;
            fuhuo_TitleTxt.SetText("复活");
            FreeReadVideo_TitleTxt.SetText("¥2.00可购买");
        }

        ButtonInit();
        ShowResurrectRolePanel();
        Mask.SetActive(true);
    }

    public void ButtonInit()
    {
        Unlock_Button.SetActive(true);
    }

    public void RefreshLockBtn()
    {
        Unlock_Button.SetActive(false);
    }

    public void RoleAllLock()
    {
        Unlock_Button.SetActive(false);
        // Random.Range(2, 7) returns 2 to 6, so ResurrectRoleShow uses panels 0 to 4.
        // ResurrectRolePanel needs at least five entries.
        showRoleIndex = UnityEngine.Random.Range(2, 7);
        ResurrectRoleShow();
    }

    /// <summary>
    /// Skipped in the tutorial. During a boss fight that is not dismissed, the hero comes from
    /// MapInfo for the boss level; the level is capped at the largest key and must be at least 1,
    /// since RandomOneHero reads MapInfo directly.
    /// </summary>
    public void ShowResurrectRolePanel()
    {
        if (TutorialManager.m_pIns.m_Enable)
        {
            return;
        }
        bool activeBossBattle = BossLogicManager.m_pIns.CurBossLogic != null && BossLogicManager.m_pIns.CurBossLogic.BStatus != BossLogic.BossStatus.Dismiss;
        if (activeBossBattle)
        {
            int maxBossLevel = MapInfo.GetMaxKey();
            int index = BossLogicManager.m_pIns.DataIndex > maxBossLevel ? maxBossLevel : BossLogicManager.m_pIns.DataIndex;
            showRoleIndex = RandomOneHero(index);
            if (showRoleIndex == -1)
            {
                RoleAllLock();
            }
            else
            {
                ResurrectRoleShow();
            }
        }
        else
        {
            int scoreKillMonster = RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill;
            // After more than 25 kills, the parity of the kill count picks the hero: 26 kills give
            // XiaoMing and 27 give BHFather.
            if (scoreKillMonster > 25)
            {
                if (scoreKillMonster % 2 == 0)
                {
                    RoleCheckAndShow(HeroType.XiaoMing);
                }
                else
                {
                    RoleCheckAndShow(HeroType.BHFather);
                }
            }
            else
            {
                int _score = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
                int _coin = RoleRunLogic.m_pIns.CurStatisticsInfo.Gold;
                // Checking the coin count first avoids dividing by zero. The division is integer:
                // score 800 with 50 coins gives 16, which is over 15 and picks Sugar.
                if (_coin > 0 && (_score / _coin) > 15)
                {
                    RoleCheckAndShow(HeroType.Sugar);
                }
                else
                {
                    RoleCheckAndShow(HeroType.BHFather);
                }
            }
        }
    }

    public void RoleCheckAndShow(int _type)
    {
        // An unlocked hero is shown directly. Otherwise a random locked hero is chosen, and if
        // none remain, a random panel is shown and the unlock button is hidden.
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[_type].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            showRoleIndex = _type;
            ResurrectRoleShow();
        }
        else
        {
            showRoleIndex = otherRandomOneHero();
            if (showRoleIndex == -1)
            {
                RoleAllLock();
            }
            else
            {
                ResurrectRoleShow();
            }
        }
    }

    public void ResurrectRoleShow()
    {
        for (int i = 0; i < ResurrectRolePanel.Length; i++)
        {
            ResurrectRolePanel[i].SetActive(false);
        }
        // Hero types are offset by 2 to get panel indices, so type 2 uses the first panel.
        ResurrectRolePanel[showRoleIndex - 2].SetActive(true);
    }

    /// <summary>
    /// The burst effect is destroyed after one second. resetNewRecord is invoked by name once the
    /// record animation's clip length has passed.
    /// </summary>
    private void playNewRecordAnim(GameObject _newRecordAnimObj)
    {
        _newRecordAnimObj.SetActive(true);
        _newRecordAnimObj.animation.Play();
        RoleRunLogic.m_pIns.PlayHeroSound("RecordBreak");
        GameObject _prefabObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MYSTERIOUSBOX);
        _prefabObj.transform.parent = GameNewRecord.transform;
        _prefabObj.transform.localPosition = Vector3.zero;
        GameObject.Destroy(_prefabObj, 1);
        base.Invoke("resetNewRecord", _newRecordAnimObj.animation.clip.length);
    }

    private void resetNewRecord()
    {
        GameNewRecord.SetActive(false);
    }

    public void NewRecord()
    {
        //判断分数是否超越最高记录
        int _score = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
        int _topScore = GameRunningData.m_pIns.SingleStatisticsInfo.Score;
        // Fires on the crossing frame only. With a best score of 1000, a previous score of 990 and
        // a current score of 1010, it plays once; on the next frame lastScore is already above
        // 1000. A best score of 0 means no record exists yet, so nothing plays.
        if (_topScore > 0 && lastScore <= _topScore && _score > _topScore)
        {
            SoundController.m_pIns.PlaySoundByName("Highscore");
            playNewRecordAnim(GameNewRecord);
        }
        lastScore = _score;
    }

    void Update()
    {
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
        {
            if (!QinZiLogic.m_pIns.IsInQinZiMode)
            {
                NewRecord();
            }
        }
        
        // Buttons hide while the game has not truly started. They reappear only after the start,
        // once the camera chase is done and outside the tutorial. In any other state they stay as
        // they are.
        if (!CameraFocus.GameStartTruly && haveShowItemBtn)
        {
            HideAllBtn();
        }
        else if (CameraFocus.GameStartTruly && !haveShowItemBtn && CameraFocus.m_pIns.m_HaveChased && !TutorialManager.m_pIns.m_Enable)
        {
            ShowAllBtn();
        }
        else
        {

        }
        IPDashInShop.CallUpdate();
        IPHealHPInShop.CallUpdate();
        IPShieldInShop.CallUpdate();
    }

    public void ShowRewardCoinTip(int _coins)
    {
    }

    private void ResetRewardCoinTip()
    {
    }

    /// <summary>
    /// Sets the totals right away and then adds handlers with +=. It does not replace the GoldTxt
    /// and GemTxt handlers set by BindCurrencyValueShow.
    /// </summary>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE,CurrencyTypeValuePair> _currencyInfoMap)
    {
        TotalCoinsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);

        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (_currencyValue) =>
        {
            TotalCoinsTxt.SetText(_currencyValue);
        };

        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (_currencyValue) =>
        {
            TotalGemsTxt.SetText(_currencyValue);
        };
    }

    public void InitShow()
    {
        IPDashInShop.Init();
        IPHealHPInShop.Init();
        IPShieldInShop.Init();
        surplusNumberInit();
        HideItemThreeBtn();
        // The HP label is filled from the current statistics, because no HP change event may have
        // fired yet.
        HPTxt.SetText((RoleRunLogic.m_pIns.CurStatisticsInfo as CurStatistics).GetHP());
    }

    private void Invoke_ClosebuyIAPTips()
    {
        // Resets every confirm label to the plain confirm text and hides each IAP tip. Its
        // opposite shows the tips with the buy text.
        for (int i = 0; i < buyIAPTips.Length; i++)
        {
            sureBtnLabel[i].SetText("确定");
            buyIAPTips[i].SetActive(false);
        }
    }
    private void Invoke_OpenbuyIAPTips()
    {
        for (int i = 0; i < buyIAPTips.Length; i++)
        {
            sureBtnLabel[i].SetText("购买");
            buyIAPTips[i].SetActive(true);
        }
    }
    public void Invoke_BuyIPDash()
    {
        // A positive return is taken as a successful purchase and the new stock count. The shop
        // then closes and the item is used at once. Any other result starts a plugin purchase.
        int data = IPDashInShop.Invoke_BuyBeginItem();
        if (data > 0)
        {
            CollectInfoManager.instance.FinishBuyItem("IPDash");
            MainSurplusNumber[0].SetText(data);
            Invoke_ReturnFromShop();
            //触发使用物品
            Invoke_UseIPDash();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
            PayManager.m_pIns.callPluginPurchase(PayType.Item9);
        }
    }
    public void Invoke_BuyIPShield()
    {
        int data = IPShieldInShop.Invoke_BuyBeginItem();
        if (data > 0)
        {
            CollectInfoManager.instance.FinishBuyItem("IPShield");
            MainSurplusNumber[1].SetText(data);
            Invoke_ReturnFromShop();
            //触发使用物品
            Invoke_UseIPShield();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
            PayManager.m_pIns.callPluginPurchase(PayType.Item9);
        }
    }
    public void Invoke_BuyIPHealHP()
    {
        int data = IPHealHPInShop.Invoke_BuyBeginItem();
        if (data > 0)
        {
            CollectInfoManager.instance.FinishBuyItem("IPHealHP");
            MainSurplusNumber[2].SetText(data);
            Invoke_ReturnFromShop();
            //触发使用物品
            Invoke_UseIPHealHP();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
            PayManager.m_pIns.callPluginPurchase(PayType.Item9);
        }
    }

    private void showMoreCandyDialog()
    {
        HideAllBuyDialog();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    public void Invoke_MoreCandyYes()
    {
        PayManager.m_pIns.callPluginPurchase((PayType)curBuyIndex);
    }
    private void ShowAllBtn()
    {
        // ShowAllBtn and HideAllBtn also update haveShowItemBtn, which keeps Update's checks
        // consistent.
        for (int i = 0; i < IPItemBtnObj.Length; i++)
        {
            IPItemBtnObj[i].SetActive(true);
        }
        haveShowItemBtn = true;
    }
    private void HideAllBtn()
    {
        for (int i = 0; i < IPItemBtnObj.Length; i++)
        {
            IPItemBtnObj[i].SetActive(false);
        }
        haveShowItemBtn = false;
    }

    /// <summary>
    /// 点击取消，把物品按钮隐藏
    /// </summary>
    public void InitItemBtn()
    {
        // Leaves haveShowItemBtn unchanged. If it is true after the game starts, neither Update
        // branch matches and the buttons stay hidden.
        for (int i = 0; i < IPItemBtnObj.Length; i++)
        {
            IPItemBtnObj[i].SetActive(false);
        }
    }

    private void HideAllBuyDialog()
    {
        // Moves each dialog far off screen before deactivating it. The use methods move a dialog
        // back to (5, 23, 0) when they show it.
        IPDashBuyDialog.transform.localPosition = new Vector3(-3000, 0, 0);
        IPHealHPBuyDialog.transform.localPosition = new Vector3(-3000, 0, 0);
        IPShieldBuyDialog.transform.localPosition = new Vector3(-3000, 0, 0);
        IPDashBuyDialog.SetActive(false);
        IPHealHPBuyDialog.SetActive(false);
        IPShieldBuyDialog.SetActive(false);
    }

    public void surplusNumberInit()
    {
        // Label order is fixed: 0 is dash, 1 is shield, 2 is heal. The buy and use methods follow
        // the same order.
        MainSurplusNumber[0].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPDash));
        MainSurplusNumber[1].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPShield));
        MainSurplusNumber[2].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPHealHP));
    }

    private void Invoke_IAPPos()
    {
        for (int i = 0; i < ItemBtnParObj.Length; i++)
        {
            // With few gems the button parents move to the origin; Invoke_OriginalPos puts them
            // back at y = 95.
            ItemBtnParObj[i].transform.localPosition = Vector3.zero;
        }
    }

    private void Invoke_OriginalPos()
    {
        for (int i = 0; i < ItemBtnParObj.Length; i++)
        {
            ItemBtnParObj[i].transform.localPosition = new Vector3(0, 95, 0);
        }
    }

    public void HideItemThreeBtn()
    {
        // Only deactivates the dialogs, without moving them off screen as HideAllBuyDialog does.
        IPDashBuyDialog.SetActive(false);
        IPHealHPBuyDialog.SetActive(false);
        IPShieldBuyDialog.SetActive(false);
    }

    public void Invoke_UseIPDash()
    {
        // The pressed index is recorded and the IAP layout is reset before any early return, so
        // these happen even when the item cannot be used.
        buyItemIndex = 1;

        Invoke_ClosebuyIAPTips();
        Invoke_OriginalPos();

        if (TutorialManager.m_pIns.m_Enable && !IsForceShield)
        {
            return;
        }
        if (CameraFocus.BossAnimStart)
        {
            return;
        }

        // Forced tutorial step: the item is consumed, the forced tap is cleared and the game is
        // unpaused, skipping the dash check and the shop.
        if (TutorialManager.m_pIns.m_Enable && IsForceShield)
        {
            int data = IPDashInShop.Invoke_UseBeginItem();
            MainSurplusNumber[0].SetText(data);
            TutorialDialogManager.m_pIns.ResetForceClick();
            IsForceShield = false;
            GameUIController.m_pIns.PauseGame(false);
            return;
        }

        if (RoleControl.m_pIns.m_bDash)
        {
            return;
        }
        // -1 means no stock is left. The shop then opens paused with the buy dialog, the label
        // shows 0 and not -1, and with fewer than 2 gems the IAP tips and button layout are shown.
        int rd = IPDashInShop.Invoke_UseBeginItem();
        if (rd == -1)
        {
            HideAllBuyDialog();
            PauseAndShowShop();
            rd = 0;
            //购买弹出框通用---》显示金币 金币数量不足时，购买按钮变为充值按钮并将金币数量更改为不足提示（金币不足哦）
            IPDashBuyDialog.SetActive(true);
            IPDashBuyDialog.transform.localPosition = new Vector3(5, 23, 0);
            buyItem = true;
            int gemCount = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
            if (gemCount < 2)
            {
                Invoke_OpenbuyIAPTips();
                Invoke_IAPPos();
            }
        }
        MainSurplusNumber[0].SetText(rd);
    }

    public void Invoke_UseIPShield()
    {
        buyItemIndex = 2;

        Invoke_ClosebuyIAPTips();
        Invoke_OriginalPos();
        if (TutorialManager.m_pIns.m_Enable)
        {
            return;
        }
        if (CameraFocus.BossAnimStart)
        {
            return;
        }
        // An active shield blocks another use. No stock is consumed and the label is not updated.
        if (RoleRunLogic.m_pIns.BeInShield)
        {
            MyDebug.LogError("Can Not Purchase Now!!");
            return;
        }
        int data = IPShieldInShop.Invoke_UseBeginItem();
        if (data == -1)
        {
            HideAllBuyDialog();
            PauseAndShowShop();
            data = 0;
            IPShieldBuyDialog.SetActive(true);
            IPShieldBuyDialog.transform.localPosition = new Vector3(5, 23, 0);
            buyItem = true;
            int gemCount = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
            if (gemCount < 2)
            {
                Invoke_OpenbuyIAPTips();
                Invoke_IAPPos();
            }
        }
        MainSurplusNumber[1].SetText(data);
    }
    //重置护盾进度条
    public void ResetShieldProgress()
    {
        IPShieldInShop.ResetEffectProgress();
    }

    /// <summary>
    /// Clears the effect progress of all three items and sets both PK scores to 0.
    /// </summary>
    public void Reset()
    {
        IPShieldInShop.ResetEffectProgress();
        IPDashInShop.ResetEffectProgress();
        IPHealHPInShop.ResetEffectProgress();
        UpdatePlayerScore(0);
        UpdateNPCScore(0);
    }

    public void Invoke_UseIPHealHP()
    {
        Invoke_ClosebuyIAPTips();
        buyItemIndex = 3;
        Invoke_OriginalPos();
        if (TutorialManager.m_pIns.m_Enable)
        {
            return;
        }
        if (CameraFocus.BossAnimStart)
        {
            return;
        }
        // At full HP, only the full-HP animation plays and no stock is used.
        if (RoleRunLogic.m_pIns.IsMaxHP())
        {
            HPFull.Play();
            return;
        }


        int data = IPHealHPInShop.Invoke_UseBeginItem();
        if (data == -1)
        {
            HideAllBuyDialog();
            PauseAndShowShop();
            data = 0;
            //购买弹出框通用---》显示金币 购买按钮使用金币 金币数量不足时，购买按钮变为充值按钮并将金币数量更改为不足提示（金币不足哦）
            IPHealHPBuyDialog.SetActive(true);
            IPHealHPBuyDialog.transform.localPosition = new Vector3(5, 23, 0);
            buyItem = true;
            int gemCount = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
            if (gemCount < 2)
            {
                Invoke_OpenbuyIAPTips();
                Invoke_IAPPos();
            }
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName("AddBlood");
        }
        MainSurplusNumber[2].SetText(data);
    }

    /// <summary>
    /// 显示打开商店暂停游戏
    /// </summary>
    private void PauseAndShowShop()
    {
        //暂停游戏
        GameUIController.m_pIns.PauseGame(true);
        //控制打开商店音效
        SoundController.m_pIns.PlaySoundByName("Button");
        // Played forward here and in reverse by Invoke_ReturnFromShop, which also unpauses the
        // game and hides the mask.
        ShopTween.PlayForward();
        Mask.SetActive(true);
    }

    //返回暂停界面
    public void Invoke_ReturnFromShop()
    {
        ShopTween.PlayReverse();
        GameUIController.m_pIns.PauseGame(false);
        Mask.SetActive(false);
        buyItem = false;
        HideItemThreeBtn();
    }

    public void ShowLimitDash()
    {
        LimitDash.SetActive(true);
    }

    public void HideLimitDash()
    {
        LimitDash.SetActive(false);
    }


    public void CoinBuffAnim(int _buffValue)
    {
        BuffTipAnim _currentTip;
        // Reuses a pooled tip when one is free; otherwise it creates one under CoinBuffAnimRoot.
        // The pool grows only when more tips are playing at once than were ever made before.
        if (CoinBuffLst.Count > 0)
        {
            _currentTip = CoinBuffLst[0];
            _currentTip.gameObject.SetActive(true);
            CoinBuffLst.RemoveAt(0);
        }
        else
        {
            GameObject _coinBuff = (GameObject)GameObject.Instantiate(CoinBuffAnimPrefab);
            _coinBuff.transform.parent = CoinBuffAnimRoot;
            _coinBuff.transform.localPosition = Vector3.zero;
            if (BossLogic.bossDeadth)
            {
                _coinBuff.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }
            _coinBuff.transform.localScale = Vector3.one;
            _currentTip = _coinBuff.GetComponent<BuffTipAnim>();
        }
        _currentTip.SetBuff(_buffValue);
        _currentTip.animation.Play();
        //添加转盘光效
        GameObject _pickUpEffectPrefab = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MULTIPLE1);
        // The effect is parented to place it relative to the score root, then unparented so it
        // stays where it was placed, and it is destroyed after one second. While bossDeadth is set
        // it is drawn at 1.5 scale.
        _pickUpEffectPrefab.transform.parent = ScoreBuffAnimRoot.transform;
        _pickUpEffectPrefab.transform.localPosition = new Vector3(18, -50, 0);
        if (BossLogic.bossDeadth)
        {
            _pickUpEffectPrefab.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
        _pickUpEffectPrefab.transform.parent = null;
        GameObject.Destroy(_pickUpEffectPrefab, 1);
        // The coroutine runs on GameUIController, so returning the tip to the pool follows that
        // object's lifetime and not this panel's.
        GameUIController.m_pIns.StartCoroutine(collectBuff(CoinBuffLst, _currentTip));
        // The boss-death flag is cleared here, so only the first coin tip after a boss death gets
        // the larger effect.
        BossLogic.bossDeadth = false;
    }

    /// <summary>
    /// Waits for the tip's animation length, then hides the tip and puts it back at the end of the
    /// list it came from.
    /// </summary>
    private IEnumerator collectBuff(IList<BuffTipAnim> _lst, BuffTipAnim _buffTipItem)
    {
        yield return new WaitForSeconds(_buffTipItem.AnimLength);
        _buffTipItem.gameObject.SetActive(false);
        _lst.Add(_buffTipItem);
    }

    public void ScoreBuffAnim(int _buffValue)
    {
        BuffTipAnim _currentTip;
        if (ScoreBuffLst.Count > 0)
        {
            _currentTip = ScoreBuffLst[0];
            _currentTip.gameObject.SetActive(true);
            ScoreBuffLst.RemoveAt(0);
        }
        else
        {
            GameObject _coinBuff = (GameObject)GameObject.Instantiate(ScoreBuffAnimPrefab);
            _coinBuff.transform.parent = ScoreBuffAnimRoot;
            _coinBuff.transform.localPosition = Vector3.zero;
            _coinBuff.transform.localScale = Vector3.one;
            _currentTip = _coinBuff.GetComponent<BuffTipAnim>();
        }
        _currentTip.SetBuff(_buffValue);
        _currentTip.animation.Play();
        //添加转盘光效
        GameObject _pickUpEffectPrefab = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MULTIPLE1);
        _pickUpEffectPrefab.transform.parent = ScoreBuffAnimRoot.transform;
        _pickUpEffectPrefab.transform.localPosition = new Vector3(20, -10, 0);
        _pickUpEffectPrefab.transform.parent = null;
        GameObject.Destroy(_pickUpEffectPrefab, 1);
        GameUIController.m_pIns.StartCoroutine(collectBuff(ScoreBuffLst, _currentTip));
    }

    public void PlayTiTanAnim()
    {
        TiTanAnim.Play();
        GameObject _pickUpEffectPrefab = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_JUREN);
        _pickUpEffectPrefab.transform.parent = TiTanAnim.transform;
        _pickUpEffectPrefab.transform.localPosition = new Vector3(0, 0, 0);
        GameObject.Destroy(_pickUpEffectPrefab, 1);
    }

    public void PlayCaShenAnim()
    {
        CaShenAnim.Play();
        GameObject _pickUpEffectPrefab = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CASHENERGUO);
        _pickUpEffectPrefab.transform.parent = CaShenAnim.transform;
        _pickUpEffectPrefab.transform.localPosition = new Vector3(0, 0, 0);
        GameObject.Destroy(_pickUpEffectPrefab, 1);
    }

    private void setScoreTxt(int _baseScore)
    {
        // The label shows the score after the multiplier; SumDeltaScore keeps how much the
        // multiplier added to the raw score.
        int _currentScore = ScoreMultipleLogic.m_pIns.ScoreMultiplyMultiple(_baseScore);
        Score_Txt.SetText(_currentScore);
        SumDeltaScore = _currentScore - RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
    }

    /// <summary>
    /// 在字典中随机选择一个英雄
    /// </summary>
    public int RandomOneHero(int _bossLevel)
    {
        // Works on a copy, so removing unlocked heroes does not change MapInfo. Heroes whose state
        // is not LOCK are removed by walking the original list backwards. If no locked hero is
        // left, the copy is empty, and it is refilled with locked heroes outside this level's
        // list, leaving out IronFaceMan and MeiXian. The result is -1 when nothing qualifies.
        IList<int> _tempLst = new List<int>(MapInfo[_bossLevel]);

        //剔除已解锁的英雄
        for (int i = MapInfo[_bossLevel].Count - 1; i >= 0; i--)
        {
            if (GameRunningData.m_pIns.LoadedHeroInfoMap[MapInfo[_bossLevel][i]].RoleRunningInfoObj.HeroState != HERO_STATE.LOCK)
            {
                _tempLst.Remove(MapInfo[_bossLevel][i]);
            }
        }
        if (_tempLst.Count > 0)
        {
            return _tempLst[UnityEngine.Random.Range(0, _tempLst.Count)];
        }
        else
        {
            //------------------------------------------
            //获取公共区没有解锁的角色
            //------------------------------------------
            foreach (var _heroItem in GameRunningData.m_pIns.LoadedHeroInfoMap)
            {
                if (!MapInfo[_bossLevel].Contains(_heroItem.Key) && _heroItem.Value.RoleRunningInfoObj.HeroState == HERO_STATE.LOCK && _heroItem.Key != HeroType.IronFaceMan && _heroItem.Key != HeroType.MeiXian)
                {
                    _tempLst.Add(_heroItem.Key);
                }
            }
            if (_tempLst.Count > 0)
            {
                return _tempLst[UnityEngine.Random.Range(0, _tempLst.Count)];
            }
        }
        return -1;
    }
    /// <summary>
    /// 在非字典的英雄中随机选择一个未解锁的英雄
    /// </summary>
    /// <returns></returns>
    public int otherRandomOneHero()
    {
        // Collects every loaded hero still in the LOCK state, except IronFaceMan and MeiXian, and
        // picks one at random. It returns -1 when the list is empty.
        IList<int> _tempLst = new List<int>();
        foreach (var _heroItem in GameRunningData.m_pIns.LoadedHeroInfoMap)
        {
            if ( _heroItem.Value.RoleRunningInfoObj.HeroState == HERO_STATE.LOCK && _heroItem.Key != HeroType.IronFaceMan && _heroItem.Key != HeroType.MeiXian)
            {
                _tempLst.Add(_heroItem.Key);
            }
        }
        if (_tempLst.Count > 0)
        {
            return _tempLst[UnityEngine.Random.Range(0, _tempLst.Count)];
        }
        return -1;
    }
    #region PK光条


    public void UpdatePlayerScore(int _score)
    {
        PlayerScoreTxt.SetText(_score);
    }

    public void UpdateNPCScore(int _score)
    {
        NPCScoreTxt.SetText(_score);
    }

    #endregion

    public void PlayReviveAnim()
    {
        reviveSkillAnim.Play();
    }

    public void PlayLanternAnim()
    {
        AddLanternAnim.Play();
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    public void Invoke_Pause()
    {
        // Brings the previous panel back in through UILogic.
        UILogic.m_pIns.BringLastPanelIn();
    }

    public void Invoke_BuyRevive()
    {
        // Both revive purchases go to PayManager; this class only forwards the button press.
        PayManager.m_pIns.Invoke_BuyRevive();
    }

    public void Invoke_BuySuperRevive()
    {
        PayManager.m_pIns.Invoke_BuySuperRevive();
    }
}
