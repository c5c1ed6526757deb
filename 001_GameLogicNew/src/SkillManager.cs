using UnityEngine;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// SkillType -> SkillUnit, read from Resources/XML/Skills: one Skill element per skill with
/// attributes Type, Desc and EV (the effect values of levels 1, 2, ... separated by commas).
/// </summary>
public class SkillConfig
{
    public IDictionary<SkillType, SkillUnit> SkillMap;

    public SkillConfig()
    {
        loadXmlInfo();
    }

    private void loadXmlInfo()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("XML/Skills");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(textAsset.text);

        SkillMap = new Dictionary<SkillType, SkillUnit>();
        XmlNodeList nodeLst = xmlDoc.SelectNodes("Skills/Skill");
        for (int i = 0; i < nodeLst.Count; i++)
        {
            XmlElement curEle = (XmlElement)nodeLst[i];
            SkillUnit unit = new SkillUnit(curEle.GetAttributeValue("Type", string.Empty),
                curEle.GetAttributeValue("Desc", string.Empty),
                curEle.GetAttributeValue("EV", string.Empty));
            SkillMap.Add(unit.Type, unit);
        }

        Resources.UnloadAsset(textAsset);
    }
}

/// <summary>
/// 技能管理: the skill table, read on first use.
/// </summary>
public class SkillManager
{
    private static SkillManager _pIns = null;

    public static SkillManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new SkillManager();
            }
            return _pIns;
        }
    }

    private SkillManager()
    {
        SkillConfigObj = new SkillConfig();
    }

    public SkillConfig SkillConfigObj { get; private set; }
}
