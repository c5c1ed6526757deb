/// <summary>
/// The configuration of one kind of study item: its type and the bonuses it gives.
/// </summary>
public class StudyItemBase
{
    public StudyItemBase(string _typeName, string _buffStr)
    {
        this.SIType = _typeName.Convert2EnumType<StudyItemType>();
        this.BuffInfo = new BuffInfoBase4StudyItem(_buffStr);
    }

    public StudyItemType SIType { get; private set; }

    public BuffInfoBase4StudyItem BuffInfo { get; private set; }
}
