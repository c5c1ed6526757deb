using System.Collections.Generic;

/// <summary>
/// One bonus that a study item gives when picked up: BuffValue coins or points.
/// </summary>
public class StudyItemBuff
{
    public StudyItemBuff(BuffType _buffType, float _buffValue)
    {
        this.BuffType4Item = _buffType;
        this.BuffValue = _buffValue;
    }

    public BuffType BuffType4Item { get; private set; }

    public float BuffValue { get; private set; }
}

/// <summary>
/// The bonuses of one study item, read from a "BuffType:value;..." string (e.g. "COIN_NUM:5");
/// an empty string gives none.
/// </summary>
public class BuffInfoBase4StudyItem
{
    public BuffInfoBase4StudyItem(string _buffStr)
    {
        BuffLst = new List<StudyItemBuff>();
        string[] buffStrArr = _buffStr.Split(';');
        for (int i = 0; i < buffStrArr.Length; i++)
        {
            if (buffStrArr[i].Equals(string.Empty))
            {
                continue;
            }
            string[] pair = buffStrArr[i].Split(':');
            BuffLst.Add(new StudyItemBuff(pair[0].Convert2EnumType<BuffType>(), float.Parse(pair[1], System.Globalization.CultureInfo.InvariantCulture)));
        }
    }

    public IList<StudyItemBuff> BuffLst { get; private set; }
}
