/*
 * Runs a lantern shop panel in which the player spends the LANTERN collection count on outfits or
 * festival gifts. Awake fills price labels from the LanternLogic tables and hides items already
 * obtained; each OnEnable refreshes the outfit state, opens the outfit tab and redraws the count.
 * An exchange handler finds the clicked button's position in its array, compares the count with
 * the cost at that index, then unlocks a suit or grants rewards. One-time gifts are remembered
 * through LocalInfoLogic, and the three tip popups are registered lazily by properties on first
 * use. The parallel arrays, roleClothesMap and the config keys must all share one index order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogicNew;


/// <summary>
/// 灯笼商店的逻辑
/// </summary>
public class LanternShopPanelLogic : BaseWin
{
    /// <summary>
    /// 灯笼数量显示的Text
    /// </summary>
    public UILabel lanternNumText;

    /// <summary>
    ///背景图片
    /// </summary>
    public UISprite BG;


    /// <summary>
    /// 几种兑换类型的项
    /// </summary>
    public GameObject[] OptionItems;


    /// <summary>
    /// 兑换类型的底板图片
    /// </summary>
    public UISprite[] OptionCards;


    /// <summary>
    /// 兑换项显示在底板的文字
    /// </summary>
    public GameObject[] OptionNamesLabel;


    /// <summary>
    /// 兑换项显示在底板的图片
    /// </summary>
    public GameObject[] OptionNamesPic;
   

    /// <summary>
    /// 新装扮兑换按钮
    /// </summary>
    public GameObject[] ClothesExBtnItems;


    /// <summary>
    /// 新装扮请求项
    /// </summary>
    public GameObject[] ClothesItems;


    /// <summary>
    /// 新装扮表格框
    /// </summary>
    public GameObject ClothesGrid_Obj;


    /// <summary>
    /// 新装扮兑换消耗的文字
    /// </summary>
    public UILabel[] ClothesPriceText;


    /// <summary>
    /// 换装成功的tip
    /// </summary>
    private ExchangeClothSuccessTip _exchangeClothSuccessTipObj;


    /// <summary>
    /// 记录装扮所对应的角色类型和装扮号
    /// </summary>
    private IDictionary<int, roleSuitNum> roleClothesMap = new Dictionary<int, roleSuitNum>()
    {
        {0, new roleSuitNum(RoleLogicNew.HeroType.BHSon, 2)},
        {1, new roleSuitNum(RoleLogicNew.HeroType.BHMother, 2)},
        {2, new roleSuitNum(RoleLogicNew.HeroType.XiaoMing, 2)}
    };

   
    /// <summary>
    /// 结构体，记录装扮所对应的角色类型和装扮号
    /// </summary>
    struct roleSuitNum
    {
        /// <summary>
        /// Pairs a role and a suit number so one entry can both unlock and test a suit through
        /// ChangeSuitManager; every entry in roleClothesMap uses suit 2.
        /// </summary>
        public int RoleNum;
        public int SuitNum;
        public roleSuitNum(int _r, int _s)
        {
            RoleNum = _r;
            SuitNum = _s;
        }
    }

    /// <summary>
    /// 当装扮全部解锁时显示
    /// </summary>
    public GameObject NewSuitIsMakeObj;
    /// <summary>
    /// 节日礼物兑换按钮
    /// </summary>
    public GameObject[] GiftExBtnItems;


    /// <summary>
    /// 节日礼物请求项
    /// </summary>
    public GameObject[] GiftItems;


    /// <summary>
    /// 节日礼物表格框
    /// </summary>
    public GameObject GiftGrid_Obj;


    /// <summary>
    /// 节日礼物兑换消耗的文字
    /// </summary>
    public UILabel[] GiftsPriceText;

    /// <summary>
    /// 兑换失败时提示信息
    /// </summary>
    private ExchangeAwardFailTip _exchangeFailTipObj;

    /// <summary>
    /// 兑换成功提示信息弹出框
    /// </summary>
    private ExchangeAwardSuccessTip _exchangeAwardSuccessTipObj;


    /// <summary>
    /// 
    /// 节日礼物兑换一次便不能再兑换的项目
    /// 
    /// </summary>
    private List<int> ExOneTimesGift = new List<int> { 4 };
    

    
    #region LifeCircle
    
    /// <summary>
    /// Price labels are filled first, and each label index needs a matching config key, or the
    /// dictionary lookup throws.
    /// </summary>
    void Awake()
    {
        //初始化维护节日礼物，新装扮 兑换消耗
        ClothesPriceInit();
        GiftsPriceTextInit();
        //初始化维护节日礼物的状态
        ClothesExchangeStateInit();
        GiftsExchangeStateInit();
        // Keeps the background at 800 units tall and scales its width to the screen aspect. For
        // example, a 1920x1080 screen gives 800/1080*1920 ≈ 1422.2, rounded to 1422.
        BG.width = Mathf.RoundToInt(800f / Screen.height * Screen.width);
    }


    /// <summary>
    /// The outfit tab is opened every time this runs, so the panel always reopens on outfits
    /// whatever tab was last used.
    /// </summary>
    private void showLanternNum()
    {
        ClothesExchangeStateInit();
        Invoke_NewClothes();
        RefreshLanternNum();
    }


    /// <summary>
    /// Unity calls Awake before the first OnEnable, so prices and the initial states are set before
    /// this first refresh.
    /// </summary>
    void OnEnable()
    {
        showLanternNum();
    }

    #endregion
    #region Event
    /// <summary>
    /// 观察切换到新装扮预览
    /// </summary>
    public void Invoke_NewClothes()
    {
        // The enum value is cast to an index into the tab arrays, so LanTernOptionItems values
        // must match the array positions.
        ShowOneOptionItem(LanTernOptionItems.NewClothes);
    }

    //观察切换到节日礼物
    public void Invoke_SpringFestivalGift()
    {
        ShowOneOptionItem(LanTernOptionItems.SpringFestivalGift);
    }
    //展示某一个类型的商店项目
    public void ShowOneOptionItem(LanTernOptionItems option)
    {
        // 显示底板的回复
        for (int i = 0; i < OptionItems.Length; i++)
        {
            // Every tab is first reset to its unselected look, then only the chosen one is
            // highlighted. OptionNamesPic, OptionNamesLabel and OptionCards must be at least as
            // long as OptionItems.
            OptionItems[i].SetActive(false);
            OptionNamesPic[i].SetActive(true);
            OptionNamesLabel[i].SetActive(false);
            OptionCards[i].spriteName = "UI_Down";
            // The UIButton normal sprite is set too, because NGUI restores normalSprite when the
            // button changes state, which would undo the spriteName change alone.
            OptionCards[i].gameObject.GetComponent<UIButton>().normalSprite = "UI_Down";
        }

        int _index = (int)option;
        //显示底板的变化
        OptionItems[_index].SetActive(true);
        OptionNamesPic[_index].SetActive(false);
        OptionNamesLabel[_index].SetActive(true);
        OptionCards[_index].spriteName = "UI_Up";
        OptionCards[_index].gameObject.GetComponent<UIButton>().normalSprite = "UI_Up";

        // Scrolls the newly shown list back to its start.
        OptionItems[_index].gameObject.GetComponent<UIScrollView>().verticalScrollBar.value = 0;
        // The click sound also plays when the panel is enabled, since OnEnable reaches this method
        // through Invoke_NewClothes.
        SoundController.m_pIns.PlaySoundByName("Button");
        
    }

    //返回
    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    #endregion
    #region ClothesSell
    /// <summary>
    /// 初始化装扮请求项上显示的价格
    /// </summary>
    private void ClothesPriceInit()
    {
        for (int i = 0; i < ClothesPriceText.Length; i++)
        {
            // The key is built from the label index. For example, i = 1 gives "Clothes1", which
            // maps to 200 and shows "x200".
            ClothesPriceText[i].SetText("x" + Singleton<LanternLogic>.Instance.NewClothesConfig["Clothes" + i.ToString()]);
        }
    }

    /// <summary>
    /// 兑换成功时成功提示弹出框
    /// </summary>
    private ExchangeClothSuccessTip exchangeClothSuccessTipObj
    {
        get
        {
            if (null == _exchangeClothSuccessTipObj)
            {
                // Registered once on first access and cached afterwards.
                _exchangeClothSuccessTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeClothSuccessTip>("GetClothesSuccessPopTip");
            }
            return _exchangeClothSuccessTipObj;
        }
    }
    /// <summary>
    /// 装扮兑换按钮的处理
    /// </summary>
    public void Invoke_ClothesExchange(GameObject Obj)
    {
        //匹配兑换项
        int _index = Array.IndexOf(ClothesExBtnItems, Obj);
        
        
        //是否有足够的赏灯次数进行兑换
        if (GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount >= Singleton<LanternLogic>.Instance.NewClothesConfig["Clothes" + _index.ToString()])
        {   
            //减去兑换需要的次数
            GameRunningData.m_pIns.LanternExchange(StudyItemType.LANTERN, Singleton<LanternLogic>.Instance.NewClothesConfig["Clothes" + _index.ToString()]);
            //更显赏灯次数
            RefreshLanternNum();
            //解锁对应装扮
            Singleton<ChangeSuitManager>.Instance.UnlockRoleOneSuit(roleClothesMap[_index].RoleNum, roleClothesMap[_index].SuitNum);
            // Obj must be one of ClothesExBtnItems, because its position selects the cost key and
            // the role/suit pair. A count equal to the cost passes, so 200 against 200 succeeds.
            // This writes a local flag named like the cost key, so index 2 stores "Clothes2" = 1.
            // Visibility is recomputed from ChangeSuitManager, not from this flag.
            LocalInfoLogic.m_pIns.SetInt("Clothes" + _index.ToString(), 1);
            
            //更新状态
            ClothesExchangeStateInit();
        }
        else
        {
            //打印提示
            exchangeFailTipObj.ShowExPanel();
        }
        // Plays whether the exchange succeeded or failed.
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    
    /// <summary>
    /// 装扮兑换状态的初始化
    /// </summary>
    private void ClothesExchangeStateInit()
    {
        // Items are only deactivated here and never reactivated, so an item stays hidden once its
        // suit is unlocked.
        int _count = 0;
        for (int i = 0; i < ClothesItems.Length; i++)
        {

            // roleClothesMap needs an entry for every ClothesItems index; it currently covers 0 to
            // 2.
            if (Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(roleClothesMap[i].RoleNum, roleClothesMap[i].SuitNum))
            {
                ClothesItems[i].SetActive(false);
                _count++;
            }
        }
        // Makes the NGUI grid re-lay out the items that are still active, closing the gaps left by
        // hidden ones.
        ClothesGrid_Obj.GetComponent<UIGrid>().repositionNow = true;

        // The all-unlocked marker shows only when every item is hidden, for example 3 of 3.
        NewSuitIsMakeObj.SetActive(_count == ClothesItems.Length);
    }
    #endregion
    #region GiftSell
    /// <summary>
    /// 兑换失败时提示信息
    /// </summary>
    private ExchangeAwardFailTip exchangeFailTipObj
    {
        get
        {
            if (null == _exchangeFailTipObj)
            {
                _exchangeFailTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeAwardFailTip>("ExchangeFailTip");
            }
            return _exchangeFailTipObj;
        }
    }

    /// <summary>
    /// 兑换成功提示信息弹出框
    /// </summary>
    private ExchangeAwardSuccessTip exchangeAwardSuccessTipObj
    {
        get
        {
            if (null == _exchangeAwardSuccessTipObj)
            {
                _exchangeAwardSuccessTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeAwardSuccessTip>("ExchangeAwardSuccessTip");
                // Init(this) runs once, when the tip is first registered, linking it to this
                // panel.
                _exchangeAwardSuccessTipObj.Init(this);
            }
            return _exchangeAwardSuccessTipObj;
        }
    }
    /// <summary>
    /// 初始化节日礼物请求项上显示的价格
    /// </summary>
    private void GiftsPriceTextInit()
    {
        for (int i = 0; i < GiftsPriceText.Length; i++) 
        {
            // "Gifts" plus the index. For example, i = 4 gives "Gifts4", which shows "x10".
            GiftsPriceText[i].SetText("x" + Singleton<LanternLogic>.Instance.GiftsConfig["Gifts" + i.ToString()]);
        }
    }
    /// <summary>
    /// 节日礼物兑换按钮的处理
    /// </summary>
    public void Invoke_GiftExchange(GameObject Obj)
    {
        //匹配兑换项
        int _index = Array.IndexOf(GiftExBtnItems, Obj);
        
        
        //是否有足够的赏灯次数进行兑换
        if (GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount >= Singleton<LanternLogic>.Instance.GiftsConfig["Gifts" + _index.ToString()])
        {
            //减去兑换需要的次数
            GameRunningData.m_pIns.LanternExchange(StudyItemType.LANTERN, Singleton<LanternLogic>.Instance.GiftsConfig["Gifts" + _index.ToString()]);
            // Only indices in ExOneTimesGift take this path, currently index 4. Its flag is saved
            // and the item hidden before the rewards are granted.
            if (IsOneTimesItems(_index))
            {
                //对只能兑换一次的物体的处理
                LocalInfoLogic.m_pIns.SetInt("Gifts" + _index.ToString(), 1);
                GiftsExchangeStateInit();
                // Re-selecting the gift tab lays out the list again and resets its scroll. This
                // also plays a click sound, so a successful one-time exchange plays the sound
                // twice.
                Invoke_SpringFestivalGift();
            }
            //发放奖励
            foreach (var aData in Singleton<LanternLogic>.Instance.LanternGiftMap[_index])
            {               
                // Grants each ChipType and amount pair for the gift. For example, index 2 grants
                // three each of IBDash, IBMoreHP and IBPlane.
                GameRunningData.m_pIns.AcceptReward(aData);             
            }
      
            //弹出兑换成功提示框
            exchangeAwardSuccessTipObj.Bind(Singleton<LanternLogic>.Instance.LanternGiftMap[_index]);

            //更显赏灯次数
            RefreshLanternNum();
      
        }
        else
        {
            //打印提示
            exchangeFailTipObj.ShowExPanel();          
            }

        // Plays after both the success path and the failure path.
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    
    #region ExchangeFailClose
    /// <summary>
    /// 关闭兑换失败时弹出的提示框
    /// </summary>
    public void Invoke_CloseExPanel()
    {
        // Each getter registers its tip if it was never used, so closing can create popups that
        // were never shown.
        exchangeFailTipObj.Close();
        exchangeAwardSuccessTipObj.Close();
        exchangeClothSuccessTipObj.Close();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    #endregion
    /// <summary>
    /// 节日礼物兑换状态的初始化
    /// </summary>
    private void GiftsExchangeStateInit()
    {
        // Only one-time gifts are checked, each against a saved flag with a default of 0. Index 4
        // reads "Gifts4", and a value of 1 hides GiftItems[4].
        for (int i = 0; i < ExOneTimesGift.Count; i++)
        {
            string _key = "Gifts" + ExOneTimesGift[i].ToString();
            if (LocalInfoLogic.m_pIns.GetInt(_key, 0) == 1)
            {
                GiftItems[ExOneTimesGift[i]].SetActive(false);
            }
        }
        // Lets the grid close the gap left by any hidden gift.
        GiftGrid_Obj.GetComponent<UIGrid>().repositionNow = true;
    }
    /// <summary>
    /// 给下标判定是否是只能兑换一次的物体
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    private bool IsOneTimesItems(int _index)
    {
        // A linear search over the small one-time list, returning true on the first match.
        foreach (int item in ExOneTimesGift)
        {
            if (item == _index)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 刷新赏灯次数
    /// </summary>
    private void RefreshLanternNum()
    {
        // The character panel's exchange count is refreshed along with this panel's label.
        CharacterPanelLogic.m_pIns.RefeshExChangeNum();
        lanternNumText.SetText(GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount);
    }
    #endregion


   //点击获得灯笼按钮触发
    public void Invoke_GetLantern()
    {
        // Opens the lantern activity page, whose URL is taken from RoleControl, in the in-game web
        // view.
        Singleton<WebView>.Instance.OpenUrl(RoleControl.m_pIns.LanternActivityUrl);
    }
}
