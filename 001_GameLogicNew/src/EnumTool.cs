using System;
using System.Reflection;

public static class EnumTool
{
    /// <summary>
    /// The [EnumDesc] text of the value; a value without one gives its own name.
    /// </summary>
    public static string GetDesc(Enum _value)
    {
        FieldInfo field = _value.GetType().GetField(_value.ToString());
        EnumDesc desc = field == null ? null : (EnumDesc)Attribute.GetCustomAttribute(field, typeof(EnumDesc));
        return desc == null ? _value.ToString() : desc.Desc;
    }
}
