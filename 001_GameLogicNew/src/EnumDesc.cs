using System;

/// <summary>
/// The text shown to the player for an enum value, e.g. [EnumDesc("金币")] on ChipType.Coin; read by
/// EnumTool.GetDesc.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumDesc : Attribute
{
    public string Desc { get; private set; }

    public EnumDesc(string _desc)
    {
        Desc = _desc;
    }
}
