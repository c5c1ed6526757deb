/// <summary>
/// Weapon kinds for the main characters use 0 to 7, and the matching PK variants use 8 to 15, so
/// each variant is its base value plus 8.
/// </summary>
public enum WeaponType  
{
    //主角武器类型
    BigHeadWeapon = 0,
    DadWeapon = 1,
    MumWeapon = 2,
    CottonCandyWeapon = 3,
    XiaoMingWeapon = 4,
    MeiXianWeapon = 5,
    IronFaceManWeapon = 6,
    PandaWeapon = 7,
	
    //Pk角色武器类型
    BigHeadWeapon2 = 8,
    DadWeapon2 = 9,
    MumWeapon2 = 10,
    CottonCandyWeapon2 = 11,
    XiaoMingWeapon2 = 12,
    MeiXianWeapon2 = 13,
    IronFaceManWeapon2 = 14,
    PandaWeapon2 = 15,
}
