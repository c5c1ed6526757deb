using System;
using System.Collections.Generic;

/// <summary>
/// The player's stock of one kind of study item (fruit, number, chip, lantern ...).
/// </summary>
public class CollectedItemInfo
{
    public CollectedItemInfo(int _itemCount)
    {
        this.ItemCount = _itemCount;
    }

    public Int ItemCount { get; set; }
}

/// <summary>
/// 物品收集: what this run has picked up (the RunningCollectionMap, kept like an opponent's
/// collection in PKItemCollectionManager) and the saved stock of every StudyItemType
/// (PersistantCollectionMap), each saved under "Collection_" plus the type name.
/// </summary>
public class ItemCollectionManager : GameLogicNew.PKItemCollectionManager
{
    public ItemCollectionManager()
    {
        PersistantCollectionMap = new Dictionary<StudyItemType, CollectedItemInfo>();
        foreach (StudyItemType itemType in Enum.GetValues(typeof(StudyItemType)))
        {
            PersistantCollectionMap.Add(itemType,
                new CollectedItemInfo(LocalInfoLogic.m_pIns.GetInt("Collection_" + itemType, 0)));
        }
    }

    public IDictionary<StudyItemType, CollectedItemInfo> PersistantCollectionMap { get; private set; }

    public IDictionary<StudyItemType, Int> RunningCollectionMap
    {
        get { return CollectionMap; }
    }

    /// <summary>
    /// Adds the run's pickups to the saved stock and starts the next run's collection empty.
    /// </summary>
    public void SumbitAndSave2Local()
    {
        foreach (var item in RunningCollectionMap)
        {
            GetItem(item.Key, (int)item.Value);
        }
        Reset();
    }

    /// <summary>
    /// Adds straight to the saved stock (rewards, purchases).
    /// </summary>
    public void GetItem(StudyItemType _itemType, int _count)
    {
        setCount(_itemType, (int)PersistantCollectionMap[_itemType].ItemCount + _count);
    }

    /// <summary>
    /// Spends from the saved stock; false, with nothing spent, when there are fewer than _count.
    /// </summary>
    public bool UseItem(StudyItemType _itemType, int _count)
    {
        if (!CanUnLockHeroByChips(_itemType, _count))
        {
            return false;
        }
        setCount(_itemType, (int)PersistantCollectionMap[_itemType].ItemCount - _count);
        return true;
    }

    public bool IsEnough(UnlockChipInfo _chipInfo)
    {
        return CanUnLockHeroByChips(_chipInfo.CType, _chipInfo.CCount);
    }

    public bool CanUnLockHeroByChips(StudyItemType _chipType, int _count)
    {
        return (int)PersistantCollectionMap[_chipType].ItemCount >= _count;
    }

    private void setCount(StudyItemType _itemType, int _count)
    {
        PersistantCollectionMap[_itemType].ItemCount = _count;
        LocalInfoLogic.m_pIns.SetInt("Collection_" + _itemType, _count);
    }
}
