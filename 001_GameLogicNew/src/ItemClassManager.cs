using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using GameLogicNew.ItemLogic;

/// <summary>
/// Item type -> level -> ItemInfoAdvance, read from Resources/XML/Items: one Item element per
/// item (Type, Name, Desc, MC) holding one Level element per level (LV, EV, PP, UC).
/// </summary>
public class ItemConfig
{
    public IDictionary<int, IDictionary<int, ItemInfoAdvance>> ItemConfigMap;

    public ItemConfig()
    {
        loadXmlInfo();
    }

    private void loadXmlInfo()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("XML/Items");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(textAsset.text);

        ItemConfigMap = new Dictionary<int, IDictionary<int, ItemInfoAdvance>>();
        XmlNodeList itemLst = xmlDoc.SelectNodes("Items/Item");
        for (int i = 0; i < itemLst.Count; i++)
        {
            XmlElement itemEle = (XmlElement)itemLst[i];
            int itemType = ItemType.GetTypeByName(itemEle.GetAttributeValue("Type", string.Empty));
            IDictionary<int, ItemInfoAdvance> levelMap = new Dictionary<int, ItemInfoAdvance>();
            XmlNodeList levelLst = itemEle.SelectNodes("Level");
            for (int j = 0; j < levelLst.Count; j++)
            {
                XmlElement levelEle = (XmlElement)levelLst[j];
                ItemInfoAdvance info = new ItemInfoAdvance(itemEle.GetAttributeValue("Name", string.Empty),
                    itemEle.GetAttributeValue("Desc", string.Empty),
                    itemEle.GetAttributeValue("MC", "0"),
                    levelEle.GetAttributeValue("LV", string.Empty),
                    levelEle.GetAttributeValue("EV", "0"),
                    levelEle.GetAttributeValue("PP", string.Empty),
                    levelEle.GetAttributeValue("UC", string.Empty));
                levelMap.Add(info.Level, info);
            }
            ItemConfigMap.Add(itemType, levelMap);
        }

        Resources.UnloadAsset(textAsset);
    }
}

/// <summary>
/// The player's level and stock of every configured item, each value saved at once under
/// "ItemLevel_" or "ItemCount_" plus the item name. Levels start at 1, stocks at 0.
/// </summary>
public class ItemRunningData
{
    private ItemConfig config;

    public IDictionary<int, Int> ItemTypeLevelMap { get; private set; }

    public IDictionary<int, Int> ItemTypeCountMap { get; private set; }

    public ItemRunningData(ItemConfig _config)
    {
        config = _config;
        ItemTypeLevelMap = new Dictionary<int, Int>();
        ItemTypeCountMap = new Dictionary<int, Int>();
        foreach (int itemType in config.ItemConfigMap.Keys)
        {
            string itemName = ItemType.GetNameByType(itemType);
            ItemTypeLevelMap.Add(itemType, LocalInfoLogic.m_pIns.GetInt("ItemLevel_" + itemName, 1));
            ItemTypeCountMap.Add(itemType, LocalInfoLogic.m_pIns.GetInt("ItemCount_" + itemName, 0));
        }
    }

    public int GetItemSurplusNumber(int _itemType)
    {
        return (int)ItemTypeCountMap[_itemType];
    }

    /// <summary>
    /// Adds _count to the stock while it stays within the item's MaxCount; past it, _forceFlag
    /// fills the stock to MaxCount and succeeds, otherwise nothing changes and false comes back.
    /// </summary>
    public bool GetItem(string _itemName, int _count, bool _forceFlag)
    {
        return GetItem(ItemType.GetTypeByName(_itemName), _count, _forceFlag);
    }

    public bool GetItem(int _itemType, int _count, bool _forceFlag)
    {
        int maxCount = GetMaxCount(_itemType);
        int curCount = (int)ItemTypeCountMap[_itemType] + _count;
        if (curCount > maxCount)
        {
            if (!_forceFlag)
            {
                return false;
            }
            curCount = maxCount;
        }
        setCount(_itemType, curCount);
        return true;
    }

    /// <summary>
    /// How many of the item can be held: MaxCount, the same on every level.
    /// </summary>
    public int GetMaxCount(int _itemType)
    {
        return config.ItemConfigMap[_itemType][1].MaxCount;
    }

