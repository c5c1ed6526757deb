/// <summary>
/// A reward of CCount items of type CType (chips, coins, gems, items or clothes).
/// </summary>
public class ChipInfo
{
    public ChipType CType { get; protected set; }
    public int CCount { get; protected set; }

    public ChipInfo(ChipType _cType, int _cCount)
    {
        this.CType = _cType;
        this.CCount = _cCount;
    }

    /// <summary>
    /// From an award string's "Type:Count" parts; int.Parse throws on an empty or non-numeric count.
    /// </summary>
    public ChipInfo(string _cTypeName, string _cCount)
    {
        this.CType = ExMethod.Convert2EnumType<ChipType>(_cTypeName);
        this.CCount = int.Parse(_cCount);
    }
}
