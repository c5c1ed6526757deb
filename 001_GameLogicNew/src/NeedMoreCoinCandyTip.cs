/*
 * Tells the player they lack coins or candy and offers the smallest matching shop pack.
 * ShowNeedMoreCoinCandy picks a PayType range by currency, and logic() chooses an item and caches
 * its amount, price and PayType. The labels are then filled and the popup is shown. The YES button
 * buys whatever PayType was cached by the most recent show.
 */
using UnityEngine;

public class NeedMoreCoinCandyTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;
    public TweenScale NeedMoreCoinCandyTween;

    public GameObject[] CoinOrCandy;
    public GameObject DesObj;
    public UILabel NeedNumber;
    public UILabel text_Tips;
    public UILabel text_Money;

    //逻辑变量
    int costNum;
    float costPrice;
    PayType curBuyIndex;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        
        if (_state == true)
        {
            NeedMoreCoinCandyTween.PlayForward();
        }
    }

    /// <summary>
    /// Walks PayType values from _dwonLimit to _upperLimit and stops at the first shop item whose
    /// Value covers _curCost. For example, if those items held 100, 500 and 1000 and the cost were
    /// 300, the second is chosen. If none covers it, the loop ends past the upper bound and the
    /// fallback is Item16 for gold or Item17 otherwise.
    /// </summary>
    void logic(int _curCost, PayType _dwonLimit, PayType _upperLimit, CURRENCY_TYPE _type)
    {
        int i = (int)_dwonLimit;
        for (; i <= (int)_upperLimit; ++i)
        {
            if (_curCost <= PayManager.m_pIns.ShopItemMap[(PayType)i].Value)
                break;
        }
        PayType resultType;
        if (i > (int)_upperLimit)
            resultType = (_type == CURRENCY_TYPE.GOLD ? PayType.Item16 : PayType.Item17);
        else
            resultType = (PayType)i;
        costNum = PayManager.m_pIns.ShopItemMap[resultType].Value;
        curBuyIndex = resultType;
        // The price comes from PGIAPManager's payInfo for the same PayType, so both maps need an
        // entry for every PayType in the range and for the fallbacks.
        costPrice = (float)PGIAPManager.sharedInstance.payInfo[resultType].cash;
    }

    public void ShowNeedMoreCoinCandy(CURRENCY_TYPE _type, int _curCost)
    {
        switch (_type)
        {
            case CURRENCY_TYPE.GOLD:
                DesObj.transform.localPosition = new Vector3(-88.90381f, 17.99927f, 0);
                logic(_curCost, PayType.Item6, PayType.Item8, _type);
                CoinOrCandy[0].SetActive(true);
                CoinOrCandy[1].SetActive(false);
                text_Tips.SetText("好可惜，金币不够了……");
                break;
            case CURRENCY_TYPE.GEM:
            // Any currency other than GOLD takes this candy branch, including values not listed.
            default:
                DesObj.transform.localPosition = new Vector3(-75.77515f, 17.99927f, 0);
                logic(_curCost, PayType.Item9, PayType.Item11, _type);
                CoinOrCandy[0].SetActive(false);
                CoinOrCandy[1].SetActive(true);
                text_Tips.SetText("好可惜，棒棒糖不够了……");
                break;
        }
        // The price is shown with two decimals; 6 becomes "￥6.00".
        text_Money.SetText("￥" + costPrice.ToString("f2"));
        NeedNumber.SetText(costNum);
        gameObject.SetActive(true);
        NeedMoreCoinCandyTween.PlayForward();
    }

    public void Invoke_GetMoreCoinCandyYES()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
        // Buys the PayType cached by the last ShowNeedMoreCoinCandy. It is only meaningful after a
        // show.
        PayManager.m_pIns.callPluginPurchase(curBuyIndex);
    }

    public void Invoke_GetMoreCoinCandyNO()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
