using System;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// Sprite names of the reward, currency and role icons.
/// </summary>
public static class IconTool
{
    /// <summary>
    /// Keyed by the name of the ChipType, StudyItemType or CURRENCY_TYPE value.
    /// </summary>
    private static readonly IDictionary<string, string> iconNameMap = new Dictionary<string, string>
    {
        {"Coin", "Icon_Gold"}, {"GOLD", "Icon_Gold"},
        {"Gem", "Icon_Candy"}, {"GEM", "Icon_Candy"},
        {"Lantern", "Icon_Lantern"}, {"LANTERN", "Icon_Lantern"},
        {"MotherChip", "Fragment_Mum"},
        {"FatherChip", "Fragment_Dad"},
        {"XiaoMingChip", "Fragment_Xiaoming"},
        {"SugarChip", "Fragment_Mianhuatang"},
        {"MeiXianChip", "Fragment_Meixian"},
        {"PanadaChip", "Fragment_Panda"},
        {"IBDash", "ICON_Pusher"},
        {"IBMoreHP", "ICON_Encourage"},
        {"IBPlane", "ICON_Start running"},
        {"IPDash", "ICON_Jet rocket"},
        {"IPHealHP", "ICON_Bottle"},
        {"IPShield", "ICON_Protection cover"},
        {"SonCloth", "Role_Datou"},
        {"MotherCloth", "Role_Mum"},
        {"XiaoMingCloth", "Role_Xiaoming"},
        {"SuagrCloth", "Role_Mianhuatang"},
        {"PandaCloth", "Role_Panda"},
    };

    private static readonly IDictionary<int, string> newRoleIconNameMap = new Dictionary<int, string>
    {
        {HeroType.BHSon, "Role_Datou"},
        {HeroType.BHFather, "Role_Dad"},
        {HeroType.BHMother, "Role_Mum"},
        {HeroType.Sugar, "Role_Mianhuatang"},
        {HeroType.XiaoMing, "Role_Xiaoming"},
        {HeroType.MeiXian, "Role_Meixian"},
        {HeroType.IronFaceMan, "Role_Hero"},
        {HeroType.Panada, "Role_Panda"},
    };

    /// <summary>
    /// Champion badge of each PK mode (PKModel.ID).
    /// </summary>
    private static readonly IDictionary<int, string> championIconNameMap = new Dictionary<int, string>
    {
        {1, "Icon_Kindergarten"},
        {2, "Icon_PrimarySchool"},
        {3, "Icon_MiddleSchool"},
    };

    /// <summary>
    /// An unknown name gives string.Empty.
    /// </summary>
    public static string GetIconName(string _typeName)
    {
        return iconNameMap.GetValueByKey(_typeName, string.Empty);
    }

    public static string GetIconName(Enum _type)
    {
        return GetIconName(_type.ToString());
    }

    public static string GetChampionIconName(int _modelID, string _defaultName)
    {
        return championIconNameMap.GetValueByKey(_modelID, _defaultName);
    }

    /// <summary>
    /// The role's head (HeroBase.NameIcon); _defaultName when _role is no hero (no best role yet).
    /// </summary>
    public static string GetRoleIconName(int _role, string _defaultName)
    {
        return HeroType.GetNameByType(_role) == null ? _defaultName : HeroManager.Instance.GetHeroInfo(_role).NameIcon;
    }

    /// <summary>
    /// The picture of the role in its new clothes.
    /// </summary>
    public static string GetNewRoleIconName(int _role, string _defaultName = "")
    {
        return newRoleIconNameMap.GetValueByKey(_role, _defaultName);
    }
}
