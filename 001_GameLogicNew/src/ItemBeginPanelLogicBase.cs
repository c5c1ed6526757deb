/*
 * Runs shop entries for items. ItemInShopBase fills the price icons and labels, name and
 * description for CurItemType from ItemClassManager, and couldBuyIPItem checks and spends.
 * BeginItemInShop buys one item and shows the stock count. ItemInMainPanelShop buys and uses items
 * during a run, and its ProgressCntrol pc tracks the running effect. While that effect is
 * unfinished, a new use is refused.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ItemInShopBase : MonoBehaviour
{
    public int CurItemType;

    public CurrencyTypeValuePair[] CurrencyNeed;

    public List<UISprite> CurrencyIconLst;
    public List<UILabel> CurrencyValueLst;

    public UILabel ItemName;

    public UILabel ItemDesc;

    public GameObject ButtonObj;

    public GameObject CurrencyObj;

    public GameObject FullLevelObj;

    /// <summary>
    /// The icon and value lists are indexed by each currency type's int value, so they need an
    /// entry at every value that appears. A price of 50 shows "X50". A price at or below 0 after
    /// the int cast hides the icon and blanks the label.
    /// </summary>
    virtual public void Init()
    {
        CurrencyNeed = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(CurItemType);

        for (int i = 0; i < CurrencyNeed.Length; i++)
        {
            int CurCurrencyType = (int)CurrencyNeed[i].CurrencyType;

            if ((int)CurrencyNeed[i].CurrencyValue <= 0)
            {
                CurrencyIconLst[CurCurrencyType].enabled = false;
                CurrencyValueLst[CurCurrencyType].SetText(string.Empty);
            }
            else
            {
                CurrencyIconLst[CurCurrencyType].enabled = true;
                CurrencyValueLst[CurCurrencyType].SetText("X" + CurrencyNeed[i].CurrencyValue);
            }
        }
        ItemName.SetText(ItemClassManager.m_pIns.GetItemName(CurItemType));
        ItemDesc.SetText(ItemClassManager.m_pIns.GetItemDesc(CurItemType));
    }
    /// <summary>
    /// Checks the stock's room and the price and spends it in one step, so the later GetItem
    /// takes the items.
    /// </summary>
    virtual protected bool couldBuyIPItem(int _itemType, int _itemNum = 1)
    {
        // The price is computed first. The stock room and the balance must both pass before
        // anything is spent.
        CurrencyTypeValuePair[] tempCurrencyNeed = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_itemType, _itemNum);
        if (!ItemClassManager.m_pIns.CouldGetItem(_itemType, _itemNum) || !GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(tempCurrencyNeed))
        {
            return false;
        }
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(tempCurrencyNeed);

        return true;
    }
}

public class BeginItemInShop : ItemInShopBase
{

    public UILabel SurplusNumber;
    public override void Init()
    {
        base.Init();

        // Stock is shown only when Init runs; a purchase here does not refresh the label.
        SurplusNumber.SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType));
    }

    virtual public void Invoke_BuyBeginItem()
    {
        if (couldBuyIPItem(CurItemType))
        {
            bool tempSuccess = ItemClassManager.m_pIns.GetItem(CurItemType);

            if (!tempSuccess)
                MyDebug.LogError("Item count has been Max!!");
        }
    }
}

public class ItemInMainPanelShop : ItemInShopBase
{
    ProgressCntrol pc;
    public override void Init()
    {
        base.Init();
    }
    /// <summary>
    /// Returns the current stock whether or not the purchase succeeded.
    /// </summary>
    virtual public int Invoke_BuyBeginItem()
    {
        if (couldBuyIPItem(CurItemType))
        {
            bool tempSuccess = ItemClassManager.m_pIns.GetItem(CurItemType);

            if (!tempSuccess)
                MyDebug.LogError("Item count has been Max!!");
        }

        int tempSurplusNumber = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);

        return tempSurplusNumber;
    }

    /// <summary>
    /// Adds the success sound to the base check; a failed purchase stays silent.
    /// </summary>
    protected override bool couldBuyIPItem(int _itemType, int _itemNum = 1)
    {
        bool tempSuccess = base.couldBuyIPItem(_itemType, _itemNum);

        if (tempSuccess)
        {
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }

        return tempSuccess;
    }
    /// <summary>
    /// Returns -1 only when no effect is running and UseItem fails.
    /// </summary>
    virtual public int Invoke_UseBeginItem()
    {
        int tempSurplusNumber = -1;
        // While an effect is still running, returns the stock without using an item. Otherwise any
        // finished effect is closed first.
        if (pc != null && !pc.IsFinish())
        {
            tempSurplusNumber = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);
            return tempSurplusNumber;
        }
        else
        {
            ResetEffectProgress();
        }
        if (RoleRunLogic.m_pIns.UseItem(CurItemType))
        {
            string tempTrackName = string.Empty;
            // Item types outside these three are reported with an empty track name.
            if (CurItemType == GameLogicNew.ItemLogic.ItemType.IPDash)
            {
                tempTrackName = "IPDash";
            }
            else if (CurItemType == GameLogicNew.ItemLogic.ItemType.IPHealHP)
            {
                tempTrackName = "IPHealHP";
            }
            else if (CurItemType == GameLogicNew.ItemLogic.ItemType.IPShield)
            {
                tempTrackName = "IPShield";
            }

            CollectInfoManager.instance.FinishUseItem(tempTrackName);
            
            tempSurplusNumber = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);

            // The new effect's strength is the configured EffectValue at the item's current level.
            int tempCurItemTypeLevel = (int)ItemClassManager.m_pIns.ItemRunningObj.ItemTypeLevelMap[CurItemType];
            GameLogicNew.ItemLogic.ItemInfoAdvance tempCurItemInfo =
                 (GameLogicNew.ItemLogic.ItemInfoAdvance)ItemClassManager.m_pIns.ItemConfigObj.ItemConfigMap[CurItemType][tempCurItemTypeLevel];

            pc = new ProgressCntrol(CurItemType, tempCurItemInfo.EffectValue);
        }

        return tempSurplusNumber;
    }
    public void ResetEffectProgress()
    {
        if (pc != null)
        {
            pc.Finish();
            pc = null;
        }
    }
    public void CallUpdate()
    {
        if (pc != null)
        {
            pc.Update(0);
        }
    }
    /// <summary>
    /// Requires an effect started by a successful use and not yet reset; otherwise pc is null.
    /// IsFinish has the same requirement.
    /// </summary>
    public virtual void AddCondition(float _deltaCondition)
    {
        pc.AddCondition(_deltaCondition);
    }
    public virtual bool IsFinish()
    {
        return pc.IsEnd();
    }
}
