/*
 * Loads the study item config once, on the first read of m_pIns, into a map keyed by each item's
 * parsed type; later lookups read only that map.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// 学习物品配置: one SI element per StudyItemType in Resources/XML/StudyItems, with attributes
/// Type (the StudyItemType name) and Buff ("BuffType:value;...", empty for none).
/// </summary>
public class SIInfoManager
{
    private static SIInfoManager _pIns = null;

    public static SIInfoManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new SIInfoManager();
            }
            return _pIns;
        }
    }

    private IDictionary<StudyItemType, StudyItemBase> studyItemConfigMap;

    private SIInfoManager()
    {
        loadXmlInfo();
    }

    public StudyItemBase GetStudyItemConfigInfo(StudyItemType _type)
    {
        // A type with no SI element throws KeyNotFoundException here.
        return studyItemConfigMap[_type];
    }

    private void loadXmlInfo()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("XML/StudyItems");
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, the parser fetches no external DTDs or entities.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(textAsset.text);

        studyItemConfigMap = new Dictionary<StudyItemType, StudyItemBase>();
        XmlNodeList nodeLst = xmlDoc.SelectNodes("StudyItems/SI");
        for (int i = 0; i < nodeLst.Count; i++)
        {
            XmlElement curEle = (XmlElement)nodeLst[i];
            StudyItemBase info = new StudyItemBase(curEle.GetAttributeValue("Type", string.Empty),
                curEle.GetAttributeValue("Buff", string.Empty));
            // Two SI elements of the same type make Dictionary.Add throw, which stops the load.
            studyItemConfigMap.Add(info.SIType, info);
        }

        // The text asset is released once parsed; only the map is kept.
        Resources.UnloadAsset(textAsset);
    }
}
