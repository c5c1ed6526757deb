using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// One hero's row of XML/Heros: name, captain skill, unlock price, and for each property its value
/// at every level (from 1 to the max level) and the price of each upgrade.
/// </summary>
public class HeroConfigInfo
{
    private int maxLevel;
    // property -> prices, the one at index i raises the property from level i + 1 to i + 2
    private IDictionary<int, CurrencyTypeValuePair[][]> upgradeNeedMap;

    public HeroConfigInfo(string _roleType, string _roleName, string _skillType, string _unlockNeedValue, string _maxLevel)
    {
        ThisRoleType = HeroType.GetTypeByName(_roleType);
        CurRoleName = _roleName;
        SType = _skillType.Convert2EnumType<SkillType>();
        UnlockNeedValue = _unlockNeedValue.Conver2CurrencyTypeValuePairArr();
        maxLevel = int.Parse(_maxLevel);
        PropertyValueMap = new Dictionary<int, float[]>();
        upgradeNeedMap = new Dictionary<int, CurrencyTypeValuePair[][]>();
    }

    public int ThisRoleType { get; private set; }
    public string CurRoleName { get; private set; }
    public SkillType SType { get; private set; }
    public CurrencyTypeValuePair[] UnlockNeedValue { get; private set; }
    /// <summary>
    /// property -> its value at each level, level 1 at index 0
    /// </summary>
    public IDictionary<int, float[]> PropertyValueMap { get; private set; }

    /// <summary>
    /// _levelValues: "v1;v2;..." one value per level; _upgradeNeeds: the price of each upgrade,
    /// "TYPE:value;..." pairs, the upgrades separated by '|'.
    /// </summary>
    public void AddProperty(int _propertyType, string _levelValues, string _upgradeNeeds)
    {
        string[] valueStrArr = _levelValues.Split(';');
        float[] values = new float[valueStrArr.Length];
        for (int i = 0; i < valueStrArr.Length; i++)
        {
            values[i] = float.Parse(valueStrArr[i], System.Globalization.CultureInfo.InvariantCulture);
        }
        string[] needStrArr = _upgradeNeeds.Split('|');
        CurrencyTypeValuePair[][] needs = new CurrencyTypeValuePair[needStrArr.Length][];
        for (int i = 0; i < needStrArr.Length; i++)
        {
            needs[i] = needStrArr[i].Conver2CurrencyTypeValuePairArr();
        }
        PropertyValueMap.Add(_propertyType, values);
        upgradeNeedMap.Add(_propertyType, needs);
    }

    public CurrencyTypeValuePair[] GetUnlockNeedCurrency()
    {
        return UnlockNeedValue;
    }

    public int GetMaxLevel()
    {
        return maxLevel;
    }

    /// <summary>
    /// The price of raising the property from _curLevel to _curLevel + 1.
    /// </summary>
    public CurrencyTypeValuePair[] GetUpgradeNeedCurrency(int _curLevel, int _propertyType)
    {
        return upgradeNeedMap[_propertyType][_curLevel - 1];
    }

    public float GetPropertyValue(int _propertyType, int _level)
    {
        return PropertyValueMap[_propertyType][_level - 1];
    }
}
