/*
 * Runs the character selection panel, which tracks one previewed role type in PreSeeRoleType. The
 * player steps that value along a fixed forward chain of roles with the next and last buttons.
 * After each move, ShowUnlockPanel decides from the role's lock state, max-level state and a
 * stored per-role "full level" flag which of four things to show: the unlock panel, the upgrade
 * button, the one-click-max button or the full-level preview. Awake instantiates the start button
 * from its prefab. The upgrade and one-click-max buttons are instantiated on first access to their
 * properties. All three are parented under the popup root and anchored to target. Navigation
 * methods bring in another panel and then push this panel's name to UILogic. OnEnable and
 * OnDisable pair the upgrade-count event subscription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameLogicNew;

// OccupationSelectPanel面板逻辑
// 该逻辑负责
// 当前角色展示
// 角色UI：金币  宝石  升级所需金币  解锁所需金币
public class CharacterPanelLogic : MonoBehaviour {

    /// <summary>
    /// Backing field for the singleton; it is set only by Awake through the private setter of
    /// m_pIns.
    /// </summary>
    private static CharacterPanelLogic _pIns = null;
    public UISprite BG;
    /// <summary>
    /// Copy of the stored "IconFaceHasBuy" value, taken once in Start. BuyIconFaceSuccess writes
    /// the stored value to 1 but does not change this field.
    /// </summary>
    private int IconFaceBuy;

    // outlets
    #region
    [SerializeField] private List<GameObject> HeroCircleLst;
	
    /// <summary>
    /// Awake wires this button to open the suit purchase flow of SuitCharacterPanel.
    /// </summary>
    [SerializeField]private UIButton suitBtn;
    [SerializeField]private UIButton startBtnPrefab;
	/// <summary>
	/// Each tween in this list is registered with InitPanelLogic in Awake.
	/// </summary>
	[SerializeField] private List<UIPlayTween> forceColseTweenLst;

    /// <summary>
    /// Set4QinZiModel sets these objects active or inactive with the state it is given.
    /// </summary>
    public GameObject[] QinZiHideObj;
    public GameObject QinZiChangeObj;

    /// <summary>
    /// Set4PKModel sets these objects active or inactive with the state it is given.
    /// </summary>
    public GameObject[] PKHideObj;
    public GameObject PKChangeObj;

    /// <summary>
    /// Taken from RoleModel in Awake. HideEffect switches it off whenever a navigation method
    /// leaves for another panel.
    /// </summary>
    private GameObject effect;

    public UIAtlas ItemAboutPanelAtlas;
    public UIAtlas OtherPanel;
    public UISprite SpecialPakagePrice_Sprite;

    public UILabel TotalCoinsTxt;
    public UILabel TotalGemsTxt;

    private UIButton fullTxtBtn;

    #region switchRole button

    /// <summary>
    /// Forward chain of browsable roles: BHSon, BHFather, BHMother, Sugar, XiaoMing, Panada. Next
    /// looks up a key to get its value, and Last looks up a value to get its key. BHSon has no
    /// predecessor and Panada has no successor, so those two are the ends where the last and next
    /// buttons are hidden. IronFaceMan is not in the chain.
    /// </summary>
    private static readonly Dictionary<int, int> preNextRoleMap = new Dictionary<int, int>()
        {
            {
                GameLogicNew.RoleLogicNew.HeroType.BHSon, 
                GameLogicNew.RoleLogicNew.HeroType.BHFather
            },
            {
                GameLogicNew.RoleLogicNew.HeroType.BHFather, 
                GameLogicNew.RoleLogicNew.HeroType.BHMother
            },
            {
                GameLogicNew.RoleLogicNew.HeroType.BHMother, 
                GameLogicNew.RoleLogicNew.HeroType.Sugar
            },
            {
                GameLogicNew.RoleLogicNew.HeroType.Sugar, 
                GameLogicNew.RoleLogicNew.HeroType.XiaoMing
            },
            {
                GameLogicNew.RoleLogicNew.HeroType.XiaoMing, 
                GameLogicNew.RoleLogicNew.HeroType.Panada
            },
        };

    /// <summary>
    /// The role shown on the panel. Outside PK mode, Init copies it from
    /// GameRunningData.CurHeroType, so it can differ from the current hero while the player
    /// browses.
    /// </summary>
    public int PreSeeRoleType = GameLogicNew.RoleLogicNew.HeroType.BHSon;
    public GameObject LastRoleBtn;
    public GameObject NextRoleBtn;
    #endregion

    public GameObject unlockPanel;
    public GameObject unlock_IconFace; //特定角色解锁面板Btn

    public UISprite curRoleIcon;
    public UILabel text_CurRoleChipNum;
    public UILabel text_CurRoleNeedChipNum;
    public UILabel text_PanelNeedRoleNum;

    [SerializeField]
    private Transform target;

    #region button_Upgrade

    [SerializeField]
    private UIButton upgradeBtnPrefab;
    private GameObject _button_Upgrade;
    #endregion

    public GameObject button_Unlock;
    public GameObject UnlockPanel_gemIcon;
    public GameObject UnlockPanel_goldIcon;

    public UILabel text_PanelUnlockCost;

    /// <summary>
    /// Both values are filled from the last entry of ComputeUnlockNeed in ShowUnlockPanel.
    /// </summary>
    public CURRENCY_TYPE Panel_cType;
    public int Panel_NeedNum;

    /// <summary>
    /// Hint text keyed by chip type. ShowUnlockPanel reads it with the indexer, so every chip type
    /// named in the chip config must have an entry here.
    /// </summary>
    public IDictionary<StudyItemType, string> RoleUnlockWhereMap = new Dictionary<StudyItemType, string>(){
        { StudyItemType.SugarChip, "答题获得角色碎片"},
        { StudyItemType.MeiXianChip, "答题获得角色碎片"},
        { StudyItemType.FatherChip, "每日登陆获得角色碎片"},
        { StudyItemType.MotherChip, "乐跑中获得角色碎片"},
        { StudyItemType.XiaoMingChip, "乐跑中获得角色碎片" },
        { StudyItemType.PanadaChip,"PK模式中获得角色碎片" }
    };

    private int CurRoleChipNum;
    private int NeedChipNum;

    /// <summary>
    /// Gate for Invoke_StartGame. It is true between the press that opened the suit purchase and
    /// the next press, which then starts the game.
    /// </summary>
    public bool ShowCurSuitBeforeStartGame = false;
    /// <summary>
    /// Set only when the upgrade button is first created (child "Num"). It stays null until then,
    /// so ShowCouldUpdateNumber does nothing before that.
    /// </summary>
    private UILabel couldUpdateNum;

    #endregion

    #region AllHeroBtn
    public GameObject AllHeroBtn;
    #endregion


    /// <summary>
    /// Badge driven by PowerupLogic's upgrade-count event while the panel is enabled.
    /// </summary>
    [SerializeField]private UILabel couldUpgradeNumTxt;
    #region CanExchangeType
    public UILabel CanExchangeTypeNumText; 
    private int m_nCanExchangeTypeNum = 0;
    #endregion

    #region MaxSee

    public GameObject button_MaxSee;

    public UISprite FullTxt;

    #endregion

    #region button_OneClickMax
    [SerializeField]private UIButton button_OneClickMaxPrefab;
    private GameObject _button_OneClickMax;
    #endregion
    #region SpecialOfferBtn

    public GameObject SpecialOfferBtn;
    #endregion

    public CharacterPanelLogic()
    {
    }

    /// <summary>
    /// When no instance exists yet, the getter first asks UILogic to register the panel. It then
    /// returns _pIns, which is non-null only if that registration led to Awake running on an
    /// instance.
    /// </summary>
    public static CharacterPanelLogic m_pIns
    {
        get
        {
            if(null == _pIns)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.CHARACTER_PANEL, "CharacterPanel");
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }
	
	/// <summary>
	/// Sets the singleton first, so later code in this method and any code it reaches can use
	/// m_pIns.
	/// </summary>
	private void Awake()
	{
		m_pIns = this;
        fullTxtBtn = FullTxt.GetComponent<UIButton>();
        effect = RoleModel.m_pIns.Effect;
		foreach (var tween in forceColseTweenLst) {
			InitPanelLogic.m_pIns.RegistTween(tween);
		}
		// The start button is not kept in a field. Its click handler calls Invoke_StartGame.
		loadStartBtn();
        EventDelegate.Set(suitBtn.onClick, () =>
        {
            SuitCharacterPanel.m_pInstance.Invoke_CharacterPanelBuySuitBtn();
        });
        // Scales the background width to a screen treated as 800 units tall. For example, on
        // 1920x1080 the width is 800 / 1080 * 1920 ≈ 1422.2, which rounds to 1422.
        BG.width = Mathf.RoundToInt(800f / Screen.height * Screen.width);
	}

	private void loadStartBtn()
	{
        // Setting transform.parent keeps the world rotation and scale, so the local rotation and
        // scale are reset afterwards. The sprite is then anchored to target, the same anchor the
        // upgrade and one-click-max buttons use.
        var startBtn = Instantiate(startBtnPrefab) as UIButton;
        EventDelegate.Set(startBtn.onClick, () => {
            Invoke_StartGame();
        });
        var btnObj = startBtn.gameObject;
		btnObj.transform.parent = UILogic.m_pIns.PopPackageRootTrans;
		btnObj.transform.localRotation = Quaternion.identity;
		btnObj.transform.localScale = Vector3.one;
		btnObj.GetComponent<UISprite>().SetAnchor(target);
	}

    private void Start(){
        // Reads the stored flag with 0 as the default when the key has never been written.
        IconFaceBuy = LocalInfoLogic.m_pIns.GetInt("IconFaceHasBuy", 0);
        InitSpecialPakageBtn();
    }

    //亲子风格改变，购买金币，话题字体颜色改变，Boss发射火箭颜色改变
    public void Set4QinZiModel(bool _state){
        for(int i=0; i<QinZiHideObj.Length; ++i){
            QinZiHideObj[i].SetActive(_state);
        }
    }

    public void Set4PKModel(bool _state){
        for(int i=0; i<PKHideObj.Length; ++i){
            PKHideObj[i].SetActive(_state);
        }
    }

    public void ShowEffect()
    {
        effect.SetActive(true);
    }

    public void HideEffect()
    {
        effect.SetActive(false);
    }


    /// <summary>
    /// 初始化 特殊优惠礼包和普通弹窗1元礼包的价格文字显示，
    /// 黑夜石榴平台根据 渠道价格不同 字体处要做不同的适配;其他平台默认1元，字体不变
    /// </summary>
    private void InitSpecialPakageBtn()
    {
        // Only the IOS pay channel with mobileType 3 uses the OtherPanel atlas and the "Text_1"
        // sprite. Every other channel and mobile type gets the ItemAboutPanelAtlas sprite
        // "Text_0.01".
        var payChannel = PGIAPManager.sharedInstance.payChannel;
        var channelType = PGIAPManager.sharedInstance.mobileType;
        if (payChannel == ThirdPayChannel.IOS)
        {
            if (channelType == 3)
            {
                SpecialPakagePrice_Sprite.atlas = OtherPanel;
                SpecialPakagePrice_Sprite.spriteName = "Text_1";
            }
            else
            {
                SpecialPakagePrice_Sprite.atlas = ItemAboutPanelAtlas;
                SpecialPakagePrice_Sprite.spriteName = "Text_0.01";
            }
        }
        else
        {
            SpecialPakagePrice_Sprite.atlas = ItemAboutPanelAtlas;
            SpecialPakagePrice_Sprite.spriteName = "Text_0.01";
        }
    }

    /// <summary>
    /// 展示当前玩家具有的金币数量/
    /// </summary>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap){
        // The map must contain both GOLD and GEM. Labels are filled now and then updated by change
        // handlers. The handlers are added with += and never removed in this class, so each call
        // adds one more pair of subscriptions.
        ExMethod.SetText(TotalCoinsTxt,_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        ExMethod.SetText(TotalGemsTxt,_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (System.Action<int>)((int _currencyValue) =>{
            ExMethod.SetText(TotalCoinsTxt, _currencyValue);
        });
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (System.Action<int>)((int _currencyValue) =>{
            ExMethod.SetText(TotalGemsTxt, _currencyValue);
        });
    }

    /// <summary>
    /// If a role was bought through UnLockCharacterWin, that role becomes the current hero first.
    /// In PK mode the previously browsed role is activated and kept as the preview. Otherwise the
    /// preview resets to the current hero. ShowUnlockPanel at the end sets the unlock, upgrade and
    /// one-click-max buttons again from the role's state, so its result is what stays visible.
    /// </summary>
    public void Init()
    {
        if (UnLockCharacterWin.m_pInstance.gameBuyRole)
        {
            GameRunningData.m_pIns.CurHeroType = UnLockCharacterWin.m_pInstance.gameBuyRoleIndex;
        }
        if(PKRunningLogic.m_pIns.BeInPKModel){
            GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);
            ShowUnlockPanel(PreSeeRoleType);
            ShowCouldUpdateNumber();
        }else{
            PreSeeRoleType = GameRunningData.m_pIns.CurHeroType;
            unlockPanel.SetActive(false);
            button_Unlock.SetActive(false);
            button_Upgrade.SetActive(true);
        }

        // BHSon gets the unlocked layout directly, and the IronFaceMan unlock button is hidden.
        if (PreSeeRoleType == RoleLogicNew.HeroType.BHSon)
        {
            unlockPanel.SetActive(false);
            unlock_IconFace.SetActive(false);
            button_Upgrade.SetActive(true);
            button_Unlock.SetActive(false);
        }

        showCurHeroModel();

        // Hides the arrow that would step past either end of preNextRoleMap.
        if(PreSeeRoleType == RoleLogicNew.HeroType.Panada){
            NextRoleBtn.SetActive(false);
            LastRoleBtn.SetActive(true);
        }else if(PreSeeRoleType == RoleLogicNew.HeroType.BHSon){
            LastRoleBtn.SetActive(false);
            NextRoleBtn.SetActive(true);
        }else{
            NextRoleBtn.SetActive(true);
            LastRoleBtn.SetActive(true);
        }
        // Reading button_Upgrade here creates the button on first use, which also sets
        // couldUpdateNum for ShowCouldUpdateNumber just below.
        if (GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType))
        {
            button_Upgrade.SetActive(false);
        }
        Singleton<QuestionLogic>.Instance.BoxAnimPlaying = false;
        ShowCouldUpdateNumber();
        ShowUnlockPanel(PreSeeRoleType);
    }

    /// <summary>
    /// The flag key is built per role, so for a role type of 3 it is "ThisRoleClickFullLevel3". A
    /// value of 1 means the full-level preview is on, so the button offers to cancel it.
    /// </summary>
    private void updateFullSeeBtn()
    {
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1)
        {
            setSprite("Text_Quxiao");
        }
        else
        {
            setSprite("Text_Full level");
        }
    }

    /// <summary>
    /// Shows the model for the previewed role and dresses it in that role's preview suit index from
    /// ChangeSuitManager.
    /// </summary>
    private void showCurHeroModel()
    {
        CharacterManager.m_pIns.ShowCurHeroModel(PreSeeRoleType);
        SuitPreviewLogic.m_pIns.DressThisSuit(PreSeeRoleType, Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(PreSeeRoleType));
    }

    /// <summary>
    /// Opens the powerups panel on its prop tab after bringing it in and pushing this panel's name,
    /// then hides the role effect.
    /// </summary>
    public void Invoke_Powerups(){
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Prop);
        HideEffect();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// The upgrade panel is registered before UpgradePanelLogic.m_pIns is used for InitShow.
    /// </summary>
    public void Invoke_Upgrade(){
        UILogic.m_pIns.RegistPanel(PANEL_NAME.UPGRADE_PANEL, "UpgradePanel");
        UpgradePanelLogic.m_pIns.InitShow();
        UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        HideEffect();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    #region button_Upgrade
    /// <summary>
    /// Any read creates the button, including reads that only hide it. Creation wires the click to
    /// Invoke_Upgrade and caches the "Num" label.
    /// </summary>
    public GameObject button_Upgrade {
        get {
            if (null == _button_Upgrade) {
                var upgradeBtn = Instantiate(upgradeBtnPrefab) as UIButton;
                EventDelegate.Set(upgradeBtn.onClick, () => {
                    Invoke_Upgrade();
                });
                _button_Upgrade = upgradeBtn.gameObject;
                _button_Upgrade.transform.parent = UILogic.m_pIns.PopPackageRootTrans;
                _button_Upgrade.transform.localRotation = Quaternion.identity;
                _button_Upgrade.transform.localScale = Vector3.one;
                _button_Upgrade.GetComponent<UISprite>().SetAnchor(target);
                // Requires a child named "Num" directly under the button prefab.
                couldUpdateNum = _button_Upgrade.transform.FindChild("Num").GetComponent<UILabel>();
            }
            return _button_Upgrade;
        }
    }
    #endregion
    
    /// <summary>
    /// Hides the unlock UI. The stored full-level flag then decides whether the upgrade button or
    /// the one-click-max button shows, never both.
    /// </summary>
    public void RefreshUpdateAndUnlockState(){
        button_Unlock.SetActive(false);
        unlockPanel.SetActive(false);
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1)
        {
            button_Upgrade.SetActive(false);
            button_OneClickMax.SetActive(true);
        }
        else
        {
            button_Upgrade.SetActive(true);
            button_OneClickMax.SetActive(false);
        }
    }

    /// <summary>
    /// At Panada the role does not change and only the UI refresh below runs. BHSon is passed to
    /// GetValueByKey as its fallback argument.
    /// </summary>
    public void Invoke_NextPresentShowRole(){
        if(PreSeeRoleType != RoleLogicNew.HeroType.Panada){
            PreSeeRoleType = ExMethod.GetValueByKey(preNextRoleMap, PreSeeRoleType, RoleLogicNew.HeroType.BHSon);
            GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);
            showCurHeroModel();
            
            ShowCouldUpdateNumber();
        }
        if(PreSeeRoleType == RoleLogicNew.HeroType.Panada)
        {
            NextRoleBtn.SetActive(false);
        }
        ShowUnlockPanel(PreSeeRoleType);
        LastRoleBtn.SetActive(true);
        SoundController.m_pIns.PlaySoundByName("ChangeRoles");

	    // Keeps the suit panel on the same role as this panel.
	    SuitCharacterPanel.m_pInstance.SwitchRole(PreSeeRoleType);
    }

    // 展现备选角色解锁所需的信息
    public void ShowUnlockPanel(int _roleType)
    {
        // Cleared first; only the unlocked, non-max, flag-on branch below turns it back on.
        button_OneClickMax.SetActive(false);
        button_MaxSee.SetActive(!GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType));
        unlock_IconFace.SetActive(false);
        // LoadedHeroInfoMap is read with the indexer, so the role must be loaded.
        if(GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.HeroState != HERO_STATE.LOCK)
        {
            unlockPanel.SetActive(false);
            
            button_Upgrade.SetActive(true);
            button_Unlock.SetActive(false);

            if (GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType))
            {
                button_Upgrade.SetActive(false);
            }
            else if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1)
            {
                button_Upgrade.SetActive(false);
                button_OneClickMax.SetActive(true);
            }
        }else{
            // Locked roles show the unlock panel and unlock button instead of upgrade.
            unlockPanel.SetActive(true);
            button_Unlock.SetActive(true);
            button_Upgrade.SetActive(false);
        }

        UnlockPanel_gemIcon.SetActive(false);
        UnlockPanel_goldIcon.SetActive(false);

        // Only the last entry survives the loop. For example, entries gold 500 and gem 20 show 20
        // with the gem icon. An empty array skips the loop, so the previous role's cost and
        // currency are shown again.
        var result = GameRunningData.m_pIns.ComputeUnlockNeed(PreSeeRoleType);
        if (result!=null){
            for(int i =0;i<result.Length;i++)
            {
                Panel_cType = result[i].CurrencyType;
                // The cast drops any fractional part of the cost.
                Panel_NeedNum = (int)(result[i].CurrencyValue);
            }
            ExMethod.SetText(text_PanelUnlockCost, Panel_NeedNum);
            if (Panel_cType.Equals(CURRENCY_TYPE.GEM))
            {
                UnlockPanel_gemIcon.SetActive(true);
            }else{
                UnlockPanel_goldIcon.SetActive(true);
            }
        }
        /////////Want to get Chips
        if (ChipManager.m_pIns.ConfigInfo.ConfigInfoMap.ContainsKey(_roleType))
        {
            var chipTyper = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_roleType].ChipNeedInfo.CType;
            // The collection map is read with the indexer, so it must hold the role's chip type.
            CurRoleChipNum = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[chipTyper].ItemCount;
            NeedChipNum = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_roleType].ChipNeedInfo.CCount;

            ExMethod.SetText(text_CurRoleChipNum, CurRoleChipNum);
            ExMethod.SetText(text_CurRoleNeedChipNum, "/" + NeedChipNum);
            //提供角色碎片解锁角色所需碎片提供来源
            var chipResource = RoleUnlockWhereMap[chipTyper];

            ExMethod.SetText(text_PanelNeedRoleNum, chipResource);
            curRoleIcon.spriteName = IconTool.GetIconName(chipTyper);
        }
        updateFullSeeBtn();
        SuitPreviewLogic.m_pIns.UpdateSuitAboutShow(_roleType, Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(_roleType));
    }

    /// <summary>
    /// Mirror of Invoke_NextPresentShowRole. It looks up the role whose successor is the current
    /// one, and BHSon stays put.
    /// </summary>
    public void Invoke_LastPresentShowRole()
    {
        
        if (PreSeeRoleType != RoleLogicNew.HeroType.BHSon)
        {
            
            var lastType = ExMethod.GetKeyByValue(preNextRoleMap, PreSeeRoleType);
            PreSeeRoleType = lastType;
            GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);
            showCurHeroModel();
            ShowUnlockPanel(PreSeeRoleType);
            ShowCouldUpdateNumber();
        }
        if(PreSeeRoleType == RoleLogicNew.HeroType.BHSon){
            LastRoleBtn.SetActive(false);
        }
        NextRoleBtn.SetActive(true);
        SoundController.m_pIns.PlaySoundByName("ChangeRoles");

	    SuitCharacterPanel.m_pInstance.SwitchRole(PreSeeRoleType);
    }

    public void Invoke_ActiveCharacter(){
        GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);
    }

    public void Invoke_UnlockCharacter()
    {
        GameRunningData.m_pIns.UnlockHero(PreSeeRoleType);
    }

    /// <summary>
    /// A role with exactly two suits whose suit 2 is still locked gets the suit-unlock popup. Any
    /// other role goes to the unlock window.
    /// </summary>
    public void HandUnlockHero()
    {
        if (Singleton<ChangeSuitManager>.Instance.GetRoleSuitNumber(PreSeeRoleType) == 2
            && !Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(PreSeeRoleType, 2))
        {
            SuitCharacterPanel.m_pInstance.ShowUnlockNewRolePop(PreSeeRoleType);
        }
        else
        {
            UnLockCharacterWin.m_pInstance.OnEnter(PreSeeRoleType);
        }
    }

    /// <summary>
    /// IronFaceMan is bought outside the browse chain. The method marks it active, records the
    /// unlock, shows the success tip and stores "IconFaceHasBuy" as 1. If another panel is on top,
    /// the main panel's lock button is refreshed; otherwise the role becomes active here.
    /// </summary>
    public void BuyIconFaceSuccess()
    {
        GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.IronFaceMan].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
        CollectInfoManager.instance.UnlockRole(RoleLogicNew.HeroType.IronFaceMan);
        PopPackageLogic.m_pIns.unlockSuccessTipObj.HandRoleSucesss(RoleLogicNew.HeroType.IronFaceMan, RolePropertyManager.m_pIns.GetRoleName(RoleLogicNew.HeroType.IronFaceMan));
        SoundController.m_pIns.PlaySoundByName("LevelUp");
        RefreshUpdateAndUnlockState();
        LocalInfoLogic.m_pIns.SetInt("IconFaceHasBuy", 1);
        unlock_IconFace.SetActive(false);

        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
        {
            MainPanelLogic.m_pIns.RefreshLockBtn();
        }
        else
        {
            GameRunningData.m_pIns.ActiveHero(RoleLogicNew.HeroType.IronFaceMan);
        }
    }

    /// <summary>
    /// Marks the role active, makes it the active hero and shows the unlock tip with the "GetProp"
    /// sound.
    /// </summary>
    public void AutoLockRoleSuccess(int _RoleType)
    {
        GameRunningData.m_pIns.LoadedHeroInfoMap[_RoleType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
        GameRunningData.m_pIns.ActiveHero(_RoleType);
        PopPackageLogic.m_pIns.unlockSuccessTipObj.HandRoleSucesss(_RoleType, RolePropertyManager.m_pIns.GetRoleName(_RoleType));
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    /// <summary>
    /// A locked previewed role starts the unlock flow instead. An unlocked role wearing a locked
    /// preview suit stops the first press to open the suit purchase and sets the gate. The next
    /// press clears the gate and continues whatever the suit state is.
    /// </summary>
    public void Invoke_StartGame()
    {
        if (HERO_STATE.LOCK == GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState)
        {
            HandUnlockHero();
            return;
        }
        if (!ShowCurSuitBeforeStartGame)
        {
            var roleThisSuitNumber = Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(PreSeeRoleType);
            if (!Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(PreSeeRoleType, roleThisSuitNumber))
            {
                ShowCurSuitBeforeStartGame = true;
                SuitCharacterPanel.m_pInstance.Invoke_CharacterPanelBuySuitBtn();
                return;
            }
        }
        else
        {
            ShowCurSuitBeforeStartGame = false;
        }

        // The selection sound uses CurHeroType, not PreSeeRoleType.
        RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetSelectedSoundName());

        // During the tutorial, after its key node, grants one IBPlane when none are left.
        if (TutorialManager.m_pIns.m_Enable
            && TutorialDialogManager.m_pIns.FinishKeyNode()
            && ItemClassManager.m_pIns.ItemRunningObj.GetItemSurplusNumber(ItemLogic.ItemType.IBPlane) <1) {
            ItemClassManager.m_pIns.GetItem(ItemLogic.ItemType.IBPlane, 1, false);
        }
        // The item-begin panel is registered before its data and InitShow are prepared, then it is
        // brought in over this panel.
        UILogic.m_pIns.RegistPanel(PANEL_NAME.ITEMBEGIN_PANEL, "ItemBeginPanel");
        GameRunningData.m_pIns.RegistItemBegin();
        ItemBeginPanelLogic.m_pIns.InitShow();
        UILogic.m_pIns.BringIn(PANEL_NAME.ITEMBEGIN_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        HideEffect();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Counts only HP upgrades for the previewed role. A count of zero or less hides the badge and
    /// clears its text.
    /// </summary>
    public void ShowCouldUpdateNumber()
    {
        if (null == couldUpdateNum)
            return;
        var num = GameRunningData.m_pIns.GetCanUpgradeHeroSkillNum(PreSeeRoleType, RoleLogicNew.RolePropertyType.HP);
        if (num <= 0) {
            couldUpdateNum.gameObject.SetActive(false);
            ExMethod.SetText(couldUpdateNum, string.Empty);
        }
        else {
            couldUpdateNum.gameObject.SetActive(true);
            ExMethod.SetText(couldUpdateNum, num);
        }
    }

    /// <summary>
    /// Same flow as Invoke_Powerups but opens the gold tab.
    /// </summary>
    public void Invoke_AddCoin(){
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        HideEffect();
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
    }

    /// <summary>
    /// Same flow as Invoke_Powerups but opens the candy tab.
    /// </summary>
    public void Invoke_AddCandy(){
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        HideEffect();
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
    }

    public void PlayNowHeroSound(string _soundName)
    {
        RoleRunLogic.m_pIns.PlaySpecifyHeroSound(PreSeeRoleType, _soundName);
    }

    /// <summary>
    /// Prepares the question data and the question panel in rule mode before bringing it in.
    /// </summary>
    public void Invoke_QuestionButton(){
        UILogic.m_pIns.RegistPanel(PANEL_NAME.QUESTION_PANEL, "QuestionPanel");
        GameRunningData.m_pIns.RegistQuestion();
        QuestionPanelLogic.m_pIns.ChangeQuestionStateShow(QuestionState.REGULATION);
        QuestionPanelLogic.m_pIns.UpdateRemainChance();
        UILogic.m_pIns.BringIn(PANEL_NAME.QUESTION_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_ShowQinZi(){
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    #region AllHeroBtn
    /// <summary>
    /// Shown while at least one hero is still locked, as reported by IsAllHeroUnlcok.
    /// </summary>
    public void UpdateAllHeroBtn()
    {
        AllHeroBtn.SetActive(!GameRunningData.m_pIns.IsAllHeroUnlcok());
    }
    #endregion

    #region 排行榜和万家宝
    /// <summary>
    /// Blocked while the tutorial is enabled.
    /// </summary>
    public void Invoke_EnterRank()
    {
        if (TutorialManager.m_pIns.m_Enable) { 
            return; 
        }
        UILogic.m_pIns.RegistPanel(PANEL_NAME.RANK_PANEL, "RankPanel");
        UILogic.m_pIns.BringIn(PANEL_NAME.RANK_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        RankPanelLogic.m_pIns.EnterRankPanel(true);
        HideEffect();
        SoundController.m_pIns.PlaySoundByName("Button");
        
    }

    /// <summary>
    /// Blocked while the tutorial is enabled. Unlike the rank panel, the role effect stays on here.
    /// </summary>
    public void Invoke_EnterLanternShop()
    {
        if (TutorialManager.m_pIns.m_Enable) { 
            return; 
        }
        UILogic.m_pIns.RegistPanel(PANEL_NAME.LANTERNSHOPPANEL, "LanternShopPanel");
        UILogic.m_pIns.BringIn(PANEL_NAME.LANTERNSHOPPANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    #endregion
	
	/// <summary>
	/// Subscribes here and unsubscribes in OnDisable, so the handler is attached once per enabled
	/// period.
	/// </summary>
	private void OnEnable()
    {
        RoleModel.m_pIns.ActiveState = true;
        Singleton<PowerupLogic>.Instance.OnCouldUpgradeNumChangeEvent += onCouldUpgradeNumChangeHandler;
        RefeshExChangeNum();
        UpdateAllHeroBtn();
    }

    private void OnDisable()
    {
        RoleModel.m_pIns.ActiveState = false;
        Singleton<PowerupLogic>.Instance.OnCouldUpgradeNumChangeEvent -= onCouldUpgradeNumChangeHandler;
    }

    /// <summary>
    /// Only exactly zero hides the badge; any other value, negative included, is shown.
    /// </summary>
    private void onCouldUpgradeNumChangeHandler(int _num){
        if(_num == 0){
            couldUpgradeNumTxt.gameObject.SetActive(false);
        }else{
            couldUpgradeNumTxt.gameObject.SetActive(true);
            ExMethod.SetText(couldUpgradeNumTxt, _num);
        }
    }

    /// <summary>
    /// Counts lantern exchange items the player can afford and has not claimed, where claimed means
    /// the stored key is 1. Keys are assumed to run from "Clothes0"/"Gifts0" up to Count-1. For
    /// example, 120 lanterns with clothes costs 100 and 150 and Clothes0 unclaimed gives 1.
    /// </summary>
    public void RefeshExChangeNum(){
        m_nCanExchangeTypeNum = 0;
        int curLanternNum = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount;
	    for(int i = 0; i < Singleton<LanternLogic>.Instance.NewClothesConfig.Count; ++i)
		{
			if(curLanternNum >= Singleton<LanternLogic>.Instance.NewClothesConfig["Clothes" + i])
			{
				if(LocalInfoLogic.m_pIns.GetInt("Clothes" + i, 0) == 1)
				{
					continue;
				}
				m_nCanExchangeTypeNum++;
			}
		}

        for(int i = 0; i < Singleton<LanternLogic>.Instance.GiftsConfig.Count; ++i)
        {
            if(curLanternNum >= Singleton<LanternLogic>.Instance.GiftsConfig["Gifts" + i])
            {
                if(LocalInfoLogic.m_pIns.GetInt("Gifts"+i, 0) == 1)
                {
                    continue;
                }
                m_nCanExchangeTypeNum++;
            }
        }

        ExMethod.SetText(CanExchangeTypeNumText, m_nCanExchangeTypeNum);
        // The badge shows only for a positive count.
        CanExchangeTypeNumText.gameObject.SetActive(m_nCanExchangeTypeNum > 0);
    }

    #region button_OneClickMax

    /// <summary>
    /// Created on first read like button_Upgrade. A click always plays the sound, but during the
    /// tutorial a forced upgrade or powerup step stops it there. Otherwise the click starts the
    /// Item15 purchase.
    /// </summary>
    public GameObject button_OneClickMax{
        get {
            if(null == _button_OneClickMax){
                var oneClickMaxBtn = Instantiate(button_OneClickMaxPrefab) as UIButton;
                EventDelegate.Set(oneClickMaxBtn.onClick, () => {
                    SoundController.m_pIns.PlaySoundByName("Button");
                    if (TutorialManager.m_pIns.m_Enable) {
                        if (Singleton<PowerupLogic>.Instance.IsForceUpgradeRole ||
                            Singleton<PowerupLogic>.Instance.IsForcePowerup) {
                            return;
                        }
                    }
                    PayManager.m_pIns.callPluginPurchase(PayType.Item15);
                });
                _button_OneClickMax = oneClickMaxBtn.gameObject;
                _button_OneClickMax.transform.parent = UILogic.m_pIns.PopPackageRootTrans;
                _button_OneClickMax.transform.localRotation = Quaternion.identity;
                _button_OneClickMax.transform.localScale = Vector3.one;
                _button_OneClickMax.GetComponent<UISprite>().SetAnchor(target);
            }
            return _button_OneClickMax;
        }
    }
    #endregion


    #region FullTxt
    /// <summary>
    /// Sets the button's normalSprite as well as the sprite, so the button's own state changes show
    /// the new sprite instead of the old one.
    /// </summary>
    private void setSprite(string _spriteName)
    {
        FullTxt.spriteName = fullTxtBtn.normalSprite = _spriteName;
    }

    /// <summary>
    /// Flips the stored per-role full-level flag. The upgrade and one-click-max buttons swap only
    /// for unlocked roles. The wing, label and full-level preview follow the new flag even for
    /// locked roles.
    /// </summary>
    public void Invoke_FullLevelBtn()
    {
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1)
        {
            if (GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState != HERO_STATE.LOCK)
            {
                button_Upgrade.SetActive(true);
                button_OneClickMax.SetActive(false);
            }
            LocalInfoLogic.m_pIns.SetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0);
            CharacterManager.m_pIns.HideHeroWing();
            setSprite("Text_Full level");
            CharacterManager.m_pIns.ResetFullSee();
        }
        else
        {
            if (GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState != HERO_STATE.LOCK)
            {
                button_Upgrade.SetActive(false);
                button_OneClickMax.SetActive(true);
            }
            LocalInfoLogic.m_pIns.SetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 1);
            CharacterManager.m_pIns.ShowHeroWing();
            setSprite("Text_Quxiao");
            RoleModel.m_pIns.ShowSpecialEffect();
            CharacterManager.m_pIns.ShowFullSee();
            
        }
    }

    #endregion

    /// <summary>
    /// Returns through UILogic.BringLastPanelIn.
    /// </summary>
    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

	public void Invoke_ShowSpecialOfferPackage()
	{
        PopPackageLogic.m_pIns.ShowSpecialOfferPackage();
	}

    public void Invoke_OpenLimitActivityIntro() { 
        PopPackageLogic.m_pIns.Invoke_OpenLimitActivityIntro(); 
    }

	public void Invoke_OpenAllHeroPackage(){
        PopPackageLogic.m_pIns.OpenAllHeroPackage();
	}

	/// <summary>
	/// Does nothing for Panada or IronFaceMan. A role at max level keeps its current buttons; any
	/// other role switches to the unlocked layout with upgrade visible.
	/// </summary>
	public void RefreshBtnStateForAllHeroPackage(){
		if (PreSeeRoleType == RoleLogicNew.HeroType.Panada ||
            PreSeeRoleType == RoleLogicNew.HeroType.IronFaceMan) {
            return;
		}
		if (GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType)) {
		} else {
			button_Unlock.SetActive(false);
			unlockPanel.SetActive(false);
			button_Upgrade.SetActive(true);
		}
	}
}