    /// <summary>
    /// Takes one from the stock; false when there is none.
    /// </summary>
    public bool UseItem(int _itemType)
    {
        int curCount = GetItemSurplusNumber(_itemType);
        if (curCount <= 0)
        {
            return false;
        }
        setCount(_itemType, curCount - 1);
        return true;
    }

    public void UpgradeItem(int _itemType)
    {
        int curLevel = (int)ItemTypeLevelMap[_itemType] + 1;
        ItemTypeLevelMap[_itemType] = curLevel;
        LocalInfoLogic.m_pIns.SetInt("ItemLevel_" + ItemType.GetNameByType(_itemType), curLevel);
    }

    private void setCount(int _itemType, int _count)
    {
        ItemTypeCountMap[_itemType] = _count;
        LocalInfoLogic.m_pIns.SetInt("ItemCount_" + ItemType.GetNameByType(_itemType), _count);
    }
}

/// <summary>
/// 道具管理 配置(名称 描述 价格 效果值 等级上限)与存档(等级 数量)
/// </summary>
public class ItemClassManager
{
    private static ItemClassManager _pIns = null;

    public static ItemClassManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new ItemClassManager();
            }
            return _pIns;
        }
    }

    private ItemClassManager()
    {
        ItemConfigObj = new ItemConfig();
        ItemRunningObj = new ItemRunningData(ItemConfigObj);
    }

    public ItemConfig ItemConfigObj { get; private set; }

    public ItemRunningData ItemRunningObj { get; private set; }

    private ItemInfoAdvance getCurInfo(int _itemType)
    {
        return ItemConfigObj.ItemConfigMap[_itemType][GetCurLevel(_itemType)];
    }

    public int GetCurLevel(int _itemType)
    {
        return (int)ItemRunningObj.ItemTypeLevelMap[_itemType];
    }

    public int GetMaxLevel(int _itemType)
    {
        return ItemConfigObj.ItemConfigMap[_itemType].Count;
    }

    public bool IsMaxLevel(int _itemType)
    {
        return GetCurLevel(_itemType) >= GetMaxLevel(_itemType);
    }

    public string GetItemName(int _itemType)
    {
        return getCurInfo(_itemType).Name;
    }

    /// <summary>
    /// The description with every "X" replaced by the effect value of the current level.
    /// </summary>
    public string GetItemDesc(int _itemType)
    {
        ItemInfoAdvance info = getCurInfo(_itemType);
        return info.Desc.Replace("X", info.EffectValue.ToString());
    }

    /// <summary>
    /// The price of _itemNum items at the current level.
    /// </summary>
    public CurrencyTypeValuePair[] GetCurrencyNeed4Purchase(int _itemType, int _itemNum = 1)
    {
        return CurrencyTypeValuePair.GetCurrencyNeed4Purchase(getCurInfo(_itemType).PurchaseNeed, _itemNum);
    }

    /// <summary>
    /// The price of the next level, read from the current level's row (zero on the last level).
    /// </summary>
    public CurrencyTypeValuePair[] GetCurrencyNeed4Upgrade(int _itemType)
    {
        return getCurInfo(_itemType).UpgradeNeed;
    }

    public void UpgradeItem(int _itemType)
    {
        ItemRunningObj.UpgradeItem(_itemType);
    }

    public bool GetItem(int _itemType, int _count = 1, bool _forceFlag = false)
    {
        return ItemRunningObj.GetItem(_itemType, _count, _forceFlag);
    }

    /// <summary>
    /// Whether GetItem without _forceFlag takes _count more: the stock stays within the item's MaxCount.
    /// </summary>
    public bool CouldGetItem(int _itemType, int _count = 1)
    {
        return GetItemSurplusNumber(_itemType) + _count <= ItemRunningObj.GetMaxCount(_itemType);
    }

    public int GetItemSurplusNumber(int _itemType)
    {
        return ItemRunningObj.GetItemSurplusNumber(_itemType);
    }

    public bool UseItem(int _itemType)
    {
        return ItemRunningObj.UseItem(_itemType);
    }
}
