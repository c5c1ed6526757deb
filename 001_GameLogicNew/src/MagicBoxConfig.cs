using UnityEngine;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// One level of a magic box: EV in hundredths (25 gives 0.25), the price of the next level
/// (UCArr) and the price of answering a question for the box when no free try is left (PPArr).
/// </summary>
public class MagicBoxLevelInfo
{
    public MagicBoxLevelInfo(string _ev, string _ucStr, string _ppStr)
    {
        this.EV = int.Parse(_ev);
        this.UCArr = _ucStr.Conver2CurrencyTypeValuePairArr();
        this.PPArr = _ppStr.Conver2CurrencyTypeValuePairArr();
    }

    public int EV { get; private set; }
    public CurrencyTypeValuePair[] UCArr { get; private set; }
    public CurrencyTypeValuePair[] PPArr { get; private set; }
}

/// <summary>
/// One kind of magic box: name, description (an "X" in it stands for EV) and its levels, level 0
/// first.
/// </summary>
public class MagicBoxInfo
{
    public MagicBoxInfo(string _name, string _desc)
    {
        this.Name = _name;
        this.Desc = _desc;
        this.Map = new List<MagicBoxLevelInfo>();
    }

    public string Name { get; private set; }
    public string Desc { get; private set; }
    public IList<MagicBoxLevelInfo> Map { get; private set; }
}

/// <summary>
/// The magic box system's name and description and every kind of box.
/// </summary>
public class MagicBoxConfigInfo
{
    public MagicBoxConfigInfo(string _name, string _desc)
    {
        this.Name = _name;
        this.Desc = _desc;
        this.MBConfigMap = new Dictionary<MagicBoxType, MagicBoxInfo>();
    }

    public string Name { get; private set; }
    public string Desc { get; private set; }
    public IDictionary<MagicBoxType, MagicBoxInfo> MBConfigMap { get; private set; }
}

/// <summary>
/// 魔法宝箱配置, read from Resources/XML/MagicBox: the root MagicBoxes (Name, Desc) holds one
/// MagicBox element per MagicBoxType (Type, Name, Desc), each with its Level elements in order
/// (EV, UC, PP).
/// </summary>
public class MagicBoxConfig
{
    public MagicBoxConfigInfo MBConfigInfo { get; private set; }

    public MagicBoxConfig()
    {
        loadXmlInfo();
    }

    private void loadXmlInfo()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("XML/MagicBox");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(textAsset.text);

        XmlElement rootEle = (XmlElement)xmlDoc.SelectSingleNode("MagicBoxes");
        MBConfigInfo = new MagicBoxConfigInfo(rootEle.GetAttributeValue("Name", string.Empty),
            rootEle.GetAttributeValue("Desc", string.Empty));
        XmlNodeList boxLst = rootEle.SelectNodes("MagicBox");
        for (int i = 0; i < boxLst.Count; i++)
        {
            XmlElement boxEle = (XmlElement)boxLst[i];
            MagicBoxInfo boxInfo = new MagicBoxInfo(boxEle.GetAttributeValue("Name", string.Empty),
                boxEle.GetAttributeValue("Desc", string.Empty));
            XmlNodeList levelLst = boxEle.SelectNodes("Level");
            for (int j = 0; j < levelLst.Count; j++)
            {
                XmlElement levelEle = (XmlElement)levelLst[j];
                boxInfo.Map.Add(new MagicBoxLevelInfo(levelEle.GetAttributeValue("EV", "0"),
                    levelEle.GetAttributeValue("UC", string.Empty),
                    levelEle.GetAttributeValue("PP", string.Empty)));
            }
            MBConfigInfo.MBConfigMap.Add(boxEle.GetAttributeValue("Type", string.Empty).Convert2EnumType<MagicBoxType>(), boxInfo);
        }

        Resources.UnloadAsset(textAsset);
    }
}
