/// <summary>
/// A protected integer: the value is kept in memory XOR-ed with the device key (ExMethod.IntKey), so
/// it is not found by searching memory for the number. Converts implicitly to and from int;
/// default(Int) is 0.
/// </summary>
public struct Int
{
    private int maskedValue;
    private int mask;

    public Int(int _value)
    {
        mask = ExMethod.IntKey;
        maskedValue = _value ^ mask;
    }

    public static implicit operator int(Int _value)
    {
        return _value.maskedValue ^ _value.mask;
    }

    public static implicit operator Int(int _value)
    {
        return new Int(_value);
    }

    public override string ToString()
    {
        return ((int)this).ToString();
    }
}
