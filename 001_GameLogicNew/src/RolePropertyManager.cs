using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// The heroes: their config, read once from Resources/XML/Heros (one Hero element per hero with
/// attributes RT, NA, ST, UN, ML, holding one Property element per property with PT, LV, UPN), and
/// one HeroInfoBase per hero.
/// </summary>
public class RolePropertyManager
{
    private static RolePropertyManager _pIns = null;

    public static RolePropertyManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new RolePropertyManager();
            }
            return _pIns;
        }
    }

    private IDictionary<int, HeroConfigInfo> configInfoMap;
    private IDictionary<int, HeroInfoBase> heroInfoMap = new Dictionary<int, HeroInfoBase>();

    private RolePropertyManager()
    {
        loadXmlInfo();
    }

    private void loadXmlInfo()
    {
        TextAsset configInfoText = (TextAsset)Resources.Load("XML/Heros");
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.LoadXml(configInfoText.text);

        configInfoMap = new Dictionary<int, HeroConfigInfo>();
        XmlNodeList heroLst = xmldoc.SelectNodes("Heros/Hero");
        for (int i = 0; i < heroLst.Count; i++)
        {
            XmlElement heroEle = (XmlElement)heroLst[i];
            HeroConfigInfo info = new HeroConfigInfo(heroEle.GetAttributeValue("RT"),
                heroEle.GetAttributeValue("NA"),
                heroEle.GetAttributeValue("ST"),
                heroEle.GetAttributeValue("UN"),
                heroEle.GetAttributeValue("ML"));
            XmlNodeList propertyLst = heroEle.SelectNodes("Property");
            for (int j = 0; j < propertyLst.Count; j++)
            {
                XmlElement propertyEle = (XmlElement)propertyLst[j];
                info.AddProperty(RolePropertyType.GetTypeByName(propertyEle.GetAttributeValue("PT")),
                    propertyEle.GetAttributeValue("LV"),
                    propertyEle.GetAttributeValue("UPN"));
            }
            configInfoMap.Add(info.ThisRoleType, info);
        }

        Resources.UnloadAsset(configInfoText);
    }

    /// <summary>
    /// Made on the first call for a hero; later calls return the same object.
    /// </summary>
    public HeroInfoBase GetHeloInfoBase(int _heroType)
    {
        if (!heroInfoMap.ContainsKey(_heroType))
        {
            heroInfoMap.Add(_heroType, new HeroInfoBase(configInfoMap[_heroType]));
        }
        return heroInfoMap[_heroType];
    }

    /// <summary>
    /// property -> its value at the hero's current level of that property.
    /// </summary>
    public IDictionary<int, float> GetHeroPropertyLevelMap(int _heroType)
    {
        HeroInfoBase heroInfo = GetHeloInfoBase(_heroType);
        IDictionary<int, float> result = new Dictionary<int, float>();
        foreach (int propertyType in heroInfo.RoleConfigInfoObj.PropertyValueMap.Keys)
        {
            result.Add(propertyType, heroInfo.RoleConfigInfoObj.GetPropertyValue(propertyType,
                heroInfo.RoleRunningInfoObj.GetPropertyCurLevel(propertyType)));
        }
        return result;
    }

    public string GetRoleName(int _heroType)
    {
        return configInfoMap[_heroType].CurRoleName;
    }
}
