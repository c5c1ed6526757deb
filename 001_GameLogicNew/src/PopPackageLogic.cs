/*
 * Drives the game's pop-up offers and notices. Each tip prefab is loaded from Resources the first
 * time its lazy property is read, placed under the UI root and added to AllPackageParObjLst, next
 * to the inspector objects that Awake copies there. Start reads purchase state from
 * LocalInfoLogic: whether the special offer or month card was bought, games played, and the day of
 * the month card cycle. Handlers write it back as it changes. After a game, FinishPanelPopPackage
 * rolls whether to offer a package and FinishPanelClickPackage picks which one; a redeem-code
 * coroutine either grants the parsed rewards or shows a failure tip.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew;

/// <summary>
/// 各种礼包
/// </summary>

public class PopPackageLogic : MonoBehaviour
{
    /// <summary>
    /// Singleton handle set in Awake; it stays null until then, and a later instance would
    /// overwrite it.
    /// </summary>
    public static PopPackageLogic m_pIns = null;

    /// <summary>
    /// Pop-up roots assigned in the inspector; null slots are skipped when Awake copies them into
    /// AllPackageParObjLst.
    /// </summary>
    public GameObject[] AllPackageParObj;
    /// <summary>
    /// Every tip root known here: the non-null inspector entries plus each tip created through
    /// RegistTip.
    /// </summary>
    [HideInInspector]
    public List<GameObject> AllPackageParObjLst = new List<GameObject>();

    void Awake()
    {
        m_pIns = this;
        for (int i = 0; i < AllPackageParObj.Length; i++)
        {
            if (AllPackageParObj[i] != null)
            {
                AllPackageParObjLst.Add(AllPackageParObj[i]);
            }
        }
    }

    /// <summary>
    /// Filled on the first read of SpecialOfferBtn, so CharacterPanelLogic.m_pIns must already
    /// exist when Start runs.
    /// </summary>
    GameObject specialOfferBtn = null;
    public GameObject SpecialOfferBtn
    {
        get
        {
            if (null == specialOfferBtn)
            {
                specialOfferBtn = CharacterPanelLogic.m_pIns.SpecialOfferBtn;
            }
            return specialOfferBtn;
        }
    }
    /// <summary>
    /// 1 once the special offer is bought; it hides the offer button and steers which packages are
    /// rolled.
    /// </summary>
    public int haveBuySpecialOfferPackage = 0;
    /// <summary>
    /// 1 while a month card is active; set by GetMonthPackage, and cleared only in storage when a
    /// cycle ends.
    /// </summary>
    int haveBuyMonthPackage = 0;
    public int HaveBuyMonthPackage { get { return haveBuyMonthPackage; } }
    /// <summary>
    /// Count of finished games, raised and saved in FinishPanelPopPackage; FinishPanelClickPackage
    /// picks its package by this value.
    /// </summary>
    int timesPlayGame = 0;

    //代表第几次打开
    //≤0表示今天没有打开过
    //≥1表示今天至少打开了一次
    public int haveGetTodayMonthPackage = 0;

    /// <summary>
    /// True while today's month card tip is open; characterPanelOtherPackage waits for it to clear
    /// before rolling other offers.
    /// </summary>
    bool isShowMonthPackageToday = false;

    /// <summary>
    /// Deactivating then reactivating makes Unity run OnDisable and OnEnable on the object's
    /// components, so anything refreshed in OnEnable redraws.
    /// </summary>
    public void CallBack_RefreshUI(GameObject _obj)
    {
        _obj.SetActive(false);
        _obj.SetActive(true);
    }

    /// <summary>
    /// Start resets this to true; while false, CharacterPanelPopPackage and FinishPanelPopPackage
    /// return early.
    /// </summary>
    public bool ShowPopPackage = true;
    void Start()
    {
        ShowPopPackage = true;
        // Missing keys fall back to the defaults given: 0 for the flags and games played, 1 for
        // the cycle day.
        haveBuySpecialOfferPackage = LocalInfoLogic.m_pIns.GetInt("HaveBuySpecialOfferPackage", 0);
        //今天是否购买了月卡悬浮框
        haveBuyMonthPackage = LocalInfoLogic.m_pIns.GetInt("HaveBuyMonthPackage", 0);
        timesPlayGame = LocalInfoLogic.m_pIns.GetInt("TimesOfPlayGame", 0);
        //哪天打开月卡悬浮框
        GetMonthPackageallDays = LocalInfoLogic.m_pIns.GetInt("GetMonthPackageallDay", 1);
        haveGetTodayMonthPackage = LocalInfoLogic.m_pIns.GetInt("haveGetTodayMonthPackage", 0);
        // The button is hidden only for a stored value of 1; any other value shows it.
        SpecialOfferBtn.SetActive(haveBuySpecialOfferPackage == 1 ? false : true);

        //Android 掌上互动特殊处理
        if (PGIAPManager.sharedInstance.payChannel == PAY_CHANNEL.ZhangShangHuDong)
        {
            // Only for this pay channel is the more-games button refreshed, based on whether the
            // game runs standalone.
            InitPanelLogic.m_pIns.InitMoreGameBtnState(GameRunningData.m_pIns.m_bIsAloneEgame);
        }
        //月卡

        ConfigCurMonthPackage();
    }

    public void RegistTip(GameObject _tipObj)
    {
        AllPackageParObjLst.Add(_tipObj);
    }

    /// <summary>
    /// Loads the prefab at "Tip/" plus the name, e.g. "Tip/BuyingTip"; if none exists
    /// Resources.Load returns null and Instantiate throws.
    /// </summary>
    public T RegistTip<T>(string _tipName) where T : MonoBehaviour
    {
        T _obj = Instantiate(Resources.Load<T>("Tip/" + _tipName)) as T;
        // Assigning transform.parent keeps the world placement, so local position and scale are
        // reset to sit the tip at the root's origin at unit scale.
        _obj.transform.parent = UILogic.m_pIns.PopPackageRootTrans;
        _obj.transform.localPosition = Vector3.zero;
        _obj.transform.localScale = Vector3.one;
        RegistTip(_obj.gameObject);
        return _obj;
    }
    /// <summary>
    /// Same loading and placement as RegistTip, but the instance is not added to
    /// AllPackageParObjLst.
    /// </summary>
    public T LoadTip<T>(string _tipName) where T : MonoBehaviour
    {
        T _obj = Instantiate(Resources.Load<T>("Tip/" + _tipName)) as T;
        _obj.transform.parent = UILogic.m_pIns.PopPackageRootTrans;
        _obj.transform.localPosition = Vector3.zero;
        _obj.transform.localScale = Vector3.one;
        return _obj;
    }

    #region 免费礼包
    public void ShowFreePackage()
    {
        freePackageTipObj.Show(true);

        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    #endregion

    #region 特价礼包
    public void ShowSpecialOfferPackage()
    {
        specialOfferPackageTipObj.ShowSpecialOfferPackage();
    }
    #endregion

    #region 超值礼包
    /// <summary>
    /// With enableGameWin off the tip is skipped and the purchase starts at once; the sound plays
    /// either way.
    /// </summary>
    public void ShowOverValuePackage()
    {
        if (GameUIController.m_pIns.enableGameWin)
        {
            overValuePackageTipObj.Show(true);
        }
        else
        {
            PayManager.m_pIns.Invoke_BuyOverValuePackage();
        }
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    #endregion

    #region 超级礼包
    public void ShowSuperPackage()
    {
        superPackageTipObj.Show(true);

        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    #endregion

    #region 月卡
    /// <summary>
    /// One roll decides: with the super role activity on, below 0.12 (12%) offers the month card,
    /// 0.12 to 0.2 (8%) the discounted card, the rest nothing; otherwise below 0.2 offers the month
    /// card. The sound plays even when nothing is offered.
    /// </summary>
    public void ShowMonthPackage()
    {
        float _rate = UnityEngine.Random.Range(0f, 1f);

        if (ActivityLogic.m_pIns.IsSuperRoleActive())
        {
            if (_rate < 0.12f)
            {
                // A tip appears only when enableGameWin is set; otherwise the purchase flow opens
                // directly.
                if (GameUIController.m_pIns.enableGameWin)
                {
                    monthPackageTipObj.Show(true);
                }
                else
                {
                    PayManager.m_pIns.Invoke_BuyMonthPackage();
                }
            }
            else if (_rate < 0.2f)
            {
                if (GameUIController.m_pIns.enableGameWin)
                {
                    disMonthTipObj.Show(true);
                }
                else
                {
                    PayManager.m_pIns.Invoke_BuyDisMonth();
                }
            }
        }
        else
        {
            if (_rate < 0.2f)
            {
                if (GameUIController.m_pIns.enableGameWin)
                {
                    monthPackageTipObj.Show(true);
                }
                else
                {
                    PayManager.m_pIns.Invoke_BuyMonthPackage();
                }
            }
        }


        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// Same gate as the branches above, without a random roll.
    /// </summary>
    void showMonthPackageNormal()
    {
        if (GameUIController.m_pIns.enableGameWin)
        {
            monthPackageTipObj.Show(true);
        }
        else
        {
            PayManager.m_pIns.Invoke_BuyMonthPackage();
        }
    }
    #endregion
    #region 解锁所有英雄礼包
    public void ShowAllHeroPackage()
    {
    }

    /// <summary>
    /// Does nothing once every hero is unlocked.
    /// </summary>
    public void OpenAllHeroPackage()
    {
        if (!GameRunningData.m_pIns.IsAllHeroUnlcok())
        {
            allHeroPackageTipObj.Show(true);
            SoundController.m_pIns.PlaySoundByName("LevelUp");
        }
    }

    #endregion

    #region 月卡礼包每日礼包
    /// <summary>
    /// Marks the tip open so characterPanelOtherPackage defers until Invoke_CloseMonthPackageToday
    /// clears the flag.
    /// </summary>
    public void ShowMonthPackageToday()
    {
        isShowMonthPackageToday = true;
        monthPackageTodayTipObj.Show(true);

        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    #endregion

    #region  盖茨比礼包
    public void ShowIconFaceMainPackage()
    {
    }
    #endregion

    public void GetFreePackage()
    {
        freePackageTipObj.GetFreePackage();

    }
    public void GetSpecialOfferPackage()
    {
        specialOfferPackageTipObj.GetSpecialOfferPackage();

    }
    /// <summary>
    /// Calls ShowPackageGet(false) before showing; Invoke_CloseOverValuePackage calls
    /// ShowPackageGet(true) before hiding, so each showing starts from the same state.
    /// </summary>
    public void GetOverValuePackage()
    {
        overValuePackageTipObj.ShowPackageGet(false);
        overValuePackageTipObj.Show(true);

        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// Swaps the offer tip for the success tip and refreshes the shop package on the powerups
    /// panel.
    /// </summary>
    public void GetAllHeroPackage()
    {
        successBuyAllHeroPop.Show(true);
        allHeroPackageTipObj.Show(false);

        PowerupsPanelLogic.m_pIns.RefreshShopPackage();
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    /// <summary>
    /// A pending callBack runs once and is cleared, so a later close does not run it again.
    /// </summary>
    public void Invoke_CloseSuccessBuyAllHeroPop()
    {
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
        successBuyAllHeroPop.Show(false);
        allHeroPackageTipObj.Show(false);
        CharacterPanelLogic.m_pIns.UpdateAllHeroBtn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    /// <summary>
    /// Saves that the super package was bought at least once before switching the tip to its
    /// received state.
    /// </summary>
    public void GetSuperPackage()
    {
        LocalInfoLogic.m_pIns.SetInt("HaveBuySuperPackageOnce", 1);

        superPackageTipObj.ShowPackageGet(false);
        superPackageTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    /// <summary>
    /// Closes both month card offers, opens today's claim tip and saves the bought flag; the
    /// powerups panel is refreshed only when it is the current panel.
    /// </summary>
    public void GetMonthPackage()
    {
        disMonthTipObj.Show(false);
        monthPackageTipObj.Show(false);
        ShowMonthPackageToday();
        haveBuyMonthPackage = 1;

        LocalInfoLogic.m_pIns.SetInt("HaveBuyMonthPackage", haveBuyMonthPackage);
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.POWERUPS_PANEL)
            PowerupsPanelLogic.m_pIns.Invoke_PackageCard();
    }

    public void Invoke_CloseFreePackage()
    {
        freePackageTipObj.ShowPackageGet(true);
        freePackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_CloseOverValuePackage()
    {
        overValuePackageTipObj.ShowPackageGet(true);
        overValuePackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    public void Invoke_CloseSuperPackage()
    {
        superPackageTipObj.ShowPackageGet(true);
        superPackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");

        // IsShowPKIF is one-shot: it is cleared here, so PK progress appears once, and only when
        // the PK entrance panel is current.
        if (IsShowPKIF && UILogic.m_pIns.CurPanelName == PANEL_NAME.PKENTERANCEPANEL)
        {
            IsShowPKIF = false;
            PKEntrancePanelLogic.m_pIns.ShowPKProgress();
        }
    }

    public void Invoke_CloseMonthPackage()
    {
        monthPackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Claiming today's reward accepts Item5, then advances and saves the day counter and the
    /// claimed flag. Example: with the counter at 7, closing makes it 8, which exceeds
    /// oneMonthDays, so the stored bought flag, claimed flag and counter become 0, 0 and 1.
    /// </summary>
    public void Invoke_CloseMonthPackageToday()
    {
        PayManager.m_pIns.AcceptPurchaseItem(PayType.Item5);
        monthPackageTodayTipObj.Show(false);
        isShowMonthPackageToday = false;
        haveGetTodayMonthPackage = 1;
        GetMonthPackageallDays++;

        LocalInfoLogic.m_pIns.SetInt("GetMonthPackageallDay", GetMonthPackageallDays);
        LocalInfoLogic.m_pIns.SetInt("haveGetTodayMonthPackage", haveGetTodayMonthPackage);

        SoundController.m_pIns.PlaySoundByName("Button");

        // The reset writes only to storage; the fields keep their values until Start reloads them.
        if (GetMonthPackageallDays > oneMonthDays)
        {
            LocalInfoLogic.m_pIns.SetInt("HaveBuyMonthPackage", 0);
            LocalInfoLogic.m_pIns.SetInt("haveGetTodayMonthPackage", 0);
            LocalInfoLogic.m_pIns.SetInt("GetMonthPackageallDay", 1);
        }
    }

    /// <summary>
    /// Day of the current card cycle, counted from 1; loaded in Start and advanced on each claim.
    /// </summary>
    private int GetMonthPackageallDays = 1;
    /// <summary>
    /// Cycle length in days; once the counter passes it, Invoke_CloseMonthPackageToday resets the
    /// stored state.
    /// </summary>
    private readonly int oneMonthDays = 7;
    MonthPackageTodayTip _monthPackageTodayTipObj = null;
    /// <summary>
    /// Created on first access and hidden at once, because Start already reaches it through
    /// ConfigCurMonthPackage.
    /// </summary>
    public MonthPackageTodayTip monthPackageTodayTipObj
    {
        get
        {
            if (null == _monthPackageTodayTipObj)
            {
                _monthPackageTodayTipObj = RegistTip<MonthPackageTodayTip>("MonthPackageTodayTip");
                _monthPackageTodayTipObj.Init(this);
                _monthPackageTodayTipObj.Show(false);
            }
            return _monthPackageTodayTipObj;
        }
    }

    int hadGetMonthPackageDays = 0;
    int remainderDays = 0;
    int remainderCandys = 0;
    int remainderCoins = 0;
    /// <summary>
    /// Works out the remaining rewards from the day counter. At day 1, remainderDays is 7-1=6,
    /// giving 6*30000=180000 coins and 6*100=600 candies for the today tip; at day 7 all three are
    /// 0.
    /// </summary>
    public void ConfigCurMonthPackage()
    {
        hadGetMonthPackageDays = GetMonthPackageallDays;
        remainderDays = oneMonthDays - hadGetMonthPackageDays;

        remainderCoins = remainderDays * 30000;
        remainderCandys = remainderDays * 100;

        monthPackageTodayTipObj.ConfigCurMonthPackage(hadGetMonthPackageDays, remainderDays, remainderCandys, remainderCoins);
    }
    //进入人物选择界面
    public void CharacterPanelPopPackage()
    {
        // Returns at once during the tutorial or when ShowPopPackage is false; nothing else
        // follows.
        if (TutorialManager.m_pIns.m_Enable || !ShowPopPackage)
            return;
    }

    /// <summary>
    /// Reschedules itself by method name every 2 seconds while today's tip is open, so renaming the
    /// method breaks the retry without a compile error.
    /// </summary>
    void characterPanelOtherPackage()
    {
        if (isShowMonthPackageToday)
        {
            Invoke("characterPanelOtherPackage", 2);//延时
            return;
        }
        if (!GameUIController.m_pIns.enable_IAP_tip) return;
        float _rate = UnityEngine.Random.Range(0f, 1f);

        // With the super role activity on: until the special offer is bought, below 0.1 shows it
        // and 0.1 to 0.3 the all-hero package; after buying, from the third game on, rolls split
        // into all-hero, IconFaceMain and over value in 0.1 steps up to 0.3.
        if (ActivityLogic.m_pIns.IsSuperRoleActive())
        {
            if (haveBuySpecialOfferPackage == 0)
            {
                if (_rate < 0.1f)
                {
                    ShowSpecialOfferPackage();
                }
                else if (_rate < 0.3f)
                {
                    ShowAllHeroPackage();
                }
            }
            else
            {
                if (timesPlayGame >= 3)
                {
                    if (_rate < 0.1f)
                    {
                        ShowAllHeroPackage();
                    }
                    else if (_rate < 0.2f)
                    {
                        ShowIconFaceMainPackage();
                    }
                    else if (_rate < 0.3f)
                    {
                        ShowOverValuePackage();
                    }
                }
            }
        }
        else
        {
            // Without the activity: 30% chance of the special offer until bought; after that, from
            // the fifth game on, 15% over value and 15% IconFaceMain.
            if (haveBuySpecialOfferPackage == 0)
            {
                if (_rate < 0.3f)
                {
                    ShowSpecialOfferPackage();
                }
            }
            else
            {
                if (timesPlayGame >= 5)
                {
                    if (_rate < 0.15f)
                    {
                        ShowOverValuePackage();
                    }
                    else if (_rate < 0.3f)
                    {
                        ShowIconFaceMainPackage();
                    }
                }
            }

        }
    }

    /// <summary>
    /// Chance that the finish panel plays the package animation; recomputed in
    /// FinishPanelPopPackage and reused by finishPop as the divisor of its thresholds.
    /// </summary>
    float tProba = 1f;
    /// <summary>
    /// Cleared when the IronFaceMan HeroState is non-zero, so finishPop skips the IconFaceMain
    /// branch.
    /// </summary>
    bool showIron = true;
    bool showAllHero = true;
    /// <summary>
    /// Each early exit for the tutorial, the ShowPopPackage flag or IAP tips being off also hides
    /// the finish panel package.
    /// </summary>
    public void FinishPanelPopPackage()
    {
        if (TutorialManager.m_pIns.m_Enable || !ShowPopPackage)
        {
            FinishPanelLogic.m_pIns.HidePackage();
            return;
        }
        if (!GameUIController.m_pIns.enable_IAP_tip)
        {
            FinishPanelLogic.m_pIns.HidePackage();
            return;
        }
        // Counted and saved before the enableGameWin check, so games still count while that switch
        // is off.
        timesPlayGame++;
        LocalInfoLogic.m_pIns.SetInt("TimesOfPlayGame", timesPlayGame);

        if (!GameUIController.m_pIns.enableGameWin)
        {
            return;
        }

        // The second game would offer the special offer, so nothing is shown if it was already
        // bought.
        if (timesPlayGame == 2)
        {
            if (haveBuySpecialOfferPackage == 1)
            {
                return;
            }
        }

        tProba = 1f;
        showIron = true;
        showAllHero = true;
        // Starting from 1, a non-zero IronFaceMan HeroState and a fully unlocked roster each lower
        // the chance. Example: without the activity and both true, tProba is 1-0.6-0.3=0.1, one
        // roll in ten; with the activity it is 1-0.25-0.4=0.35.
        if (ActivityLogic.m_pIns.IsSuperRoleActive())
        {
            if (GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.IronFaceMan].RoleRunningInfoObj.HeroState != 0)
            {
                tProba -= 0.25f;
                showIron = false;
            }
            if (GameRunningData.m_pIns.IsAllHeroUnlcok())
            {
                tProba -= 0.4f;
                showAllHero = false;
            }
        }
        else
        {
            if (GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.IronFaceMan].RoleRunningInfoObj.HeroState != 0)
            {
                Debug.Log(GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.IronFaceMan].RoleRunningInfoObj.HeroState);
                tProba -= 0.6f;
                showIron = false;
            }
            if (GameRunningData.m_pIns.IsAllHeroUnlcok())
            {
                tProba -= 0.3f;
                showAllHero = false;
            }
        }

        float _rate = UnityEngine.Random.Range(0f, 1f);
        if (_rate < tProba)
        {
            // Clears the previous choice so the next click rolls a fresh package in finishPop.
            packageIndex = 0;
            FinishPanelLogic.m_pIns.ShowPackageAnim();
        }
    }

    /// <summary>
    /// The first three games use fixed packages: free, special offer, free; from the fourth game on
    /// finishPop chooses.
    /// </summary>
    public void FinishPanelClickPackage()
    {
        switch (timesPlayGame)
        {
            case 1:
                ShowFreePackage();
                break;
            case 2:
                ShowSpecialOfferPackage();
                break;
            case 3:
                ShowFreePackage();
                break;
            default:
                {
                    finishPop();
                }
                break;
        }
    }

    /// <summary>
    /// Thresholds are divided by tProba so the roll spreads over the packages still allowed.
    /// Example without the activity and tProba 0.4 (IronFaceMan excluded): 0.1/0.4=0.25, so 25%
    /// free and the rest over value.
    /// </summary>
    void finishPop()
    {
        if (packageIndex == 0)
        {
            float _rate = UnityEngine.Random.Range(0f, 1f);
            if (ActivityLogic.m_pIns.IsSuperRoleActive())
            {
                // With tProba 1: free below 0.1, over value to 0.35, IconFaceMain to 0.6 when
                // allowed, all-hero above. With tProba 0.35 the over value threshold reaches 1,
                // leaving all-hero only for a roll of exactly 1.
                if (_rate < 0.1f / tProba)
                {
                    ShowFreePackage();
                    packageIndex = 1;
                }
                else if (_rate < 0.35f / tProba)
                {
                    ShowOverValuePackage();
                    packageIndex = 2;
                }
                else if (showIron && _rate < 0.6f / tProba)
                {
                    ShowIconFaceMainPackage();
                    packageIndex = 3;
                }
                else
                {
                    ShowAllHeroPackage();
                    packageIndex = 4;
                }
            }
            else
            {

                {
                    if (_rate < 0.1f / tProba)
                    {
                        ShowFreePackage();
                        packageIndex = 1;
                    }
                    else if (showIron && _rate < 0.7f / tProba)
                    {
                        ShowIconFaceMainPackage();
                        packageIndex = 3;
                    }
                    else
                    {
                        ShowOverValuePackage();
                        packageIndex = 2;
                    }
                }
            }
        }
        else
        {
            // A package chosen since the last animation is shown again by its stored index; any
            // index outside 1 to 4 falls back to all-hero.
            switch (packageIndex)
            {
                case 1:
                    {
                        ShowFreePackage();
                    }
                    break;
                case 2:
                    {
                        ShowOverValuePackage();
                    }
                    break;
                case 3:
                    {
                        ShowIconFaceMainPackage();
                    }
                    break;
                case 4:
                    {
                        ShowAllHeroPackage();
                    }
                    break;
                default:
                    {
                        ShowAllHeroPackage();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 0 means nothing chosen yet; finishPop stores 1 free, 2 over value, 3 IconFaceMain, 4
    /// all-hero.
    /// </summary>
    int packageIndex = 0;
    //进入升级界面
    public void UpgradePanelPopPackage()
    {

    }


    //进入道具界面.
    public void PowerupPanelPopPackage()
    {

    }
    //进入开始道具界面
    public void ItemBeginPanelPopPackage()
    {
    }

    public void InitPanelPopPackage()
    {
        float up;
    }

    /// <summary>
    /// True when a uniform roll in [0,1] falls below probability: 0 never passes, 0.25 passes about
    /// one time in four.
    /// </summary>
    private bool GetResultByProbability(float probability)
    {
        float _rate = UnityEngine.Random.Range(0f, 1f);
        if (_rate < probability)
        {
            return true;
        }
        return false;
    }


    #region 最大级提示
    MaxLevelTip _maxLvTipObj = null;
    /// <summary>
    /// Created and given this component through Init on first access.
    /// </summary>
    MaxLevelTip maxLvTipObj
    {
        get
        {
            if (null == _maxLvTipObj)
            {
                _maxLvTipObj = RegistTip<MaxLevelTip>("MaxLevelTip");
                _maxLvTipObj.Init(this);
            }
            return _maxLvTipObj;
        }
    }

    public void ShowMaxLevel()
    {
        // Passes the current hero type minus one together with that hero's name.
        maxLvTipObj.ShowMaxLevel(GameRunningData.m_pIns.CurHeroType - 1, RolePropertyManager.m_pIns.GetRoleName(GameRunningData.m_pIns.CurHeroType));

        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public void Invoke_CloseMaxLevel()
    {
        SoundController.m_pIns.PlaySoundByName("Button");

        // On the character panel, closing the tip replays the role model's special effect.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            RoleModel.m_pIns.ShowSpecialEffect();
        }
    }
    #endregion

    #region 购买中 购买失败
    BuyingTip _buyingTipObj = null;
    public BuyingTip buyingTipObj
    {
        get
        {
            if (null == _buyingTipObj)
            {
                _buyingTipObj = RegistTip<BuyingTip>("BuyingTip");
            }
            return _buyingTipObj;
        }
    }

    FailureBuyTip _failureBuyTipObj = null;
    public FailureBuyTip failureBuyTipObj
    {
        get
        {
            if (null == _failureBuyTipObj)
            {
                _failureBuyTipObj = RegistTip<FailureBuyTip>("FailureBuyTip");
            }
            return _failureBuyTipObj;
        }
    }
    #endregion

    #region 成功支付
    SuccessPayTip _successPayTipObj = null;
    public SuccessPayTip successPayTipObj
    {
        get
        {
            if (null == _successPayTipObj)
            {
                _successPayTipObj = RegistTip<SuccessPayTip>("SuccessPayTip");
                _successPayTipObj.Init(this);
            }
            return _successPayTipObj;
        }
    }
    /// <summary>
    /// This maps a purchase item to a slot index inside the success tip, with separate tables for
    /// coins and for candy. Any unlisted item maps to 0, the first slot.
    /// </summary>
    int computeIndex(CURRENCY_TYPE _type, PayType _payType)
    {
        int _index = 0;
        if (_type == CURRENCY_TYPE.GOLD)
        {
            switch (_payType)
            {
                case PayType.Item6:
                    {
                        _index = 0;
                    }
                    break;
                case PayType.Item7:
                    {
                        _index = 1;
                    }
                    break;
                case PayType.Item8:
                    {
                        _index = 2;
                    }
                    break;
                case PayType.Item22:
                    {
                        _index = 3;
                    }
                    break;
                case PayType.Item24:
                    {
                        _index = 4;
                    }
                    break;
                case PayType.Item25:
                    {
                        _index = 5;
                    }
                    break;
                case PayType.Item26:
                    {
                        _index = 6;
                    }
                    break;
            }
        }
        else
        {
            switch (_payType)
            {
                case PayType.Item9:
                    {
                        _index = 0;
                    }
                    break;
                case PayType.Item10:
                    {
                        _index = 1;
                    }
                    break;
                case PayType.Item11:
                    {
                        _index = 2;
                    }
                    break;
                case PayType.Item23:
                    {
                        _index = 3;
                    }
                    break;
                case PayType.Item27:
                    {
                        _index = 4;
                    }
                    break;
                case PayType.Item28:
                    {
                        _index = 5;
                    }
                    break;
                case PayType.Item29:
                    {
                        _index = 6;
                    }
                    break;
            }
        }
        return _index;
    }
    /// <summary>
    /// Maps the pay item to a slot with computeIndex, e.g. GOLD with Item22 gives 3, then shows the
    /// tip with the amount.
    /// </summary>
    public void ShowSuccessBuy(CURRENCY_TYPE _type, int _number, PayType _payType)
    {
        int _index = computeIndex(_type, _payType);

        successPayTipObj.ShowSuccessBuy(_type, _number, _index);
    }


    /// <summary>
    /// Clears PayManager.purchaseSuccess, then resumes whatever was waiting on the payment: a main
    /// panel item, an extra question chance or a suit panel action. buyItem, BuyQuesChance,
    /// BuySuitIAP and BuyForRole are reset after use so a repeat close does not act twice.
    /// </summary>
    public void Invoke_CloseSuccessBuy()
    {
        successPayTipObj.Show(false);
        PayManager.m_pIns.purchaseSuccess = false;

        SoundController.m_pIns.PlaySoundByName("Button");

        PayManager.m_pIns.ShowBuyRoleSuccess();

        if (MainPanelLogic.m_pIns.buyItem)
        {
            // buyItemIndex 1 buys dash, 2 shield and any other value heal, each reported by name
            // to CollectInfoManager.
            if (MainPanelLogic.m_pIns.buyItemIndex == 1)
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPDash();

                CollectInfoManager.instance.FinishBuyItem("IPDash");
            }
            else if (MainPanelLogic.m_pIns.buyItemIndex == 2)
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPShield();

                CollectInfoManager.instance.FinishBuyItem("IPShield");
            }
            else
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPHealHP();

                CollectInfoManager.instance.FinishBuyItem("IPHealHP");
            }
            MainPanelLogic.m_pIns.buyItem = false;
        }
        // The question panel may not exist, hence the null check before the question chance flag
        // is read.
        if (QuestionPanelLogic.m_pIns != null)
        {
            if (Singleton<QuestionLogic>.Instance.BuyQuesChance)
            {
                QuestionPanelLogic.m_pIns.Invoke_MoreAnswerChanceYes();
                Singleton<QuestionLogic>.Instance.BuyQuesChance = false;
            }
        }
        if (SuitCharacterPanel.m_pInstance.PurchaseBothRoleAndCloth)
        {
            SuitCharacterPanel.m_pInstance.Invoke_CandyNotEnoughBuyBtn();
        }
        if (SuitCharacterPanel.m_pInstance.BuySuitIAP)
        {
            SuitCharacterPanel.m_pInstance.Invoke_BuyNewSuitBtn();
            SuitCharacterPanel.m_pInstance.BuySuitIAP = false;
        }
        if (SuitCharacterPanel.m_pInstance.BuyForRole)
        {
            SuitCharacterPanel.m_pInstance.BuyForRole = false;
            SuitCharacterPanel.m_pInstance.Invoke_BuyNewRoleEnough();
        }
    }
    #endregion

    #region 购买月卡礼包
    /// <summary>
    /// Reads the stored flag rather than the field, so the storage reset at the end of a card cycle
    /// allows buying again without a restart.
    /// </summary>
    public void Invoke_BuyMonthPackageBtn()
    {
        int _haveBuyMonthPackage = LocalInfoLogic.m_pIns.GetInt("HaveBuyMonthPackage", 0);
        if (_haveBuyMonthPackage == 1) return;

        PayManager.m_pIns.Invoke_BuyMonthPackage();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    #endregion

    #region 购买超值礼包
    public void Invoke_BuyOverValuePackageBtn()
    {
        PayManager.m_pIns.Invoke_BuyOverValuePackage();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    #endregion

    #region 购买超级礼包
    public void Invoke_BuySuperPackageBtn()
    {
        PayManager.m_pIns.Invoke_BuySuperPackage();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    #endregion

    #region 糖果或金币不足 需要更多提示
    NeedMoreCoinCandyTip _needMoreCoinCandyTipObj = null;
    public NeedMoreCoinCandyTip needMoreCoinCandyTipObj
    {
        get
        {
            if (null == _needMoreCoinCandyTipObj)
            {
                _needMoreCoinCandyTipObj = RegistTip<NeedMoreCoinCandyTip>("NeedMoreCoinCandyTip");
                _needMoreCoinCandyTipObj.Init(this);
            }
            return _needMoreCoinCandyTipObj;
        }
    }

    public void ShowNeedMoreCoinCandy(CURRENCY_TYPE _type, int _curCost)
    {
        needMoreCoinCandyTipObj.ShowNeedMoreCoinCandy(_type, _curCost);
    }
    #endregion

    #region 解锁成功
    UnlockSuccessTip _unlockSuccessTipObj = null;
    public UnlockSuccessTip unlockSuccessTipObj
    {
        get
        {
            if (null == _unlockSuccessTipObj)
            {
                _unlockSuccessTipObj = RegistTip<UnlockSuccessTip>("UnlockSuccessTip");
                _unlockSuccessTipObj.Init(this);
            }
            return _unlockSuccessTipObj;
        }
    }

    public void HandRoleSucesss(int _index)
    {
        // Shows the unlock tip with the hero's name, then refreshes the character panel's upgrade
        // and unlock state.
        unlockSuccessTipObj.HandRoleSucesss(_index, RolePropertyManager.m_pIns.GetRoleName(_index));

        CharacterPanelLogic.m_pIns.RefreshUpdateAndUnlockState();
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    public void Invoke_CloseHandRoleSucesssPanel()
    {
        SoundController.m_pIns.PlaySoundByName("Button");

    }
    #endregion

    #region 糖果兑换礼包

    RedeemGiftTip _redeemGiftTipObj = null;
    public RedeemGiftTip redeemGiftTipObj
    {
        get
        {
            if (null == _redeemGiftTipObj)
            {
                _redeemGiftTipObj = RegistTip<RedeemGiftTip>("RedeemGiftTip");
                _redeemGiftTipObj.Init(this);
            }
            return _redeemGiftTipObj;
        }
    }

    RedeemGiftSuccessTip _redeemGiftSuccessTipObj = null;
    public RedeemGiftSuccessTip redeemGiftSuccessTipObj
    {
        get
        {
            if (null == _redeemGiftSuccessTipObj)
            {
                _redeemGiftSuccessTipObj = RegistTip<RedeemGiftSuccessTip>("RedeemGiftSuccessTip");
                _redeemGiftSuccessTipObj.Init(this);
            }
            return _redeemGiftSuccessTipObj;
        }
    }

    GiftAwardLogic _giftAwardLogic = null;
    GiftAwardLogic giftAwardLogic
    {
        get
        {
            if (null == _giftAwardLogic)
            {
                _giftAwardLogic = redeemGiftSuccessTipObj.GetComponent<GiftAwardLogic>();
            }
            return _giftAwardLogic;
        }
    }

    RedeemFailedTip _redeemFailedTipObj = null;
    RedeemFailedTip redeemFailedTipObj
    {
        get
        {
            if (null == _redeemFailedTipObj)
            {
                _redeemFailedTipObj = RegistTip<RedeemFailedTip>("RedeemFailedTip");
                _redeemFailedTipObj.Init(this);
            }
            return _redeemFailedTipObj;
        }
    }

    RedeemNetFailedTip _redeemNetFailedTipObj = null;
    RedeemNetFailedTip redeemNetFailedTipObj
    {
        get
        {
            if (null == _redeemNetFailedTipObj)
            {
                _redeemNetFailedTipObj = RegistTip<RedeemNetFailedTip>("RedeemNetFailedTip");
                _redeemNetFailedTipObj.Init(this);
            }
            return _redeemNetFailedTipObj;
        }
    }

    /// <summary>
    /// Code typed in the redeem tip, captured by Invoke_Submit for the coroutine.
    /// </summary>
    string cdKey = string.Empty;
    string url_redeem = "http://ad.game-backend.example/1.5/redeem_code.php";

    public void Invoke_OpenRedeemPanel()
    {
        redeemGiftTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("Button");
        // The input field is emptied each time the panel opens.
        redeemGiftTipObj.CDK.value = string.Empty;
    }
    public void Invoke_CloseRedeemPanel()
    {
        redeemGiftTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    public void Invoke_Submit()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        // Captured before the coroutine starts, so the request sends the code as it was when
        // submitted.
        cdKey = redeemGiftTipObj.CDK.value;
        StartCoroutine(submitCDKey());
    }
    /// <summary>
    /// The redeem server answers "Info|" and the awards ("type:count;...") for a good code and
    /// "Error..." for a code it rejects; a request that fails is a network failure.
    /// </summary>
    IEnumerator submitCDKey()
    {
        // Only the code is escaped with Uri.EscapeDataString; the IDG and user id are appended as
        // they are.
        WWW www = new WWW(url_redeem + "?IDG=" + ServerControl.m_pIns.GetIDG() + "&USER_ID=" + QBLogic.QB_UserID + "&CDKEY=" + Uri.EscapeDataString(cdKey));
        // Suspends the coroutine until the request completes.
        yield return www;
        if (www.error != null)
        {
            da(www.error);
        }
        else if (www.text.StartsWith("Info|"))
        {
            // Only the text between the first and second '|' is kept: "Info|3:100;" passes
            // "3:100;" to cz.
            cz(www.text.Split('|')[1]);
        }
        else
        {
            da(www.text);
        }
    }
    /// <summary>
    /// Reading each property creates its tip if it does not exist yet, so closing can instantiate
    /// tips never shown.
    /// </summary>
    public void Invoke_CloseRedeemFailedPanel()
    {
        redeemFailedTipObj.Show(false);
        redeemNetFailedTipObj.Show(false);
        redeemGiftSuccessTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    /// <summary>
    /// Hands the award map to the success tip's GiftAwardLogic and starts its display with the
    /// given flag.
    /// </summary>
    public void PopGiftAwardTip(IDictionary<ChipType, int> _map, bool _flag)
    {
        giftAwardLogic.Bind(_map);
        giftAwardLogic.InitShow(_flag);
    }
    /// <summary>
    /// Parses "type:count" pairs split by ';': "3:100;5:2;" gives {3:100, 5:2}. Empty segments and
    /// segments without exactly one ':' are skipped; a non-number makes int.Parse throw and a
    /// repeated type makes Dictionary.Add throw.
    /// </summary>
    IDictionary<ChipType, int> getAwardMap(string _msg)
    {
        IDictionary<ChipType, int> _map = new Dictionary<ChipType, int>();
        string[] _temp = _msg.Split(';');
        for (int i = 0; i < _temp.Length; i++)
        {
            if (_temp[i].Equals(string.Empty)) continue;
            string[] _item = _temp[i].Split(':');
            if (_item.Length == 2)
            {
                _map.Add((ChipType)(int.Parse(_item[0])), int.Parse(_item[1]));
            }
        }
        return _map;
    }

    /// <summary>
    /// Same splitting rules as getAwardMap, but each pair is granted at once through AcceptLogic
    /// instead of being collected.
    /// </summary>
    void AnalyseGift(string msg)
    {
        string[] _temp = msg.Split(';');
        for (int i = 0; i < _temp.Length; i++)
        {
            if (_temp[i].Equals(string.Empty)) continue;
            string[] _item = _temp[i].Split(':');
            if (_item.Length == 2)
            {
                AcceptLogic(int.Parse(_item[0]), int.Parse(_item[1]));
            }
        }
    }
    /// <summary>
    /// Casts the number to ChipType unchecked and grants that count through GameRunningData.
    /// </summary>
    void AcceptLogic(int type, int count)
    {
        ChipType _type = (ChipType)type;
        GameRunningData.m_pIns.AcceptReward(_type, count);
    }
    #endregion

    public void Invoke_OpenLimitActivityIntro()
    {
        // Opens the activity tip with the activity's current gem and coin rates.
        limitActivityTipObj.OpenLimitActivityTip(ActivityLogic.m_pIns.GemRate, ActivityLogic.m_pIns.CoinRate);
    }
    #region 限时活动
    LimitActivityTip _limitActivityTipObj = null;
    LimitActivityTip limitActivityTipObj
    {
        get
        {
            if (null == _limitActivityTipObj)
            {
                _limitActivityTipObj = RegistTip<LimitActivityTip>("LimitActivityTip");
            }
            return _limitActivityTipObj;
        }
    }
    #endregion

    #region 礼包阻挡
    [SerializeField]
    GameObject receiveAwardMask = null;
    /// <summary>
    /// receiveAwardMask comes from the inspector; if unassigned, SetActive throws.
    /// </summary>
    public void UpdateReceiveAwardMask(bool _state)
    {
        receiveAwardMask.SetActive(_state);
    }
    #endregion

    #region 礼包悬浮框层
    /// <summary>
    /// Created on first access; ShowMonthPackage shows it and GetMonthPackage hides it.
    /// </summary>
    DisMonthPackageTip _disMonthTipObj = null;
    DisMonthPackageTip disMonthTipObj
    {
        get
        {
            if (null == _disMonthTipObj)
            {
                _disMonthTipObj = RegistTip<DisMonthPackageTip>("DisMonthPackageTip");
            }
            return _disMonthTipObj;
        }
    }

    AllHeroPackageTip _allHeroPackageTipObj = null;
    AllHeroPackageTip allHeroPackageTipObj
    {
        get
        {
            if (null == _allHeroPackageTipObj)
            {
                _allHeroPackageTipObj = RegistTip<AllHeroPackageTip>("AllHeroPackageTip");
                _allHeroPackageTipObj.Init(this);
            }
            return _allHeroPackageTipObj;
        }
    }

    SuccessBuyAllHeroTip _successBuyAllHeroPop = null;
    SuccessBuyAllHeroTip successBuyAllHeroPop
    {
        get
        {
            if (null == _successBuyAllHeroPop)
            {
                _successBuyAllHeroPop = RegistTip<SuccessBuyAllHeroTip>("SuccessBuyAllHeroTip");
                _successBuyAllHeroPop.Init(this);
            }
            return _successBuyAllHeroPop;
        }
    }

    public FreePackageTip freePackageTipObj
    {
        get
        {
            if (null == _freePackageTipObj)
            {
                _freePackageTipObj = RegistTip<FreePackageTip>("FreePackageTip");
                _freePackageTipObj.Init(this);
            }
            return _freePackageTipObj;
        }
    }
    FreePackageTip _freePackageTipObj = null;


    public SpecialOfferPackageTip specialOfferPackageTipObj
    {
        get
        {
            if (null == _specialOfferPackageTipObj)
            {
                _specialOfferPackageTipObj = RegistTip<SpecialOfferPackageTip>("SpecialOfferPackageTip");
            }
            return _specialOfferPackageTipObj;
        }
    }
    SpecialOfferPackageTip _specialOfferPackageTipObj = null;
    public OverValuePackageTip overValuePackageTipObj
    {
        get
        {
            if (null == _overValuePackageTipObj)
            {
                _overValuePackageTipObj = RegistTip<OverValuePackageTip>("OverValuePackageTip");
                _overValuePackageTipObj.Init(this);
            }
            return _overValuePackageTipObj;
        }
    }
    OverValuePackageTip _overValuePackageTipObj = null;

    public SuperPackageTip superPackageTipObj
    {
        get
        {
            if (null == _superPackageTipObj)
            {
                _superPackageTipObj = RegistTip<SuperPackageTip>("SuperPackageTip");
                _superPackageTipObj.Init(this);
            }
            return _superPackageTipObj;
        }
    }
    SuperPackageTip _superPackageTipObj = null;


    MonthPackageTip _monthPackageTipObj = null;
    MonthPackageTip monthPackageTipObj
    {
        get
        {
            if (null == _monthPackageTipObj)
            {
                _monthPackageTipObj = RegistTip<MonthPackageTip>("MonthPackageTip");
                _monthPackageTipObj.Init(this);
            }
            return _monthPackageTipObj;
        }
    }
    #endregion

    /// <summary>
    /// Grants the rewards first, then parses the same text again for display, closes the input tip
    /// and opens the success tip.
    /// </summary>
    void cz(string msg)
    {
        AnalyseGift(msg);    //解析礼包
        redeemGiftTipObj.Show(false);
        PopGiftAwardTip(getAwardMap(msg), true);
        redeemGiftSuccessTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    /// <summary>
    /// Routes by text: a message starting with "Error" shows the rejected-code tip; anything else,
    /// including request error strings, shows the network-failure tip. The input tip closes in both
    /// cases.
    /// </summary>
    void da(string msg)
    {
        redeemGiftTipObj.Show(false);
        if (msg.StartsWith("Error"))
        {
            redeemNetFailedTipObj.Show(false);
            redeemFailedTipObj.Show(true);
        }
        else
        {
            redeemNetFailedTipObj.Show(true);
            redeemFailedTipObj.Show(false);
        }
    }

    /// <summary>
    /// One-shot flag that Invoke_CloseSuperPackage reads and clears.
    /// </summary>
    public bool IsShowPKIF = false;
    /// <summary>
    /// Optional action run once, then cleared, by Invoke_CloseSuccessBuyAllHeroPop.
    /// </summary>
    public System.Action callBack = null;
}
