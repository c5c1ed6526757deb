using System.Collections.Generic;

/// <summary>
/// One hero's saved progress: its state (not owned, owned, equipped) and the level of each of its
/// properties, each change saved at once under "Role{type}State" and "Role{type}Property{p}Level".
/// </summary>
public class RoleRunningInfoBase
{
    private int roleType;
    private IDictionary<int, int> propertyLevelMap;

    public RoleRunningInfoBase(int _roleType, ICollection<int> _propertyTypes)
    {
        roleType = _roleType;
        // A hero never saved is not owned yet (HeroState.NotBought).
        HeroState = (HERO_STATE)LocalInfoLogic.m_pIns.GetInt("Role" + roleType + "State", (int)HERO_STATE.LOCK);
        propertyLevelMap = new Dictionary<int, int>();
        foreach (int propertyType in _propertyTypes)
        {
            propertyLevelMap.Add(propertyType, LocalInfoLogic.m_pIns.GetInt(getPropertyKey(propertyType), 1));
        }
    }

    public HERO_STATE HeroState { get; private set; }

    public void ChangeState(HERO_STATE _state)
    {
        HeroState = _state;
        LocalInfoLogic.m_pIns.SetInt("Role" + roleType + "State", (int)_state);
    }

    /// <summary>
    /// Levels start at 1.
    /// </summary>
    public int GetPropertyCurLevel(int _propertyType)
    {
        return propertyLevelMap[_propertyType];
    }

    /// <summary>
    /// One level up; the caller checks the max level and the price first.
    /// </summary>
    public void UpdateAndSaveProperty(int _propertyType)
    {
        setPropertyLevel(_propertyType, propertyLevelMap[_propertyType] + 1);
    }

    public void UpdateAndSavePropertyToFull(int _propertyType, int _maxLevel)
    {
        setPropertyLevel(_propertyType, _maxLevel);
    }

    private void setPropertyLevel(int _propertyType, int _level)
    {
        propertyLevelMap[_propertyType] = _level;
        LocalInfoLogic.m_pIns.SetInt(getPropertyKey(_propertyType), _level);
    }

    private string getPropertyKey(int _propertyType)
    {
        return "Role" + roleType + "Property" + _propertyType + "Level";
    }
}
