/*
 * Keeps the player's saved runtime state in one scene singleton: the hero info map, currency
 * balances, statistics, game settings and player info. `Start` calls `InitArchiveLogic`, which
 * loads every part from `LocalInfoLogic` under fixed key names and only then tells `RoleRunLogic`
 * to start the heroes. The currency map and statistics objects stay null until that load, so the
 * shop, upgrade and reward methods assume it has run. Spending methods check the balance with
 * `ExMethod.IsCurrencyEnough` before calling `UseCurrency`. The reward methods send each
 * `ChipType` to currency, the item collection, suits or items. `LotteryInfo` separately keeps a
 * saved lottery coin count capped at 99.
 */
using GameLogicNew.RoleLogicNew;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class GameRunningData : MonoBehaviour {
    /// <summary>
    /// When ticked in the inspector, `Awake` creates the "Prefabs/Fps" prefab at the scene root.
    /// </summary>
    [SerializeField]
    private bool showFPS;

    public PlayerInfo PlayerInfoObj;

    #region 物品收集逻辑

    /// <summary>
    /// Backing field for the lazily built `CollectionManager` property; go through the property so
    /// the manager exists before use.
    /// </summary>
    private ItemCollectionManager collectionManager;
    #endregion

    public bool curBuyRoel = false;

    #region 新手关

    public bool m_bIsTutorialUpgrade = false;
    #endregion
    public bool m_bIsActivityAwared = false;

    public bool m_bIsUnityVer = true;

    public bool m_bIsAloneEgame = false;


    public int ReadVideoRevive = 0;

    public bool m_BIsAnswerRound = false;

    /// <summary>
    /// Starts at `BHSon`, so the first assignment of `BHSon` in `loadArchive` does not count as a
    /// change in the `CurHeroType` setter.
    /// </summary>
    private int curHeroType = HeroType.BHSon;

    public bool DisableTutorial;
    /// <summary>
    /// Keyed by the int values of the `HeroType` fields and filled with `Add` in
    /// `loadLoadedHeroInfoMap`, so that loader must run only once or `Add` throws on the duplicate
    /// key.
    /// </summary>
    public IDictionary<int, HeroInfoBase> LoadedHeroInfoMap =
        new Dictionary<int, HeroInfoBase>();

    public event Action<int> OnChangeCurHeroEvent;

    private bool enableMusic = true;
    private bool enableSound = true;

    /// <summary>
    /// Set in `Awake`; if more than one instance wakes, the last one to do so is the instance
    /// everyone else reaches.
    /// </summary>
    public static GameRunningData m_pIns = null;

    /// <summary>
    /// Registers the singleton and passes the device's unique identifier to `Common.SetKey` before
    /// `Start` loads anything. Setting the parent to null detaches the FPS object to the scene
    /// root.
    /// </summary>
    private void Awake() {
        m_pIns = this;
        Common.SetKey(SystemInfo.deviceUniqueIdentifier);
        if (showFPS) {
            GameObject go = Instantiate(Resources.Load<GameObject>("Prefabs/Fps")) as GameObject;
            go.transform.parent = null;
        }
    }

    #region 将数值型属性放到这里提供给上层
    public IDictionary<PROP_TYPE, PropBase> PropMap {
        get; private set;
    }

    /// <summary>
    /// Created in `loadCurrencyInfoMap` and handed as the same dictionary to several panels. The
    /// entries are changed in place with `AddCurrency` and `UseCurrency`; assigning a new
    /// dictionary later would leave those panels holding the old one.
    /// </summary>
    public IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> CurrencyInfoMap {
        get;
        private set;
    }

    public TotalStatistics TotalStatisticsInfo {
        get;
        private set;
    }

    public SingleStatistics SingleStatisticsInfo {
        get;
        private set;
    }

    public SimpleGameConfigBase GameConfigInfo {
        get;
        private set;
    }
    #endregion

    #region 音量控制逻辑 兼容GameBaseSDK
    /// <summary>
    /// Forwards the volume only while music is on, so slider changes made with music off never
    /// reach `AudioManager`. It needs `GameConfigInfo`, which is first set in `loadGameConfigInfo`.
    /// </summary>
    public void UpdateMusicVolume(float _volume) {
        if (GameConfigInfo.MusicState) {
            AudioManager.m_pIns.UpdateMusicVolume(_volume);
        }
    }
    #endregion

    #region 物品收集逻辑封装
    public ItemCollectionManager CollectionManager {
        get {
            if (collectionManager == null) {
                collectionManager = new ItemCollectionManager();
            }
            return collectionManager;
        }
    }
    #endregion

    #region public Method
    /// <summary>
    /// The order matters: heroes must have their saved properties before `GameStart(false)` and
    /// `GameRealStart(false)` build them from those properties.
    /// </summary>
    public void InitArchiveLogic() {
        //首先加载所有的存档数据 主要是英雄运行数据 建筑物运行数据 货币数据 商店数据 游戏配置数据 统计数据
        loadArchive();

        //通知英雄加载完数据(英雄属性或已根据存档数据进行了刷新) 让英雄根据属性进行加载
        RoleRunLogic.m_pIns.GameStart(false);
        RoleRunLogic.m_pIns.GameRealStart(false);
    }
    #endregion

    #region 逻辑处理
    //--------------------------------- 关于商店模块相关 ---------------------------------
    /// <summary>
    /// 表示当前是否可以解锁 是否要用钻石解锁
    /// </summary>
    /// <param name="_heroType"></param>
    /// <returns></returns>
    public int CanUnlockHero(int _heroType) {
        // `IronFaceMan` always reports 0 (use currency) and never consults chips. For any other
        // hero, enough collected chips gives 1. Otherwise it gives 0 if the unlock currency is
        // affordable and -1 if it is not.
        if (_heroType == HeroType.IronFaceMan) {
            return 0;
        } else {
            if (CollectionManager.IsEnough(ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_heroType].ChipNeedInfo)) {
                return 1;
            } else {
                return IsEnough4Unlock(_heroType) ? 0 : -1;
            }
        }
    }

    /// <summary>
    /// Prices the unlock from the hero's `RoleConfigInfoObj`. This is not the chip-shortfall price
    /// that `ComputeUnlockNeed` returns and `UnlockHero` charges.
    /// </summary>
    public bool IsEnough4Unlock(int _heroType) {
        CurrencyTypeValuePair[] amountOfCurrency = LoadedHeroInfoMap[_heroType].RoleConfigInfoObj.
            GetUnlockNeedCurrency();
        if (!ExMethod.IsCurrencyEnough(CurrencyInfoMap, amountOfCurrency)) {
            MyDebug.LogError("Currency Not Enoug To Unlockh!!");
            return false;
        }
        return true;
    }

    /// <summary>
    /// 获取物品等级
    /// </summary>
    /// <param name="_itemType"></param>
    /// <returns></returns>
    public int GetItemLevel(int _itemType) {
        // The level map holds a value that is cast to int here; an item type missing from the map
        // makes the indexer fail.
        return (int)ItemClassManager.m_pIns.ItemRunningObj.ItemTypeLevelMap[_itemType];
    }

    /// <summary>
    /// Only set through the `CurHeroType` setter, so it stays null until `loadArchive` assigns the
    /// saved hero type.
    /// </summary>
    public HeroInfoBase CurHeroInfo {
        get;
        private set;
    }
    /// <summary>
    /// 修改当前激活的英雄
    /// </summary>
    public int CurHeroType {
        get { return curHeroType; }
        // A new value is saved under "CurActiveHeroType", updates `CurHeroInfo` and notifies
        // `RoleRunLogic`. The null check below covers assigning the current value on the first
        // load, e.g. saved type `BHSon` equals the default. In that case `CurHeroInfo` is filled
        // without a save or a notification.
        set {
            if (curHeroType != value) {
                curHeroType = value;
                LocalInfoLogic.m_pIns.SetInt("CurActiveHeroType", curHeroType);
                CurHeroInfo = LoadedHeroInfoMap[curHeroType];
                RoleRunLogic.m_pIns.NotifeHeroChange(curHeroType);
            }
            if (CurHeroInfo == null) {
                CurHeroInfo = LoadedHeroInfoMap[curHeroType];
            }
        }
    }

    /// <summary>
    /// 物品升级逻辑
    /// </summary>
    /// <param name="_curItemType"></param>
    public void UpgradeHeroItem(int _curItemType) {
        // Both checks run before anything is spent, so a failed upgrade logs an error and leaves
        // the balances untouched.
        CurrencyTypeValuePair[] needCurrency = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(_curItemType);
        if (!ExMethod.IsCurrencyEnough(CurrencyInfoMap, needCurrency)) {
            MyDebug.LogError("Currency Not Enough To Upgrade Item!!");
            return;
        }
        if (ItemClassManager.m_pIns.IsMaxLevel(_curItemType)) {
            MyDebug.LogError("Item Be Max Level!!");
            return;
        }
        ExMethod.UseCurrency(CurrencyInfoMap, needCurrency);
        ItemClassManager.m_pIns.UpgradeItem(_curItemType);
    }

    /// <summary>
    /// 物品购买逻辑
    /// </summary>
    /// <param name="_curItemType"></param>
    public void PurchaseHeroItem(int _curItemType, int _itemCount = 1, bool _forceFlag = false) {
        // The item is granted before payment; currency is deducted only when `GetItem` reports
        // success. A full item count therefore costs nothing.
        CurrencyTypeValuePair[] needCurrency = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_curItemType);
        if (!ExMethod.IsCurrencyEnough(CurrencyInfoMap, needCurrency)) {
            MyDebug.LogError("Currency Not Enough To Purchase Item!!");
            return;
        }
        if (!ItemClassManager.m_pIns.GetItem(_curItemType, _itemCount, _forceFlag)) {
            MyDebug.LogError("!!!!!!!!!Item Count Has Been Max!!!!!!!!!");
            return;
        }
        ExMethod.UseCurrency(CurrencyInfoMap, needCurrency);
    }
    //--------------------------------- 关于商店模块相关 ---------------------------------

    //--------------------------------- 关于人物模块相关 ---------------------------------
    public int GetPropertyAndSkillLevel(int _selectedRoleType) {
        // The HP property's level stands for the hero's overall level here. `RoleLevelMax` and
        // `UpgradeAllByOneClickSuccess` use it the same way.
        return LoadedHeroInfoMap[_selectedRoleType].
            RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP);
    }

    /// <summary>
    /// Checks run in order: locked hero, level already at max, affordability of the cost for the
    /// current level. Only after all three pass does it raise and save the property and then deduct
    /// the currency.
    /// </summary>
    public bool UpgradeHeroSkill(int _selectedRoleType, int _curRoleProperty) {
        var curHeroInfo = LoadedHeroInfoMap[_selectedRoleType];
        if (curHeroInfo.RoleRunningInfoObj.HeroState == HERO_STATE.LOCK) {
            MyDebug.LogError("Need Unlock First!!");
            return false;
        }
        int maxLevel = curHeroInfo.RoleConfigInfoObj.GetMaxLevel();
        int curLevel = curHeroInfo.RoleRunningInfoObj.GetPropertyCurLevel(_curRoleProperty);
        if (maxLevel <= curLevel) {
            MyDebug.LogError("Have Been Max Level !!");
            return false;
        }
        CurrencyTypeValuePair[] needCurrency =
            curHeroInfo.RoleConfigInfoObj.GetUpgradeNeedCurrency(curLevel, _curRoleProperty);
        if (!ExMethod.IsCurrencyEnough(CurrencyInfoMap, needCurrency)) {
            MyDebug.LogError("Currency Not Enough To Upgrade Skill!!");
            return false;
        }
        curHeroInfo.RoleRunningInfoObj.UpdateAndSaveProperty(_curRoleProperty);
        ExMethod.UseCurrency(CurrencyInfoMap, needCurrency);
        return true;
    }

    /// <summary>
    /// A locked hero is never reported as maxed; otherwise it compares the HP level against the
    /// configured maximum.
    /// </summary>
    public bool RoleLevelMax(int _rType) {
        var curHeroInfo = LoadedHeroInfoMap[_rType];
        if (curHeroInfo.RoleRunningInfoObj.HeroState == HERO_STATE.LOCK) {
            return false;
        }
        int maxLevel = curHeroInfo.RoleConfigInfoObj.GetMaxLevel();
        int curLevel = curHeroInfo.RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP);
        return maxLevel <= curLevel;
    }

    void Start() {
        // Clears the debug start-test flag before the archive load begins.
        MyDebug.m_bStartTest = false;
        // The scene's start: the saves are loaded, then the first panel comes up.
        InitArchiveLogic();
        TutorialDialogManager.m_pIns.Init();
        UILogic.m_pIns.Init();
    }
    /// <summary>
    /// 返回当前英雄的这个属性可升级的级数
    /// </summary>
    /// <param name="_selectedRoleType"></param>
    /// <param name="_curRoleProperty"></param>
    /// <returns></returns>
    public int GetCanUpgradeHeroSkillNum(int _selectedRoleType, int _curRoleProperty) {
        // A type of 0 is treated as `BHSon`. The result is -1 for a locked hero and -2 at max
        // level; otherwise it is the levels left, e.g. max 10 and current 7 gives 3.
        _selectedRoleType = (_selectedRoleType == 0) ? HeroType.BHSon : _selectedRoleType;
        var curHeroInfo = LoadedHeroInfoMap[_selectedRoleType];
        if (curHeroInfo.RoleRunningInfoObj.HeroState == HERO_STATE.LOCK) {
            MyDebug.LogError("Need Unlock First!!");
            return -1;
        }
        int maxLevel = curHeroInfo.RoleConfigInfoObj.GetMaxLevel();
        int curLevel = curHeroInfo.RoleRunningInfoObj.GetPropertyCurLevel(_curRoleProperty);
        if (maxLevel <= curLevel) {
            return -2;
        }
        return maxLevel - curLevel;
    }

    /// <summary>
    /// 一键升级技能系统
    /// </summary>
    /// <param name="_selectedRoleType"></param>
    /// <param name="_curRoleProperty"></param>
    /// <returns></returns>
    public bool UpgradeHeroSkillToFull(int _selectedRoleType, int _curRoleProperty) {
        // Unlike `UpgradeHeroSkill`, this totals the cost of every remaining level and applies all
        // of them in one step.
        var curHeroInfo = LoadedHeroInfoMap[_selectedRoleType];
        if (curHeroInfo.RoleRunningInfoObj.HeroState == HERO_STATE.LOCK) {
            MyDebug.LogError("Need Unlock First!!");
            return false;
        }
        int maxLevel = curHeroInfo.RoleConfigInfoObj.GetMaxLevel();
        int curLevel = curHeroInfo.RoleRunningInfoObj.GetPropertyCurLevel(_curRoleProperty);
        if (maxLevel <= curLevel) {
            MyDebug.LogError("Have Been Max Level !!");
            return false;
        }
        // Running totals start at zero for gem and gold only. Any other currency type in a level's
        // cost matches neither total and is not summed.
        CurrencyTypeValuePair[] needCurrency = new
            [] { new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 0), new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, 0) };
        // Adds each level's cost from `curLevel` up to `maxLevel - 1`. For example, current 8 and
        // max 10 with gold costs 100 and 150 sum to 250 gold.
        for (int i = curLevel; i < maxLevel; i++) {
            var curHeroNeedCurrency = curHeroInfo.RoleConfigInfoObj.
                GetUpgradeNeedCurrency(i, _curRoleProperty);
            for (int a = 0; a < needCurrency.Length; a++) {
                CurrencyTypeValuePair curCurrencyTypeVP = needCurrency[a];
                for (int b = 0; b < curHeroNeedCurrency.Length; b++) {
                    if (curCurrencyTypeVP.CurrencyType.Equals(curHeroNeedCurrency[b].CurrencyType)) {
                        curCurrencyTypeVP.AddCurrency((int)curHeroNeedCurrency[b].CurrencyValue);
                    }
                }
            }
        }
        // The property is saved at `maxLevel` before the summed currency is deducted.
        curHeroInfo.RoleRunningInfoObj.UpdateAndSavePropertyToFull(_curRoleProperty, maxLevel);
        ExMethod.UseCurrency(CurrencyInfoMap, needCurrency);
        return true;
    }
    /// <summary>
    /// 根据解锁条件解锁人物
    /// </summary>
    /// <param name="_curRoleType"></param>
    public void UnlockHero(int _curRoleType) {
        // A hero with no chip configuration gets null and the method returns without logging or
        // spending.
        var amountOfCurrency = ComputeUnlockNeed(_curRoleType);
        if (amountOfCurrency == null) {
            return;
        }
        if (!ExMethod.IsCurrencyEnough(CurrencyInfoMap, amountOfCurrency)) {
            MyDebug.LogError("Currency Not Enoug To Unlockh!!");
        } else {
            // After payment the hero becomes ACTIVE, and `ActiveHero` then promotes it to EQUIP
            // and makes it the current hero.
            ExMethod.UseCurrency(CurrencyInfoMap, amountOfCurrency);
            LoadedHeroInfoMap[_curRoleType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
            ActiveHero(_curRoleType);
            //这里播放一个音效
            SoundController.m_pIns.PlaySoundByName("UnlockHero");
        }
    }

    /// <summary>
    /// Charges only for the chips still missing. For example, a need of 30 with 12 already
    /// collected prices 18 chips through `PurchasePriceArr`.
    /// </summary>
    public CurrencyTypeValuePair[] ComputeUnlockNeed(int _curRoleType) {
        if (!ChipManager.m_pIns.ConfigInfo.ConfigInfoMap.ContainsKey(_curRoleType)) {
            return null;
        }
        RoleChipInfo roleChipInfo = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_curRoleType];
        UnlockChipInfo unlockChipInfoObj = roleChipInfo.ChipNeedInfo;
        int alreadyHaveChipCount = (int)CollectionManager.PersistantCollectionMap[unlockChipInfoObj.CType].ItemCount;
        int needPurchaseCount = (int)unlockChipInfoObj.CCount - alreadyHaveChipCount;
        return CurrencyTypeValuePair.GetCurrencyNeed4Purchase(roleChipInfo.PurchasePriceArr, needPurchaseCount);
    }

    /// <summary>
    /// Locked heroes are ignored. Only the first other hero found in EQUIP is demoted to ACTIVE,
    /// which relies on at most one hero being equipped at a time.
    /// </summary>
    public void ActiveHero(int _curRoleType) {
        if (LoadedHeroInfoMap[_curRoleType].RoleRunningInfoObj.HeroState != HERO_STATE.LOCK) {
            //如果解锁成功就自动显示英雄 将先前的英雄隐藏
            LoadedHeroInfoMap[_curRoleType].RoleRunningInfoObj.ChangeState(HERO_STATE.EQUIP);
            foreach (var keyValuePair in LoadedHeroInfoMap) {
                if (keyValuePair.Key != _curRoleType && keyValuePair.Value.RoleRunningInfoObj.HeroState == HERO_STATE.EQUIP) {
                    keyValuePair.Value.RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
                    break;
                }
            }
            // Set after the state change so the setter's `NotifeHeroChange` sees the new equip
            // state. The wing refresh follows.
            CurHeroType = _curRoleType;
            RoleRunLogic.m_pIns.UpdateHeroWing();
        }
    }

    /// <summary>
    /// Reflection lists the public fields of `HeroType`, and each value is unboxed to int. Every
    /// public field there must therefore be an int, or the cast throws. `BHSon` is put into EQUIP
    /// on every load.
    /// </summary>
    private void loadLoadedHeroInfoMap() {
        //这里通过反射来判断有多少英雄
        Type heroType = typeof(HeroType);
        FieldInfo[] fieldInfos = heroType.GetFields();
        HeroType curHeroTypeObj = new HeroType();
        for (int i = 0; i < fieldInfos.Length; i++) {
            int curHeroTypeInt = (int)fieldInfos[i].GetValue(curHeroTypeObj);
            LoadedHeroInfoMap.Add(curHeroTypeInt, RolePropertyManager.m_pIns.GetHeloInfoBase(curHeroTypeInt));
        }
        LoadedHeroInfoMap[HeroType.BHSon].RoleRunningInfoObj.ChangeState(HERO_STATE.EQUIP);
    }

    //这里是方便运营人员解锁所有英雄做出来的方法
    public void UnlockAllHero() {
        Type heroType = typeof(HeroType);
        FieldInfo[] fieldInfos = heroType.GetFields();
        HeroType curHeroTypeObj = new HeroType();
        for (int i = 0; i < fieldInfos.Length; i++) {
            int curHeroTypeInt = (int)fieldInfos[i].GetValue(curHeroTypeObj);
            if (curHeroTypeInt == HeroType.Panada) {
                continue;
            }
            LoadedHeroInfoMap[curHeroTypeInt].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
        }
        LocalInfoLogic.m_pIns.SetString("SuperRoleFlag", "true");
    }

    private bool isPopularRoleUnlocked() {
        // Any locked hero other than `Panada` gives false. When none is found, the flag is saved
        // so later calls skip the scan; an empty map also counts as all unlocked.
        foreach (var keyValuePair in LoadedHeroInfoMap) {
            if (keyValuePair.Value.ThisRoleType == HeroType.Panada) {
                continue;
            }
            if (keyValuePair.Value.RoleRunningInfoObj.HeroState == HERO_STATE.LOCK) {
                return false;
            }
        }
        LocalInfoLogic.m_pIns.SetString("SuperRoleFlag", "true");
        return true;
    }

    public bool IsAllHeroUnlcok() {
        // The saved flag is read first, so once it is "true" the check never looks at hero states
        // again.
        if (LocalInfoLogic.m_pIns.GetString("SuperRoleFlag", "false").Equals("true")) {
            return true;
        } else {
            return isPopularRoleUnlocked();
        }
    }
    #endregion

    #region 逻辑处理
    public void UpdateTotalStatisticsInfo(StatisticsInfoBase _curStatisticsInfo) {
        // Each finished run counts as one play before its figures are added to the totals.
        TotalStatisticsInfo.GamePlayCount++;
        TotalStatisticsInfo.Add(_curStatisticsInfo);
    }

    public void UpdateSingleStatisticsInfo(StatisticsInfoBase _curStatisticsInfo) {
        SingleStatisticsInfo.Update(_curStatisticsInfo);
    }

    public void UpdateCurrencyInfo(StatisticsInfoBase _curStatisticsInfo) {
        // Credits the gold and gem earned in a run straight to the balances.
        CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency(_curStatisticsInfo.Gold);
        CurrencyInfoMap[CURRENCY_TYPE.GEM].AddCurrency(_curStatisticsInfo.Gem);
    }

    public void UpdateCurrencyInfo(CurrencyTypeValuePair _currencyInfo) {
        CurrencyInfoMap[_currencyInfo.CurrencyType].AddCurrency((int)_currencyInfo.CurrencyValue);
    }

    public void UpdateGold(int _gold) {
        CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency(_gold);
    }

    public void UpdateGem(int _gem) {
        CurrencyInfoMap[CURRENCY_TYPE.GEM].AddCurrency(_gem);
    }
    #endregion

    #region 更新特殊数量 -- 不存档
    public void UpdateLotteryCoinCount(int _count) {
        // Passes `true` as the second argument, the same force flag the coin reward below uses.
        LotteryManager.m_pIns.Get(_count, true);
    }

    public void UpdateLotteryCoinCount(CurStatistics _curStatistics) {
        LotteryManager.m_pIns.Get(_curStatistics.LotteryCoinCount, true);
        // Zeroing the run's count after granting keeps a repeated call from granting the same
        // coins twice.
        _curStatistics.LotteryCoinCount = 0;//自动领取
    }
    #endregion

    #region 加载存档数据
    /// <summary>
    /// Heroes load first because `CurHeroType` at the end reads `LoadedHeroInfoMap`. Currency loads
    /// before statistics and settings.
    /// </summary>
    private void loadArchive() {
        loadLoadedHeroInfoMap();
        loadCurrencyInfoMap();
        loadTotalStatisticsInfo();
        loadSingleStatisticsInfo();
        loadGameConfigInfo();
        loadPlayerInfo();
        CurHeroType = LocalInfoLogic.m_pIns.GetInt("CurActiveHeroType", HeroType.BHSon);
    }

    #region LoadGameData
    private void loadCurrencyInfoMap() {
        CurrencyInfoMap = new Dictionary<CURRENCY_TYPE, CurrencyTypeValuePair>();
        // Each `CURRENCY_TYPE` name is both the dictionary key (after conversion) and the save
        // key, with 0 as the default balance.
        string[] demandArray = Enum.GetNames(typeof(CURRENCY_TYPE));
        for (int i = 0; i < demandArray.Length; i++) {
            CURRENCY_TYPE curCurrencyType = demandArray[i].Convert2EnumType<CURRENCY_TYPE>();
            if (!CurrencyInfoMap.ContainsKey(curCurrencyType)) {
                CurrencyInfoMap.Add(curCurrencyType, new CurrencyTypeValuePair(curCurrencyType, LocalInfoLogic.m_pIns.GetInt(demandArray[i], 0)));
            } else {
                CurrencyInfoMap[curCurrencyType] =
                    new CurrencyTypeValuePair(curCurrencyType, LocalInfoLogic.m_pIns.GetInt(demandArray[i], 0));
            }
        }
        // Binding happens right after the dictionary is built, so these panels hold the live
        // instance that later spends and credits change.
        MainPanelLogic.m_pIns.BindCurrencyValueShow(CurrencyInfoMap);
        CharacterPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
        MainPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    /// <summary>
    /// Panels created later register themselves through these methods; calling them before `Start`
    /// would bind a null map.
    /// </summary>
    public void RegistPowerups(PowerupsPanelLogic _powerupsPanelLogic) {
        _powerupsPanelLogic.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    public void RegistUpgrade(UpgradePanelLogic _upgradePanelLogic) {
        _upgradePanelLogic.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    public void RegistQuestion() {
        QuestionPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    public void RegistItemBegin() {
        ItemBeginPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }


    private void loadTotalStatisticsInfo() {
        // Each public property of `TotalStatistics` is read from "Total_" plus its name as an int,
        // default 0, so every such property must accept an int value.
        TotalStatisticsInfo = new TotalStatistics(0, 0, 0, 0, 0, 0, 0);
        Type totalStatisticsType = typeof(TotalStatistics);
        PropertyInfo[] totalStatisticsInfos = totalStatisticsType.GetProperties();
        for (int i = 0; i < totalStatisticsInfos.Length; i++) {
            var curTotalStatisticsInfo = totalStatisticsInfos[i];
            curTotalStatisticsInfo.SetValue(TotalStatisticsInfo,
                LocalInfoLogic.m_pIns.GetInt("Total_" + curTotalStatisticsInfo.Name, 0), null);
        }
        RecordPanelLogic.m_pIns.BindTotalStatisticsInfoShow(TotalStatisticsInfo);
    }

    private void loadSingleStatisticsInfo() {
        // Same reflection load as the totals, with the "Single_" key prefix.
        SingleStatisticsInfo = new SingleStatistics(0, 0, 0, 0, 0, 0);
        Type singleStatisticsType = typeof(SingleStatistics);
        PropertyInfo[] singleStatisticsInfos = singleStatisticsType.GetProperties();
        for (int i = 0; i < singleStatisticsInfos.Length; i++) {
            var curSingleStatisticsInfo = singleStatisticsInfos[i];
            curSingleStatisticsInfo.SetValue(SingleStatisticsInfo,
                LocalInfoLogic.m_pIns.GetInt("Single_" + curSingleStatisticsInfo.Name, 0), null);
        }
        RecordPanelLogic.m_pIns.BindSingleStatisticsInfoShow(SingleStatisticsInfo);
    }

    private IEnumerator controlMusicForGameBase() {
        // On Android and in the Windows editor it waits until `PGIAPManager.sharedInstance`
        // exists. `loadGameConfigInfo` has already read that instance, so the loop normally
        // finishes at once. The whole coroutine then runs inside `StartCoroutine`, before the
        // volumes are applied.
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.WindowsEditor) {
            while (PGIAPManager.sharedInstance == null) {
                yield return new WaitForSeconds(Time.deltaTime);
            }
            // The CM channel reads the saved settings here. Other channels tie sound to the music
            // state set by `loadGameConfigInfo`.
            if (PGIAPManager.sharedInstance.payChannel == PGChannelType.CM) {
                loadGameConfig();
            } else {
                //GameBaseSDK打包时SDK会控制音乐和音效开关 而GameBase1.0时 SDK不会控制
                //游戏被退出时 SDK会主动关闭游戏背景音乐 音效则不会被关闭 和SDK接了此功能后一致
                //游戏被唤醒时 SDK会主动开启游戏背景音乐 音效则否 与此同理
                //所以1.0版本时需要自己写一套自动关闭游戏音乐和音效的逻辑
                enableSound = enableMusic;
                GameConfigInfo.SetSoundState(enableSound);
                GameConfigInfo.SetMusicState(enableMusic);
            }
        }
        // The tutorial is on only when `DisableTutorial` is false and "TutorialState" is saved as
        // 1.
        if (DisableTutorial) {
            GameConfigInfo.SetTutorialState(false);
        } else {
            GameConfigInfo.SetTutorialState(LocalInfoLogic.m_pIns.
                GetInt("TutorialState", 0) == 1);
        }
    }
    /// <summary>
    /// The first launch ("FirstStartGame" still 0) starts with music, sound and tutorial on and
    /// saves the flag. Later launches start them as false, so `loadGameConfig` keeps false for any
    /// setting that was never saved.
    /// </summary>
    private void loadGameConfigInfo() {
        MusicController.m_pIns.PlayOriginalMusic();
        if (PGIAPManager.sharedInstance.payChannel == PGChannelType.CM) {
            //新游戏开始 音乐标志为on
            if (LocalInfoLogic.m_pIns.GetInt("FirstStartGame", 0) == 0) {
                enableMusic = true;
                enableSound = true;
                GameConfigInfo = new SimpleGameConfigBase(enableMusic, enableSound, true);
                LocalInfoLogic.m_pIns.SetInt("FirstStartGame", 1);
            } else {
                enableMusic = false;
                enableSound = false;
                GameConfigInfo = new SimpleGameConfigBase(enableMusic, enableSound, false);
            }
            StartCoroutine(controlMusicForGameBase());
        } else {
            if (LocalInfoLogic.m_pIns.GetInt("FirstStartGame", 0) == 0) {
                enableMusic = true;
                enableSound = true;
                GameConfigInfo = new SimpleGameConfigBase(enableMusic, enableSound, true);
                LocalInfoLogic.m_pIns.SetInt("FirstStartGame", 1);
            } else {
                enableMusic = false;
                enableSound = false;
                GameConfigInfo = new SimpleGameConfigBase(enableMusic, enableSound, false);
            }
            // The saved settings overwrite the defaults, and the `enable` fields are then synced
            // to them for `RegistOption`.
            loadGameConfig();
            enableMusic = GameConfigInfo.MusicState;
            enableSound = GameConfigInfo.SoundState;

            // `DisableTutorial` rebuilds the config with the tutorial off while keeping the loaded
            // music and sound states.
            if (DisableTutorial) {
                GameConfigInfo = new SimpleGameConfigBase(enableMusic, enableSound, false);
            }
        }
        // Music and sound are switched fully on or off with volume 1 or 0, never an in-between
        // level.
        AudioManager.m_pIns.UpdateMusicVolume(GameConfigInfo.MusicState ? 1 : 0);
        AudioManager.m_pIns.UpdateSoundVolume(GameConfigInfo.SoundState ? 1 : 0);
        TutorialManager.m_pIns.m_Enable = GameConfigInfo.TutorialState;
    }

    /// <summary>
    /// Binds the settings panel to the live config. If either music or sound started off, it also
    /// calls the panel's false-colour method.
    /// </summary>
    public void RegistOption() {
        OptionPanelLogic.m_pIns.BindGameConfigSetting(GameConfigInfo);
        if (!enableMusic || !enableSound) {
            OptionPanelLogic.m_pIns.Invoke_SetColorFalse();
        }
    }

    //加载游戏设置
    private void loadGameConfig() {
        // Fills the config's public properties by type: a language as an enum name defaulting to
        // CHINESE, a float parsed from a string defaulting to "1", and a bool from an int.
        // Properties of any other type keep their constructor values.
        PropertyInfo[] propertyInfos = GameConfigInfo.GetType().GetProperties();
        PropertyInfo curTotalConfigInfo = null;
        for (int i = 0; i < propertyInfos.Length; i++) {
            curTotalConfigInfo = propertyInfos[i];
            if (curTotalConfigInfo.PropertyType == typeof(LANGUAGE_TYPE)) {
                curTotalConfigInfo.SetValue(GameConfigInfo,
                LocalInfoLogic.m_pIns.GetString(curTotalConfigInfo.Name, (LANGUAGE_TYPE.CHINESE + string.Empty)).Convert2EnumType<LANGUAGE_TYPE>(), null);
            } else if (curTotalConfigInfo.PropertyType == typeof(float)) {//这里不能进行数据每次及时存储
                curTotalConfigInfo.SetValue(GameConfigInfo,
                    float.Parse(LocalInfoLogic.m_pIns.GetString(curTotalConfigInfo.Name, "1")), null);
            } else if (curTotalConfigInfo.PropertyType == typeof(bool)) {
                // Bools are stored as ints, and only 1 reads as true; unstored, the value chosen above stays.
                curTotalConfigInfo.SetValue(GameConfigInfo,
                LocalInfoLogic.m_pIns.GetInt(curTotalConfigInfo.Name, (bool)curTotalConfigInfo.GetValue(GameConfigInfo, null) ? 1 : 0) == 1, null);
            }
        }
    }

    private void loadPlayerInfo() {
        // Each public `PlayerInfo` property is read from "Own_" plus its name as an int, default
        // 0.
        PlayerInfoObj = new PlayerInfo(0, 0);
        Type sumInfoType = typeof(PlayerInfo);
        PropertyInfo[] propertyObj = sumInfoType.GetProperties();
        PropertyInfo propertyInfo = null;
        for (int i = 0; i < propertyObj.Length; i++) {
            propertyInfo = propertyObj[i];
            propertyInfo.SetValue(PlayerInfoObj, LocalInfoLogic.m_pIns.GetInt("Own_" + propertyInfo.Name, 0), null);
        }
        bindPlayerInfo(PlayerInfoObj);
    }

    private void bindPlayerInfo(PlayerInfo _playerInfo) {
        _playerInfo.OnReviveCountChange = (int _reviveCount) => {
            return;
        };
    }

    /// <summary>
    /// Both wrapper overloads unpack their argument into the (`ChipType`, count) overload.
    /// </summary>
    public void AcceptReward(KeyValuePair<ChipType, int> _info) {
        AcceptReward(_info.Key, _info.Value);
    }

    public void AcceptReward(ChipInfo _info) {
        AcceptReward(_info.CType, _info.CCount);
    }

    public void AcceptReward(ChipType _type, int _count) {

        // The checks run in order, so a type that counts as a role chip never reaches the cloth or
        // coin branches. Role chips are added to the collection, then every hero tied to that chip
        // type tries a chip unlock, which may consume them.
        if (_type.IsRoleChip()) {
            CollectionManager.GetItem((StudyItemType)_type, _count);
            var s_type = (StudyItemType)_type;
            var relevanceHeroTypeArr = ChipManager.m_pIns.ConfigInfo.GetHeroTypeByChipType(s_type);
            for (int i = 0; i < relevanceHeroTypeArr.Count; i++) {
                UnlockHeroByChips(s_type, relevanceHeroTypeArr[i]);
            }
        } else if (_type == ChipType.Coin) {
            UpdateGold(_count);
        } else if (_type == ChipType.Gem) {
            UpdateGem(_count);
        } else if (_type == ChipType.Lantern) {
            CollectionManager.GetItem(StudyItemType.LANTERN, _count);
        } else if (_type.IsRoleCloth()) {
            Singleton<ChangeSuitManager>.Instance.UnlockRoleOneSuit(_type);
        } else if (_type != ChipType.None) {
            // Any other non-Null type is granted as an item keyed by its enum name, with the force
            // flag set. None grants nothing.
            ItemClassManager.m_pIns.ItemRunningObj.GetItem(_type.ToString(), _count, true);
        }
    }

    /// <summary>
    /// Same path as the role-chip branch above, but the chip type is already a `StudyItemType`.
    /// </summary>
    public void AcceptReward(UnlockChipInfo _info) {
        CollectionManager.GetItem(_info.CType, _info.CCount);
        var s_type = _info.CType;
        var relevanceHeroTypeArr = ChipManager.m_pIns.ConfigInfo.GetHeroTypeByChipType(s_type);
        for (int i = 0; i < relevanceHeroTypeArr.Count; i++) {
            UnlockHeroByChips(s_type, relevanceHeroTypeArr[i]);
        }
    }

    //------------------------------------------------------------------------------------------------------------
    //碎片解锁英雄逻辑
    /// <summary>
    /// 检查是否可以解锁英雄
    /// </summary>
    /// <param name="_chipType"></param>
    /// <param name="_heroType"></param>
    /// <returns></returns>
    public int CheckCanUnlockHeroByChips(StudyItemType _chipType, int _heroType) {
        // The result is the chip count needed when the hero is locked and the collection can cover
        // it, -1 when it is locked but short, and 0 when it is not locked. For example, a need of
        // 30 returns 30.
        if (LoadedHeroInfoMap[_heroType].RoleRunningInfoObj.HeroState == HERO_STATE.LOCK) {
            int cCunt = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_heroType].ChipNeedInfo.CCount;
            if (CollectionManager.CanUnLockHeroByChips(_chipType, cCunt)) {
                return cCunt;
            }
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// 碎片收集督促解锁英雄
    /// </summary>
    /// <param name="_chipType"></param>
    /// <param name="_heroType"></param>
    public void UnlockHeroByChips(StudyItemType _chipType, int _heroType) {
        //只获取不进行消耗
        int cCunt = CheckCanUnlockHeroByChips(_chipType, _heroType);
        // Only a positive result spends chips, so 0 (not locked) and -1 (too few) leave the
        // collection unchanged.
        if (cCunt > 0) {
            CollectionManager.UseItem(_chipType, cCunt);
            CharacterPanelLogic.m_pIns.AutoLockRoleSuccess(_heroType);
        }
    }
    //------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 兑换碎片
    /// </summary>
    /// <param name="_chipType"></param>
    public void LanternExchange(StudyItemType _chipType, int _chipCounts) {
        // Zero or negative counts are ignored, so nothing is taken from the collection.
        if (_chipCounts > 0) {
            CollectionManager.UseItem(_chipType, _chipCounts);
        }
    }

    /// <summary>
    /// Grants the gems, the chip reward and a random box reward drawn for the box type. The box
    /// reward is returned so the caller can display what was won.
    /// </summary>
    public KeyValuePair<ChipType, int> AcceptReward(AddupAward _info) {
        UpdateGem(_info.Gem);
        AcceptReward(_info.ChipObj);
        var boxRewardKVP = BoxManager.m_pIns.Rnd(_info.BType);
        AcceptReward(boxRewardKVP);
        return boxRewardKVP;
    }

    /// <summary>
    /// 判断当前正在使用的装扮是否能触发特殊效果
    /// </summary>
    /// <param name="_hero"></param>
    /// <param name="_suit"></param>
    /// <returns></returns>
    public bool UseSuitSpecialEff(int _hero, int _suit) {
        // Only the hero currently in use can trigger a suit effect; the suit index must also
        // match.
        if (CurHeroType == _hero) {
            return Singleton<ChangeSuitManager>.Instance.ThisRoleNowSuitIndex(_hero) == _suit;
        }
        return false;
    }

    /// <summary>
    /// 小天才有治疗buff
    /// </summary>
    /// <returns></returns>
    public bool HasHealHPBuff() {
        // Each of these three buffs is suit index 2 on one specific hero.
        return UseSuitSpecialEff(HeroType.BHSon, 2);
    }

    /// <summary>
    /// 复活buff
    /// </summary>
    /// <returns></returns>
    public bool HasReviveBuff() {
        return UseSuitSpecialEff(HeroType.BHMother, 2);
    }

    /// <summary>
    /// 小宝动画完成 水果装备当前效果
    /// </summary>
    /// <returns></returns>
    public bool HasAnim2FruitBuff() {
        return UseSuitSpecialEff(HeroType.XiaoMing, 2);
    }

    public void UpgradeAllByOneClickSuccess() {
        // Raises the current hero's HP property straight to the maximum without checking or
        // deducting any currency.
        var maxLevel = CurHeroInfo.RoleConfigInfoObj.GetMaxLevel();
        CurHeroInfo.RoleRunningInfoObj.UpdateAndSavePropertyToFull(RolePropertyType.HP, maxLevel);
        // The upgrade panel refresh runs only when that panel is showing; the model refresh below
        // likewise needs the character panel.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.UPGRADE_PANEL) {
            UpgradePanelLogic.m_pIns.UpgradeAllByOneClickSuccess(CurHeroType);
        }

        SoundController.m_pIns.PlaySoundByName("LevelUp");

        PopPackageLogic.m_pIns.ShowMaxLevel();
        // Re-running `ActiveHero` on the current hero keeps it equipped and triggers the wing
        // update.
        ActiveHero(CurHeroType);
        CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
        CharacterPanelLogic.m_pIns.ShowUnlockPanel(CurHeroType);
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL) {
            CharacterManager.m_pIns.ShowCurHeroModel(CurHeroType);
        }
    }
    #endregion
    #endregion
}

/// <summary>
/// Holds a lottery coin count saved under "LotteryCoinCount", loaded in the constructor and
/// re-saved after every change.
/// </summary>
public class LotteryInfo {
    public static readonly int MaxCount = 99;

    private int lotteryCoinCount;
    public int LotteryCoinCount {
        get { return lotteryCoinCount; }
        private set { lotteryCoinCount = value; }
    }

    public LotteryInfo() {
        loadLotteryCoinCount();
    }

    /// <summary>
    /// Normal adds stay within `MaxCount`. For example, 95 plus 3 saves 98, while 95 plus 5 is
    /// refused unless forced, in which case the count is set to 99. A refused add returns false and
    /// leaves the count unchanged.
    /// </summary>
    public bool AddLC(int _count = 1, bool _forceGet = false) {
        if (!IsMax(_count)) {
            LotteryCoinCount += _count;
            saveLotteryCoinCount();
            return true;
        } else {
            if (_forceGet) {
                LotteryCoinCount = MaxCount;
                saveLotteryCoinCount();
                return true;
            }
        }
        return false;
    }

    public bool IsMax(int _count) {
        // Exactly 99 is allowed; only a sum above `MaxCount` is over the limit and logs an error.
        if (MaxCount < LotteryCoinCount + _count) {
            MyDebug.LogError("Lottery Coint Count IsMax");
            return true;
        } else {
            return false;
        }
    }

    public bool UseLC(int _count = 1) {
        // Refuses to spend more than is held, e.g. 2 coins and a cost of 3 returns false with
        // nothing saved.
        if (LotteryCoinCount >= _count) {
            LotteryCoinCount -= _count;
            saveLotteryCoinCount();
            return true;
        } else {
            return false;
        }
    }

    private void saveLotteryCoinCount() {
        LocalInfoLogic.m_pIns.SetInt("LotteryCoinCount", LotteryCoinCount);
    }

    private void loadLotteryCoinCount() {
        LotteryCoinCount = LocalInfoLogic.m_pIns.GetInt("LotteryCoinCount", 0);
    }
}
