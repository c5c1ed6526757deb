/*
 * Builds the suit table from the XML/Suit text asset in Resources. The attributes of each
 * Suits/Suit element become one SuitInfo, stored under the key "roleType_suitNumber", e.g. "3_2"
 * for role 3's suit 2. The asset is unloaded once parsing ends. Loading runs in the constructor,
 * so creating a SuitConfig fills SuitConfigInfoMap.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class SuitConfig
{
    public IDictionary<string, SuitInfo> SuitConfigInfoMap;
    public SuitConfig()
    {
        loadXmlInfo();
    }

    void loadXmlInfo()
    {
        TextAsset textAsset = Resources.Load("XML/Suit") as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external entities or DTDs that the XML refers to are not fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(textAsset.text);

        SuitConfigInfoMap = new Dictionary<string, SuitInfo>();
        XmlNodeList nodeList = xmlDoc.SelectNodes("Suits/Suit");
        XmlElement eachXmlEle = null;
        for (int i = 0; i < nodeList.Count; ++i)
        {
            eachXmlEle = (XmlElement)nodeList[i];

            // Each attribute is read with string.Empty passed as the fallback.
            SuitInfo sInfo = new SuitInfo(
                eachXmlEle.GetAttributeValue("RT", string.Empty),
                eachXmlEle.GetAttributeValue("NA", string.Empty),
                eachXmlEle.GetAttributeValue("SN", string.Empty),
                eachXmlEle.GetAttributeValue("GC", string.Empty),
                eachXmlEle.GetAttributeValue("LN", string.Empty),
                eachXmlEle.GetAttributeValue("CN", string.Empty),
                eachXmlEle.GetAttributeValue("SPS", string.Empty),
                eachXmlEle.GetAttributeValue("MN", string.Empty));

            // Dictionary.Add throws ArgumentException if two elements have the same role and suit
            // number.
            SuitConfigInfoMap.Add(sInfo.RoleType + "_" + sInfo.SuitNumber, sInfo);
        }

        Resources.UnloadAsset(textAsset);
    }
}
