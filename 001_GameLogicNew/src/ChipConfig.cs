/*
 * Loads per-role chip unlock and price data from the XML/Chips text resource into a map keyed by
 * hero type. RoleChipInfo parses each Chip element's RT, CT, CCN, CPP and CSP attributes into a
 * hero type, an UnlockChipInfo holding chip type and count, and purchase and sell price arrays.
 * ChipManager is a lazily created singleton. Its ConfigInfo property builds the ChipConfig, and so
 * parses the XML, on its first read. GetHeroTypeByChipType then scans that map for the roles a
 * given chip type unlocks.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

public class UnlockChipInfo
{
    public StudyItemType CType { get; protected set; }
    public int CCount { get; protected set; }

    public UnlockChipInfo(StudyItemType _cType, int _cCount)
    {
        this.CType = _cType;
        this.CCount = _cCount;
    }
    public UnlockChipInfo(string _cTypeName, string _cCount)
    {
        this.CType = ExMethod.Convert2EnumType<StudyItemType>(_cTypeName);
        // An empty or non-numeric count makes int.Parse throw FormatException, which propagates
        // out of loadXmlInfo and the ChipConfig constructor.
        this.CCount = int.Parse(_cCount);
    }
    public override string ToString()
    {
        return this.CType.ToString() + "\t\t" + this.CCount.ToString();
    }
}

public class RoleChipInfo
{
    public RoleChipInfo(int _hType, UnlockChipInfo _chipInfo, CurrencyTypeValuePair[] _purchasePair, CurrencyTypeValuePair[] _sellPair)
    {
        this.HType = _hType;
        this.ChipNeedInfo = _chipInfo;
        this.PurchasePriceArr = _purchasePair;
        this.SellPriceArr = _sellPair;
    }
    public RoleChipInfo(string _hTypeName, string _cTypeName, string _cCount, string _purchasePairStr, string _sellPairStr)
    {
        this.HType = HeroType.GetTypeByName(_hTypeName);
        this.ChipNeedInfo = new UnlockChipInfo(_cTypeName,_cCount);
        this.PurchasePriceArr = ExMethod.Conver2CurrencyTypeValuePairArr(_purchasePairStr);
        this.SellPriceArr = ExMethod.Conver2CurrencyTypeValuePairArr(_sellPairStr);
    }

    public int HType { get; protected set; }
    public UnlockChipInfo ChipNeedInfo { get; protected set; }
    public CurrencyTypeValuePair[] PurchasePriceArr { get; private set; }
    public CurrencyTypeValuePair[] SellPriceArr { get; private set; }
    public override string ToString()
    {
        // The first line holds the hero name, chip type and count. The second line lists the
        // purchase pairs and then the sell pairs, tab-separated, with no marker where purchases
        // end.
        string result = HeroType.GetNameByType(HType) + "\t\t" + ChipNeedInfo.ToString() + "\n";
        CurrencyTypeValuePair pair = null;
        for (int i = 0; i < PurchasePriceArr.Length; i++)
        {
            pair = PurchasePriceArr[i];
            result += "\t\t" + pair.CurrencyType.ToString() + "\t\t" + pair.CurrencyValue.ToString();
        }
        for (int j = 0; j < SellPriceArr.Length; j++)
        {
            pair = SellPriceArr[j];
            result += "\t\t" + pair.CurrencyType.ToString() + "\t\t" + pair.CurrencyValue.ToString();
        }
        return result;
    }
}
/// <summary>
/// HType -> RoleChipInfo
/// </summary>
public class ChipConfig
{
    public IDictionary<int, RoleChipInfo> ConfigInfoMap;

    public ChipConfig()
    {
        loadXmlInfo();
    }
    private void loadXmlInfo()
    {
        // Resources.Load returns null when no asset exists at that path, and the .text read below
        // then throws.
        TextAsset configInfoText = (TextAsset)Resources.Load("XML/Chips");
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.LoadXml(configInfoText.text);

        ConfigInfoMap = new Dictionary<int, RoleChipInfo>();
        XmlNodeList infoLst = xmldoc.SelectNodes("Chips/Chip");
        XmlElement curInfo = null;
        for (int i = 0; i < infoLst.Count; i++) {
            curInfo = (XmlElement)infoLst[i];
            RoleChipInfo info = new RoleChipInfo(curInfo.GetAttributeValue("RT", string.Empty),
                curInfo.GetAttributeValue("CT", string.Empty),
                curInfo.GetAttributeValue("CCN", string.Empty),
                curInfo.GetAttributeValue("CPP", string.Empty),
                curInfo.GetAttributeValue("CSP", string.Empty));
            // Dictionary.Add throws ArgumentException on a repeated key, so each hero type may
            // appear in only one Chip element.
            ConfigInfoMap.Add(info.HType, info);
        }

        // The parsed map keeps no reference to the asset, so its text can be released once parsing
        // is done.
        Resources.UnloadAsset(configInfoText);
    }
    /**
     * 获得解锁某种类型的碎片，可解锁的角色类型
     */
    public IList<int> GetHeroTypeByChipType(StudyItemType _chipType)
    {
        // Returns a new list, which is empty when no role uses that chip type; its order follows
        // dictionary enumeration.
        IList<int> result = new List<int>();
        foreach (KeyValuePair<int, RoleChipInfo> pair in ConfigInfoMap)
        {
            if (pair.Value.ChipNeedInfo.CType.Equals(_chipType))
            {
                result.Add(pair.Key);
            }
        }
        return result;
    }
}

public class ChipManager
{
    private ChipConfig configInfo;

    private ChipManager()
    {
    }

    private static readonly object lockHelper = new object();
    private static ChipManager _pIns = null;

    public ChipConfig ConfigInfo
    {
        get {
            // Created on first read, without the lock used for creating the instance itself.
            if (this.configInfo == null)
            {
                this.configInfo = new ChipConfig();
            }
            return configInfo; 
        }
    }

    public static ChipManager m_pIns
    {
        get
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads that both passed the outer test from each creating
            // one.
            if (_pIns == null)
            {
                lock (lockHelper)
                {
                    if (_pIns == null)
                    {
                        _pIns = new ChipManager();
                    }
                }
            }
            return _pIns;
        }
    }
}
