/*
 * Drives one shop row for an upgradeable item, showing its upgrade cost per currency, its current
 * and maximum level, and handling its upgrade button. Invoke_UpgradeItem first applies the
 * forced-restart and tutorial gates, then couldUpgradeItem checks currency and level and spends
 * the currency. Only then does ItemClassManager raise the level, after which the row is refreshed
 * and an effect is shown. WhetherCouldUpgradeItem is a separate check with no spending that sets
 * the "can upgrade" marker and increments a shared counter.
 */
using UnityEngine;
using GameLogicNew;

public class UpgradeItemInShop : ItemInShopBase 
{
    public UILabel CurLevel;
    public UILabel MaxLevel;
    public GameObject CouldUpgradeObj;
    public override void Init()
    {
        updateInfo();
        MaxLevel.SetText(ItemClassManager.m_pIns.GetMaxLevel(CurItemType));
    }
    private void updateInfo()
    {
        CurrencyTypeValuePair[] curCurrency = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(CurItemType);
        
        for (int i = 0; i < curCurrency.Length; i ++)
        {
            // The currency type value indexes the icon and value lists. A cost of zero or less
            // hides the icon and blanks its text.
            int curIndex = (int)(curCurrency[i].CurrencyType);
            if (curCurrency[i].CurrencyValue <= 0)
            {
                CurrencyIconLst[curIndex].enabled = false;
                CurrencyValueLst[curIndex].SetText(string.Empty);
            }
            else
            {
                CurrencyIconLst[curIndex].enabled = true;
                CurrencyValueLst[curIndex].SetText(curCurrency[i].CurrencyValue);
            }
        }
        ItemName.SetText(ItemClassManager.m_pIns.GetItemName(CurItemType));
        ItemDesc.SetText(ItemClassManager.m_pIns.GetItemDesc(CurItemType));
        CurLevel.SetText(ItemClassManager.m_pIns.GetCurLevel(CurItemType));
        // At maximum level the button and cost are hidden and the full-level marker is shown;
        // nothing here shows them again.
        if (ItemClassManager.m_pIns.IsMaxLevel(CurItemType))
        {
            ButtonObj.SetActive(false);
            CurrencyObj.SetActive(false);
            FullLevelObj.SetActive(true);
        }
    }

    void showUpgradeEff()
    {
        GameObject _effObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_POWERUP);
        _effObj.transform.parent = ItemName.gameObject.transform;
        // Places the effect 120 units left and 24 units below the name label; it is destroyed
        // after 0.7 seconds.
        _effObj.transform.localPosition = new Vector3(-12 * 10, -24, 0);
        GameObject.Destroy(_effObj, 0.7f);
    }
    public virtual bool Invoke_UpgradeItem()
    {
        // Every upgrade is refused while a forced restart is pending.
        if (FinishPanelLogic.m_pIns.IsForceRestart)
        {
            return false;
        }
        if (Singleton<PowerupLogic>.Instance.IsForcePowerup)
        {
            // During the forced tutorial, the first accepted click must be ICPPlane, which moves
            // the finger prompt and clears IsFirst. After that, only ICPMagnet is accepted, which
            // ends forced mode and triggers a restart. Any other item returns false. Both accepted
            // cases fall through to the normal upgrade.
            if (Singleton<PowerupLogic>.Instance.IsFirst && CurItemType == ItemLogic.ItemType.ICPPlane)
            {
                TutorialDialogManager.m_pIns.ForceClick(new Vector3(160, 806, 0), "FingerAnim");
                Singleton<PowerupLogic>.Instance.IsFirst = false;
            }
            else if (!Singleton<PowerupLogic>.Instance.IsFirst && CurItemType == ItemLogic.ItemType.ICPMagnet)
            {
                TutorialDialogManager.m_pIns.ResetForceClick();
                Singleton<PowerupLogic>.Instance.IsForcePowerup = false;
                FinishPanelLogic.m_pIns.ForceRestart();
            }
            else
            {
                return false; 
            }
        }
        // couldUpgradeItem spends currency when it succeeds, so it must be called exactly once per
        // upgrade.
        if (couldUpgradeItem(CurItemType))
        {
            ItemClassManager.m_pIns.UpgradeItem(CurItemType);
            updateInfo();
            SoundController.m_pIns.PlaySoundByName("LevelUp");
            PowerupsPanelLogic.m_pIns.CouldUpgradeItemNumber();
            if (CurItemType == ItemLogic.ItemType.ICPLottery)
            {
                // Upgrading ICPLottery also upgrades the lottery's running data.
                LotteryManager.m_pIns.LRunningData.Upgrade();
            }
            showUpgradeEff();
            return true;
        }
        return false;
    }

    bool couldUpgradeItem(int _itemType)
    {
        CurrencyTypeValuePair[] cNeed4Upgrade = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(_itemType);
        // Currency is checked before level, so an item at maximum level without enough currency
        // logs the currency message.
        if (!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, cNeed4Upgrade))
        {
            MyDebug.LogError("Currency Not Enough To Upgrade Item: " + ItemLogic.ItemType.GetNameByType(_itemType));
            return false;
        }
        if (ItemClassManager.m_pIns.IsMaxLevel(_itemType))
        {
            MyDebug.LogError(ItemLogic.ItemType.GetNameByType(_itemType) + " has been Max Level!!");
            return false;
        }
        // Currency is deducted here, before UpgradeItem runs, so a true result means the upgrade
        // is already paid.
        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, cNeed4Upgrade); 
        return true;
    }
    public bool WhetherCouldUpgradeItem()
    {
        if (ItemClassManager.m_pIns.IsMaxLevel(CurItemType))
        {
            CouldUpgradeObj.SetActive(false);
            return false;
        }
        CurrencyTypeValuePair[] cNeed = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(CurItemType);
        if (!ExMethod.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap, cNeed))
        {
            CouldUpgradeObj.SetActive(false);
            return false;
        }
        else
        {
            CouldUpgradeObj.SetActive(true);
            // Incremented on each call that returns true, with no reset in this class, so a caller
            // counting across rows must clear the counter first.
            Singleton<PowerupLogic>.Instance.CouldUpgradeItemNumbers++;
            return true;
        }
    }
}
