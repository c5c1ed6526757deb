using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// Upgrade panel's property rows: the hero's HP and attack at its level, followed by their values
/// at the next level while it is below the max ("10→11").
/// </summary>
public class PropertyViewManager : MonoBehaviour
{
    public UILabel HPTxt;
    public UILabel AttackTxt;

    public void ShowProInfo(int _heroType)
    {
        HeroConfigInfo heroConfigInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[_heroType].RoleConfigInfoObj;
        int curLevel = GameRunningData.m_pIns.GetPropertyAndSkillLevel(_heroType);
        HPTxt.SetText(getValueStr(heroConfigInfo, RolePropertyType.HP, curLevel));
        AttackTxt.SetText(getValueStr(heroConfigInfo, RolePropertyType.Attack, curLevel));
    }

    string getValueStr(HeroConfigInfo _heroConfigInfo, int _propertyType, int _level)
    {
        string str = _heroConfigInfo.GetPropertyValue(_propertyType, _level).ToString();
        if (_level < _heroConfigInfo.GetMaxLevel())
        {
            str += "→" + _heroConfigInfo.GetPropertyValue(_propertyType, _level + 1);
        }
        return str;
    }
}
