/*
 * Success popup shown after obtaining a hero's suit, driven by a static table keyed by hero type.
 * C# builds that table once, when the class is first used. InitAndShow activates the popup and
 * loads the suit icon from addAtlas2. It then fills the suit name, effect description and fixed
 * title and hint texts from the table entry.
 */
using System.Collections;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using UnityEngine;

public class ExchangeClothSuccessTip : MonoBehaviour
{
    [SerializeField]
    private UISprite roleClothIcon;
    [SerializeField]
    private UILabel suitNameTxt;
    [SerializeField]
    private UILabel suitTitleTxt;
    [SerializeField]
    private UILabel suitDescTxt;
    [SerializeField]
    private UILabel descTxt;
    [SerializeField]
    private UIAtlas addAtlas2;
    
    public struct RoleSuitInfo
    {
        /// <summary>
        /// The suit name comes from the description of the suit type that ChangeSuitManager maps to
        /// this role. The table therefore needs that singleton to be usable when it is first built.
        /// </summary>
        public RoleSuitInfo(int _roleType,string _suitDesc,string _suitIconName)
        {
            HeroType = _roleType;
            HeroSuitName = EnumTool.GetDesc(Singleton<ChangeSuitManager>.Instance.GetSuitTypeByRoleType(_roleType));
            HeroSuitDesc = _suitDesc;
            SuitIconName = _suitIconName;
        }

        /// <summary>
        /// This constructor takes an explicit suit name and skips the ChangeSuitManager lookup.
        /// </summary>
        public RoleSuitInfo(int _roleType, string _suitName,string _suitDesc, string _suitIconName)
        {
            HeroType = _roleType;
            HeroSuitName = _suitName;
            HeroSuitDesc = _suitDesc;
            SuitIconName = _suitIconName;
        }

        public int HeroType;
        public string HeroSuitName;
        public string HeroSuitDesc;
        public string SuitIconName;
    }

    /// <summary>
    /// Keyed by hero type: every hero whose suit is sold.
    /// </summary>
    public static IDictionary<int ,RoleSuitInfo> ConfigMap = new Dictionary<int, RoleSuitInfo>()
    {
        {GameLogicNew.RoleLogicNew.HeroType.BHSon, new RoleSuitInfo(GameLogicNew.RoleLogicNew.HeroType.BHSon,"奔跑50米自动回血1点","Role_Datou")},
        {GameLogicNew.RoleLogicNew.HeroType.BHMother, new RoleSuitInfo(GameLogicNew.RoleLogicNew.HeroType.BHMother,"死亡后自动复活并回血50%","Role_Mum")},
        {GameLogicNew.RoleLogicNew.HeroType.XiaoMing, new RoleSuitInfo(GameLogicNew.RoleLogicNew.HeroType.XiaoMing,"将动物变成水果并加100分","Role_Xiaoming")},
        {GameLogicNew.RoleLogicNew.HeroType.Sugar, new RoleSuitInfo(GameLogicNew.RoleLogicNew.HeroType.Sugar,"换上全新的蜘蛛侠外观","Role_Mianhuatang")},
        {GameLogicNew.RoleLogicNew.HeroType.Panada, new RoleSuitInfo(GameLogicNew.RoleLogicNew.HeroType.Panada,"换上全新的嘟嘟外观","Role_Panda")}
    };

    /// <summary>
    /// The hero type must be a key of ConfigMap; all five entries use the three-argument
    /// constructor, so their names come from ChangeSuitManager. A missing key makes the Dictionary
    /// indexer throw KeyNotFoundException after the popup is already active and before any text is
    /// set.
    /// </summary>
    public void InitAndShow(int _heroType)
    {
        gameObject.SetActive(true);

        // The icon is limited to 130.
        roleClothIcon.SetSpriteDynamicMax(addAtlas2, ConfigMap[_heroType].SuitIconName, 130);
        suitNameTxt.SetText(ConfigMap[_heroType].HeroSuitName);

        suitDescTxt.SetText(ConfigMap[_heroType].HeroSuitDesc);
        suitTitleTxt.SetText("服装特殊效果：");
        descTxt.SetText("快去穿上美美的新衣服吧！");
    }
    

    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Button handler: plays the click sound, then hides the popup.
    /// </summary>
    public void Invoke_CloseGetClothesSuccessPanel()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        Close();
    }

}
