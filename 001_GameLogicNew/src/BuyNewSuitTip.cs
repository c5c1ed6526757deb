/*
 * Purchase popup for a character suit, driven by the SuitCharacterPanel set through Init, which
 * must be called before the popup is shown or clicked. ShowBuyNewSuitPop fills in the suit name,
 * icon and effect, and picks the price and currency from the suit's cost list. It then shows
 * either the affordable view or a top-up offer priced by the panel's GetSuitPay. The buy button
 * hands the purchase back to the panel and hides the popup. Closing clears the panel's BuySuitIAP
 * flag and, if a suit preview was pending before a run, applies the suit and starts the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuyNewSuitTip : MonoBehaviour
{
    public GameObject BuySuitCandyNotEnoughObj;
    public GameObject BuySuitCandyEnoughObj;
    public UILabel SuitTxt;
    public UISprite SuitIcon;
    public UILabel SuitSpecialEff;
    public UILabel CandyNum;
    public UILabel BuySuitNeedCandyToBuy;
    public UILabel BuySuitNeedMoney;
    public UISprite BuySuitCurrencyIcon;

    private SuitCharacterPanel suitCharacterPanel;

    public UIButton BuyButton;

    private bool needExchange;



    public void Init(SuitCharacterPanel _suitCharacterPanel)
    {
        suitCharacterPanel = _suitCharacterPanel;
    }

    public void ShowBuyNewSuitPop(string _spriteName,string _roleName, SuitInfo _suitInfo,IDictionary<CURRENCY_TYPE,CurrencyTypeValuePair> _currencyInfoMap)
    {
        int _currencyNeed = 0;
        CURRENCY_TYPE _currencyType = CURRENCY_TYPE.GEM;

        SuitTxt.SetText(_roleName+"的"+_suitInfo.Name);
        SuitIcon.spriteName = _spriteName;
        SuitSpecialEff.SetText(_suitInfo.SpecialEffStr+"!");
        // Only the last cost entry survives the loop; a single entry of 300 gems gives a price of
        // 300 in GEM. An empty list leaves the price at 0 in GEM.
        for (int i = 0; i < _suitInfo.CurrencyNeed.Length; i++)
        {
            _currencyNeed = (int)_suitInfo.CurrencyNeed[i].CurrencyValue;
            _currencyType = _suitInfo.CurrencyNeed[i].CurrencyType;
        }
        CandyNum.SetText(_currencyNeed);  //need value
        // From here _currencyNeed is the shortfall, the price minus the player's balance: 300
        // needed with 120 held gives 180. The map must contain the chosen currency.
        _currencyNeed -= (int)(_currencyInfoMap[_currencyType].CurrencyValue);

        if (ExMethod.IsCurrencyEnoughNoPop(_currencyInfoMap, _suitInfo.CurrencyNeed))
        {
            BuySuitCandyNotEnoughObj.SetActive(false);
            BuySuitCandyEnoughObj.SetActive(true);
        }
        else
        {
            BuySuitCandyNotEnoughObj.SetActive(true);
            BuySuitCandyEnoughObj.SetActive(false);

            int lackValue = 0;
            int payValue = 0;

            // The top-up offer is looked up from the shortfall. CouldGetCandy is the amount named
            // in the prompt, NeedMoney is the price shown, and PayTypeNum is stored on the panel
            // as curBuyIndex2Suit.
            lackValue = suitCharacterPanel.GetSuitPay(_currencyType, _currencyNeed).CouldGetCandy;
            payValue = suitCharacterPanel.GetSuitPay(_currencyType, _currencyNeed).NeedMoney;
            suitCharacterPanel.curBuyIndex2Suit = suitCharacterPanel.GetSuitPay(_currencyType, _currencyNeed).PayTypeNum;

            // GEM gets the candy prompt and icon; any other currency is treated as gold.
            if (_currencyType==CURRENCY_TYPE.GEM)
            {
                BuySuitNeedCandyToBuy.SetText("棒棒糖不足，是否购买" + lackValue + "棒棒糖？");
                BuySuitCurrencyIcon.spriteName = "Icon_Candy";
                BuySuitCurrencyIcon.width = 27;
                BuySuitCurrencyIcon.height = 35;
            }
            else
            {
                BuySuitNeedCandyToBuy.SetText("金币不足，是否购买" + lackValue + "金币？");
                BuySuitCurrencyIcon.spriteName = "Icon_Gold";
                BuySuitCurrencyIcon.width = 26;
                BuySuitCurrencyIcon.height = 28;
            }

            
            // The ".00" suffix shows NeedMoney as a whole amount, so 6 reads as ￥6.00.
            BuySuitNeedMoney.SetText("仅需￥"+payValue+".00");
        }
        
        
        rebindOnClick(_currencyType);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Clearing before adding leaves exactly one handler on the button however often the popup is
    /// shown.
    /// </summary>
    private void rebindOnClick(CURRENCY_TYPE _currencyType)
    {
        BuyButton.onClick.Clear();
        BuyButton.onClick.Add(new EventDelegate(this, "Invoke_BuyNewSuitBtn"));
    }

    public void Invoke_BuyNewSuitBtn()
    {
        suitCharacterPanel.Invoke_BuyNewSuitBtn();
        gameObject.SetActive(false);
    }



    public void Invoke_CloseBuyNewSuitPop()
    {
        suitCharacterPanel.BuySuitIAP = false;
        if (CharacterPanelLogic.m_pIns.ShowCurSuitBeforeStartGame)
        {
            SuitPreviewLogic.m_pIns.Invoke_ChangeSuitBtn();
            CharacterPanelLogic.m_pIns.Invoke_StartGame();
        }
        gameObject.SetActive(false);
        
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }


}
