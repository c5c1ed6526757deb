/*
 * Loads the reward table on the first Rnd call and keeps it after that. Each entry is an int array
 * of chip type, count and weight.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// 奖励宝箱：每种宝箱的奖励表载自 XML/Box（Box 的 Type 为 BoxType，Reward 为 "ChipType:数量:权重;..."），
/// 开箱按权重随机一项
/// </summary>
public class BoxManager : MonoBehaviour
{
    public static BoxManager m_pIns = null;

    private IDictionary<BoxType, IList<int[]>> boxRewardMap;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Picks by running weight: with weights 5, 3 and 2 (sum 10), a roll of 6 passes the first
    /// entry (6−5=1) and stops on the second. A box type missing from the table makes the
    /// dictionary lookup throw.
    /// </summary>
    public KeyValuePair<ChipType, int> Rnd(BoxType _boxType)
    {
        if (boxRewardMap == null)
        {
            loadXmlInfo();
        }
        IList<int[]> rewardLst = boxRewardMap[_boxType];
        int sumWeight = 0;
        for (int i = 0; i < rewardLst.Count; i++)
        {
            sumWeight += rewardLst[i][2];
        }
        // The integer Random.Range excludes the upper bound, so the roll lies below the sum and
        // the walk below stops inside the list when weights are not negative.
        int rnd = Random.Range(0, sumWeight);
        int index = 0;
        while (rnd >= rewardLst[index][2])
        {
            rnd -= rewardLst[index][2];
            index++;
        }
        return new KeyValuePair<ChipType, int>((ChipType)rewardLst[index][0], rewardLst[index][1]);
    }

    void loadXmlInfo()
    {
        boxRewardMap = new Dictionary<BoxType, IList<int[]>>();
        TextAsset textAsset = (TextAsset)Resources.Load("XML/Box");
        XmlDocument xdoc = new XmlDocument();
        // With no resolver, external DTDs and entities in the text are not fetched.
        xdoc.XmlResolver = null;
        xdoc.LoadXml(textAsset.text);
        XmlNodeList nodeLst = xdoc.SelectNodes("Boxes/Box");
        for (int i = 0; i < nodeLst.Count; ++i)
        {
            XmlElement tempXE = (XmlElement)nodeLst[i];
            IList<int[]> rewardLst = new List<int[]>();
            string[] rewardStrArr = tempXE.GetAttributeValue("Reward").Split(';');
            for (int j = 0; j < rewardStrArr.Length; j++)
            {
                string[] strArr = rewardStrArr[j].Split(':');
                rewardLst.Add(new int[] { (int)strArr[0].Convert2EnumType<ChipType>(), int.Parse(strArr[1]), int.Parse(strArr[2]) });
            }
            // A Type that appears twice makes Add throw.
            boxRewardMap.Add(tempXE.GetAttributeValue("Type").Convert2EnumType<BoxType>(), rewardLst);
        }
        // The text asset is freed once it has been parsed, since only the dictionary is used
        // afterwards.
        Resources.UnloadAsset(textAsset);
    }
}
