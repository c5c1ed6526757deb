/// <summary>
/// Extension methods on reward types. ChipType shares its numbers with StudyItemType: role chips are
/// the 2000 band (MotherChip 2000 .. PanadaChip 2005) and role clothes the 5000 band (SonCloth 5000 ..
/// PandaCloth 5004).
/// </summary>
public static class ExMethods
{
    public static string GetDesc(this ChipType _type)
    {
        return EnumTool.GetDesc(_type);
    }

    public static bool IsRoleChip(this ChipType _type)
    {
        return (int)_type / 1000 == 2;
    }

    public static bool IsRoleChip(this StudyItemType _type)
    {
        return (int)_type / 1000 == 2;
    }

    public static bool IsRoleCloth(this ChipType _type)
    {
        return (int)_type / 1000 == 5;
    }
}
