/*
 * Runs the pre-run item screen. Awake publishes the instance, hands magicBoxEffect to
 * MagicBoxManager and stretches the background. The three buy handlers share couldBuyIBItem, which
 * checks stock room and currency and spends before one item is granted and its SurplusNumber label
 * refreshed. Invoke_StartGame prepares run state, then moves to the main panel.
 * BindCurStatisticsInfoShow keeps the coin and gem labels in step through change events.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ItemBeginPanelLogic : MonoBehaviour
{

    public static ItemBeginPanelLogic m_pIns = null;

    public UISprite BG;

    public UILabel[] SurplusNumber;//0皮卡丘，1超多血，2冲刺
    void Awake()
    {
        m_pIns = this;

        // MagicBoxManager's instance must exist before this Awake runs.
        MagicBoxManager.m_pIns.SetMagicBoxEffect(magicBoxEffect);

        // The width is 800 divided by screen height, times screen width, rounded: 1920x1080 gives
        // 1422.
        BG.width = Mathf.RoundToInt(800f / Screen.height * Screen.width);
    }

    [SerializeField]
    GameObject magicBoxEffect;

    public void Invoke_StartGame()
    {
        // The run starts with the persistent lantern count, cast to int.
        Singleton<LanternLogic>.Instance.curRuningLanternNums = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount;
        QinZiLogic.m_pIns.QinZiGameStart();
        // In PK mode the role gets PK setup; otherwise the PK progress bar is reset for a normal
        // run.
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            RoleControl.m_pIns.PKGameSet();
            RoleControl.m_pIns.PKGameStart();
        }
        else
        {
            PKProgressbar.m_pIns.NonePKInit();
        }

        SoundPlayerController.m_pIns.FadeSoundByType(string.Empty);

        CameraController.m_pIns.CharacterPanelRoleResetCamera();

        GameUIController.m_pIns._invoke_StartGame();

        // The main panel comes in and PAUSE_PANEL is pushed as its return target.
        UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAUSE_PANEL);

        CharacterManager.m_pIns.HideAll();

        MainPanelLogic.m_pIns.InitShow();

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    #region BuyIBItem
    public BeginItemInShop IBPlaneInShop;
    public BeginItemInShop IBMoreHPInShop;
    public BeginItemInShop IBDashInShop;
    public void Invoke_BuyIBPlane()
    {
        // By the time GetItem runs, couldBuyIBItem has already spent the currency. Label slots are
        // 0 for IBPlane, 1 for IBMoreHP and 2 for IBDash.
        if (couldBuyIBItem(GameLogicNew.ItemLogic.ItemType.IBPlane))
        {
            ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBPlane, 1, false);
            SurplusNumber[0].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBPlane));

            CollectInfoManager.instance.FinishBuyItem("IBPlane");
        }
        else
        {
        }

    }

    public void Invoke_BuyIBMoreHP()
    {
        if (couldBuyIBItem(GameLogicNew.ItemLogic.ItemType.IBMoreHP))
        {
            ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBMoreHP, 1, false);
            SurplusNumber[1].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBMoreHP));
            CollectInfoManager.instance.FinishBuyItem("IBMoreHP");
        }
        else
        {
        }

    }

    public void Invoke_BuyIBDash()
    {
        if (couldBuyIBItem(GameLogicNew.ItemLogic.ItemType.IBDash))
        {
            ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBDash, 1, false);
            SurplusNumber[2].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBDash));
            CollectInfoManager.instance.FinishBuyItem("IBDash");
        }
        else
        {
        }
    }

    /// <summary>
    /// Spends the currency as a side effect when it returns true; on false (a full stock or too
    /// little currency) nothing is spent and only the button sound plays.
    /// </summary>
    private bool couldBuyIBItem(int _itemType, int _itemNum = 1)
    {
        if (!ItemClassManager.m_pIns.CouldGetItem(_itemType, _itemNum))
        {
            SoundController.m_pIns.PlaySoundByName("Button");

            return false;
        }
        CurrencyTypeValuePair[] tempCurrencyNeed = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_itemType, _itemNum);
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(tempCurrencyNeed))
        {
            MyDebug.LogError("Currency Not Enough To Buy " + _itemNum + " Item(s)");

            SoundController.m_pIns.PlaySoundByName("Button");

            return false;
        }
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(tempCurrencyNeed);

        SoundController.m_pIns.PlaySoundByName("GetProp");

        return true;
    }
    #endregion

    /// <summary>
    /// Refreshes each shop entry's price, text and stock, then the magic box settings.
    /// </summary>
    public void InitShow()
    {
        IBMoreHPInShop.Init();
        IBDashInShop.Init();
        IBPlaneInShop.Init();

        MagicBoxManager.m_pIns.ShowSetting();
    }

    #region StatisticsItem
    public UILabel TotalCoinsTxt;
    public UILabel TotalGemsTxt;
    /// <summary>
    /// Each call adds another handler pair to the two events, and handlers from earlier calls stay
    /// subscribed.
    /// </summary>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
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

    /// <summary>
    /// Unlike InitPanelLogic.OpenShopPanel, this does not register the powerups panel first.
    /// ITEMBEGIN_PANEL is pushed as the return target.
    /// </summary>
    public void Invoke_AddCoin()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.ITEMBEGIN_PANEL);

        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
    }

    public void Invoke_AddCandy()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.ITEMBEGIN_PANEL);

        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
    }
    #endregion

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    public void Invoke_StartQinZi()
    {
        QinZiPanelLogic.m_pIns.Invoke_StartQinZi();
    }


    public void Invoke_PreAnswerStart()
    {
        MagicBoxManager.m_pIns.PreAnswerStart();
    }
}
