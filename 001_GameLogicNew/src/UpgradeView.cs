using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// Upgrade panel's hero part: name, level (the HP level, which is the hero's level), the price of
/// the next upgrade or the max-level mark, and the captain skill text for the level.
/// </summary>
public class UpgradeView : MonoBehaviour
{
    public UILabel HeroNameTxt;
    public UILabel HeroLevelTxt;
    public UILabel SkillDescTxt;
    public UISprite UpgradeCostIcon;
    public UILabel UpgradeCostTxt;
    public GameObject UpgradeBtn;
    public GameObject MaxLevelObj;

    public void ShowProInfo(int _heroType)
    {
        HeroConfigInfo heroConfigInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[_heroType].RoleConfigInfoObj;
        int curLevel = GameRunningData.m_pIns.GetPropertyAndSkillLevel(_heroType);
        HeroNameTxt.SetText(heroConfigInfo.CurRoleName);
        HeroLevelTxt.SetText("LV:" + curLevel);

        bool isMax = AchieveMaxLevel(_heroType);
        UpgradeBtn.SetActive(!isMax);
        MaxLevelObj.SetActive(isMax);
        if (!isMax)
        {
            CurrencyTypeValuePair need = heroConfigInfo.GetUpgradeNeedCurrency(curLevel, RolePropertyType.HP)[0];
            UpgradeCostIcon.spriteName = IconTool.GetIconName(need.CurrencyType);
            UpgradeCostTxt.SetText(need.CurrencyValue);
        }
    }

    /// <summary>
    /// Every "X" of the skill text becomes the skill's value at the hero's level.
    /// </summary>
    public void ShowSkillDescTxt(int _heroType)
    {
        HeroConfigInfo heroConfigInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[_heroType].RoleConfigInfoObj;
        SkillUnit skillData = SkillManager.m_pIns.SkillConfigObj.SkillMap[heroConfigInfo.SType];
        float skillDesValue = skillData.LevelEVMap[GameRunningData.m_pIns.GetPropertyAndSkillLevel(_heroType)];
        SkillDescTxt.SetText(skillData.SkillDesc.Replace("X", skillDesValue.ToString()));
    }

    public bool AchieveMaxLevel(int _heroType)
    {
        return GameRunningData.m_pIns.RoleLevelMax(_heroType);
    }
}
