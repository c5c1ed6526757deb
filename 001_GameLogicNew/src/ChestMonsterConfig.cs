/*
 * Loads chest-monster tuning from the XML/ChestMonster resource into a map keyed by monster type.
 * Each MonsterInfo element's attributes are read as strings and passed to the ChestMonsterInfo
 * constructor. That constructor splits semicolon-separated fields and parses floats with the
 * invariant culture, so decimals must use a dot. A missing attribute arrives as an empty string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

[System.Serializable]
public class ChestMonsterInfo {
    public ChestMonsterType ChestMonsterType;
    public int HP;
    public IList<StudyItemType> DestCollectType;
    public IList<StudyItemType> DropRewardType;
    public KeyValuePair<int, int> RangeDis2Show;
    public float StartRunDistance;
    public int DropCoinsNumWhenStartRun;
    public int EachCoinValue;
    public int DeltaDisBetweenCoins;
    public float ConstantTime;
    public float SlowDownTime;
    public float SlowDownRate;
    public IList<float> RazzTimeLst;
    public KeyValuePair<StudyItemType, int> DeadDropReward;

    public ChestMonsterInfo(string _cmType, string _hp, string _collectType, string _dropRewardType, string _disRange, string _startRunDis, 
        string _startRunAwayDropCoin, string _rateTime, string _razz, string _slowRate, string _deadAward) {
        ChestMonsterType = ExMethod.Convert2EnumType<ChestMonsterType>(_cmType);
        // int.Parse throws on an empty string, so HP must be present.
        HP = int.Parse(_hp);

        DestCollectType = new List<StudyItemType>();
        // Empty segments are skipped, so a trailing or doubled semicolon adds no entry.
        string[] tempArr = _collectType.Split(';');
        for (int i = 0; i < tempArr.Length; i++) {
            if (string.IsNullOrEmpty(tempArr[i])) {
                continue;
            }
            DestCollectType.Add(ExMethod.Convert2EnumType<StudyItemType>(tempArr[i]));
        }

        DropRewardType = new List<StudyItemType>();
        string[] tempArr2 = _dropRewardType.Split(';');
        for (int i = 0; i < tempArr2.Length; i++) {
            if (string.IsNullOrEmpty(tempArr2[i])) {
                continue;
            }
            DropRewardType.Add(ExMethod.Convert2EnumType<StudyItemType>(tempArr2[i]));
        }

        string[] tempArr3 = _disRange.Split(';');
        // Exactly two integers are expected; for example, "20;40" gives Key 20 and Value 40, and
        // fewer parts throws.
        RangeDis2Show = new KeyValuePair<int, int>(int.Parse(tempArr3[0]), int.Parse(tempArr3[1]));

        StartRunDistance = float.Parse(_startRunDis, CultureInfo.InvariantCulture);

        // The three integers come in order: coin count, value per coin and spacing between coins,
        // for example "5;10;2".
        string[] tempArr4 = _startRunAwayDropCoin.Split(';');
        DropCoinsNumWhenStartRun = int.Parse(tempArr4[0]);
        EachCoinValue = int.Parse(tempArr4[1]);
        DeltaDisBetweenCoins = int.Parse(tempArr4[2]);

        // These two floats are the lengths of the constant phase and the slow-down phase, which
        // ChestMonsterLogic uses as its two rate-timer delays.
        string[] tempArr5 = _rateTime.Split(';');
        ConstantTime = float.Parse(tempArr5[0], CultureInfo.InvariantCulture);
        SlowDownTime = float.Parse(tempArr5[1], CultureInfo.InvariantCulture);

        RazzTimeLst = new List<float>();
        string[] tempArr6 = _razz.Split(';');
        for (int i = 0; i < tempArr6.Length; i++) {
            if (string.IsNullOrEmpty(tempArr6[i])) {
                continue;
            }
            RazzTimeLst.Add(float.Parse(tempArr6[i], CultureInfo.InvariantCulture));
        }

        SlowDownRate = float.Parse(_slowRate, CultureInfo.InvariantCulture);

        string[] tempArr7 = _deadAward.Split(';');
        // With fewer than two parts, including an empty attribute, DeadDropReward keeps its
        // default pair.
        if (tempArr7.Length > 1) {
            DeadDropReward =  new KeyValuePair<StudyItemType, int>(ExMethod.Convert2EnumType<StudyItemType>(tempArr7[0]), int.Parse(tempArr7[1]));
        }
    }
}

public class ChestMonsterConfig {
    public IDictionary<ChestMonsterType, ChestMonsterInfo> ChestMonsterInfoMap;

    public ChestMonsterConfig() {
        // Each new instance builds a fresh map and parses the XML again.
        if (ChestMonsterInfoMap == null) {
            ChestMonsterInfoMap = new Dictionary<ChestMonsterType, ChestMonsterInfo>();
            loadXmlInfo();
        }
    }

    void loadXmlInfo() {
        TextAsset textAsset = (TextAsset)Resources.Load("XML/ChestMonster");
        XmlDocument xdoc = new XmlDocument();
        // A null XmlResolver keeps the document from fetching any external resources while it
        // loads.
        xdoc.XmlResolver = null;
        xdoc.LoadXml(textAsset.text);
        XmlNodeList nodeLst = xdoc.SelectNodes("ChestMonsterInfo/MonsterInfo");
        XmlElement tempXE = null;
        for (int i = 0; i < nodeLst.Count; ++i) {
            tempXE = (XmlElement)nodeLst[i];
            ChestMonsterInfo tempInfo = new ChestMonsterInfo(tempXE.GetAttributeValue("CMT", string.Empty)
                , tempXE.GetAttributeValue("HP", string.Empty)
                , tempXE.GetAttributeValue("DestType",string.Empty)
                , tempXE.GetAttributeValue("RewardType", string.Empty)
                , tempXE.GetAttributeValue("Distance", string.Empty)
                , tempXE.GetAttributeValue("RunAwayDistance", string.Empty)
                , tempXE.GetAttributeValue("StartRunAwayDropCoin", string.Empty)
                , tempXE.GetAttributeValue("RateTime", string.Empty)
                , tempXE.GetAttributeValue("Razz", string.Empty)
                , tempXE.GetAttributeValue("RatePro", string.Empty)
                , tempXE.GetAttributeValue("DeadReward", string.Empty)
                );

            // Dictionary.Add throws when two elements share a CMT value, so each monster type may
            // appear only once.
            ChestMonsterInfoMap.Add(tempInfo.ChestMonsterType, tempInfo);
        }

        // The text asset is released after parsing, since only the parsed map is kept.
        Resources.UnloadAsset(textAsset);
    }
}
