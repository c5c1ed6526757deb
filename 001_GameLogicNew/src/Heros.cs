/*
 * Holds fixed per-hero data plus the names of sound and animation clips. HeroBase declares
 * read-only properties that each subclass fills in its constructor, along with abstract getters
 * for clip names. Each getter returns either a fixed name or a name with a random numeric suffix.
 * Integer Random.Range excludes its upper bound, so Range(1, 3) gives 1 or 2 and Range(1, 4) gives
 * 1 to 3. HeroManager creates one instance per hero type and hands it out.
 */
using UnityEngine;
using GameLogicNew;

public abstract class HeroBase
{
	/// <summary>
	/// Matches the key under which HeroManager caches this object.
	/// </summary>
	public int HType
	{
		get;
		protected set;
	}

	/// <summary>
	/// Per-hero value between 1.2 and 1.5 in the shown subclasses.
	/// </summary>
	public float AnimSpeed
	{
		get;
		protected set;
	}

	public WeaponType WType
	{
		get;
		protected set;
	}

	/// <summary>
	/// Per-hero offset; zero for MeiXian and IronFaceMan.
	/// </summary>
	public Vector3 PlanePos
	{
		get;
		protected set;
	}

	public string NameIcon
	{
		get;
		protected set;
	}

	/// <summary>
	/// 角色对应的碎片类型名称
	/// </summary>
	/// <value>The name of the chip type.</value>
	public string ChipTypeName
	{
		// Empty for BHSon and IronFaceMan; every other hero names a fragment type.
		get;
		protected set;
	}

	#region Role interface 

	/// <summary>
	/// Gets the be attack sound name.
	/// </summary>
	/// <returns>The be attack sound name.</returns>
	public abstract string GetBeAttackSoundName();

	/// <summary>
	/// Returns a clip name; callers must have clips under every name that a hero's random suffix
	/// can produce.
	/// </summary>
	public abstract string GetJumpSoundName();

	public abstract string GetCheerSoundName();

	public abstract string GetAppearSoundName();

	public abstract string GetSelectedSoundName();

	/// <summary>
	/// 普通跳跃动画名称
	/// </summary>
	/// <returns>The jump anim name.</returns>
	public abstract string GetJumpAnimName();

	/// <summary>
	/// 回头跳跃动画名称
	/// </summary>
	/// <returns>The look back anim name.</returns>
	public abstract string GetLookBackAnimName();
	#endregion
}

/// <summary>
/// The role B HS on.
/// 
/// 默认角色
/// </summary>
public class BHSon : HeroBase
{
	/// <summary>
	/// The only hero whose every getter has a random suffix, including the lowercase jump
	/// animations.
	/// </summary>
	public BHSon()
	{
		HType = RoleLogicNew.HeroType.BHSon;
		AnimSpeed = 1.3f;
		WType = WeaponType.BigHeadWeapon;
		PlanePos = new Vector3(0, -1f, 0.1f);
		NameIcon = "Head_Son";
		ChipTypeName = string.Empty;
	}

	public override string GetBeAttackSoundName()
	{
		// Yields "BeAttack1" or "BeAttack2".
		return "BeAttack" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetJumpSoundName()
	{
		// Yields Jump1, Jump2 or Jump3; the lighter heroes below go only up to Jump2.
		return "Jump" + UnityEngine.Random.Range(1, 4).ToString();
	}

	public override string GetCheerSoundName()
	{
		return "Cheer" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetAppearSoundName()
	{
		// Only BHSon has a third Appear variant.
		return "Appear" + UnityEngine.Random.Range(1, 4).ToString();
	}

	public override string GetSelectedSoundName()
	{
		return "Selected" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetJumpAnimName()
	{
		// Yields "jump1" or "jump2", while every other hero uses the bare name "jump".
		return "jump" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetLookBackAnimName()
	{
		return "LookBackAnim" + UnityEngine.Random.Range(1, 3).ToString();
	}
}

/// <summary>
/// The role B HF ather.
/// </summary>
public class BHFather : HeroBase
{
	/// <summary>
	/// Random suffixes for hit, jump, cheer and appear sounds; fixed names for the selected sound
	/// and both animations.
	/// </summary>
	public BHFather()
	{
		HType = RoleLogicNew.HeroType.BHFather;
		AnimSpeed = 1.2f;
		WType = WeaponType.DadWeapon;
		PlanePos = new Vector3(0, -0.9f, 0.34f);
		NameIcon = "Head_Dad";
		ChipTypeName = "Fragment_Dad";
	}

	public override string GetBeAttackSoundName()
	{
		return "BeAttack" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetJumpSoundName()
	{
		return "Jump" + UnityEngine.Random.Range(1, 4).ToString();
	}

	public override string GetCheerSoundName()
	{
		return "Cheer" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetAppearSoundName()
	{
		return "Appear" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetSelectedSoundName()
	{
		return "Selected1";
	}

	public override string GetJumpAnimName()
	{
		// No suffix, so the animation clip must be named exactly "jump".
		return "jump";
	}

	public override string GetLookBackAnimName()
	{
		return "LookBackAnim";
	}
}

public class Sugar : HeroBase
{
	/// <summary>
	/// Only the jump and appear sounds vary (1 or 2); all other names are fixed.
	/// </summary>
	public Sugar()
	{
		HType = RoleLogicNew.HeroType.Sugar;
		AnimSpeed = 1.5f;
		WType = WeaponType.CottonCandyWeapon;
		PlanePos = new Vector3(0.1f, -1f, 0.14f);
		NameIcon = "Head_Candy";
		ChipTypeName = "Fragment_Mianhuatang";
	}

	public override string GetBeAttackSoundName()
	{
		return "BeAttack1";
	}

	public override string GetJumpSoundName()
	{
		return "Jump" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetCheerSoundName()
	{
		return "Cheer1";
	}

	public override string GetAppearSoundName()
	{
		return "Appear" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetSelectedSoundName()
	{
		return "Selected1";
	}

	public override string GetJumpAnimName()
	{
		return "jump";
	}

	public override string GetLookBackAnimName()
	{
		return "LookBackAnim";
	}
}



public class BHMother : HeroBase
{
	/// <summary>
	/// Same name pattern as BHFather; only the data set here differs.
	/// </summary>
	public BHMother()
	{
		HType = RoleLogicNew.HeroType.BHMother;
		AnimSpeed = 1.2f;
		WType = WeaponType.MumWeapon;
		PlanePos = new Vector3(0, -1.1f, 0);
		NameIcon = "Head_Mum";
		ChipTypeName = "Fragment_Mum";
	}

	public override string GetBeAttackSoundName()
	{
		return "BeAttack" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetJumpSoundName()
	{
		return "Jump" + UnityEngine.Random.Range(1, 4).ToString();
	}

	public override string GetCheerSoundName()
	{
		return "Cheer" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetAppearSoundName()
	{
		return "Appear" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetSelectedSoundName()
	{
		return "Selected1";
	}

	public override string GetJumpAnimName()
	{
		return "jump";
	}

	public override string GetLookBackAnimName()
	{
		return "LookBackAnim";
	}
}

/// <summary>
/// The role xiao ming.
/// </summary>
public class XiaoMing : HeroBase
{
	public XiaoMing()
	{
		// Same name pattern as Sugar.
		HType = RoleLogicNew.HeroType.XiaoMing;
		AnimSpeed = 1.5f;
		WType = WeaponType.XiaoMingWeapon;
		PlanePos = new Vector3(0, -1f, 0.14f);
		NameIcon = "Head_Ming";
		ChipTypeName = "Fragment_Xiaoming";
	}

	public override string GetBeAttackSoundName()
	{
		return "BeAttack1";
	}

	public override string GetJumpSoundName()
	{
		return "Jump" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetCheerSoundName()
	{
		return "Cheer1";
	}

	public override string GetAppearSoundName()
	{
		return "Appear" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetSelectedSoundName()
	{
		return "Selected1";
	}

	public override string GetJumpAnimName()
	{
		return "jump";
	}

	public override string GetLookBackAnimName()
	{
		return "LookBackAnim";
	}
}

/// <summary>
/// The meixian.
/// </summary>
public class MeiXian : HeroBase
{
	public MeiXian()
	{
		HType = RoleLogicNew.HeroType.MeiXian;
		AnimSpeed = 1.2f;
		WType = WeaponType.MeiXianWeapon;
		// MeiXian keeps the model at the origin offset.
		PlanePos = Vector3.zero;
		NameIcon = "Head_Teacher";
		ChipTypeName = "Fragment_Meixian";
	}

	public override string GetBeAttackSoundName()
	{
		return "BeAttack1";
	}

	public override string GetJumpSoundName()
	{
		return "Jump" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetCheerSoundName()
	{
		return "Cheer1";
	}

	public override string GetAppearSoundName()
	{
		return "Appear" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetSelectedSoundName()
	{
		return "Selected1";
	}

	public override string GetJumpAnimName()
	{
		return "jump";
	}

	public override string GetLookBackAnimName()
	{
		return "LookBackAnim";
	}
}

public class IronFaceMan : HeroBase
{
	public IronFaceMan()
	{
		// Same name pattern as Sugar; it has no fragment type.
		HType = RoleLogicNew.HeroType.IronFaceMan;
		AnimSpeed = 1.2f;
		WType = WeaponType.IronFaceManWeapon;
		PlanePos = Vector3.zero;
		NameIcon = "Head_Hero";
		ChipTypeName = string.Empty;
	}

	public override string GetBeAttackSoundName()
	{
		return "BeAttack1";
	}

	public override string GetJumpSoundName()
	{
		return "Jump" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetCheerSoundName()
	{
		return "Cheer1";
	}

	public override string GetAppearSoundName()
	{
		return "Appear" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetSelectedSoundName()
	{
		return "Selected1";
	}

	public override string GetJumpAnimName()
	{
		return "jump";
	}

	public override string GetLookBackAnimName()
	{
		return "LookBackAnim";
	}
}

public class Panada : HeroBase
{
	/// <summary>
	/// Same name pattern as Sugar.
	/// </summary>
	public Panada()
	{
		HType = RoleLogicNew.HeroType.Panada;
		AnimSpeed = 1.2f;
		WType = WeaponType.PandaWeapon;
		// Like BHFather, this has the deepest Z offset of the set.
		PlanePos = new Vector3(0, -0.96f, 0.42f);
		NameIcon = "Head_Panda";
		ChipTypeName = "Fragment_Panda";
	}

	public override string GetBeAttackSoundName()
	{
		return "BeAttack1";
	}

	public override string GetJumpSoundName()
	{
		return "Jump" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetCheerSoundName()
	{
		return "Cheer1";
	}

	public override string GetAppearSoundName()
	{
		return "Appear" + UnityEngine.Random.Range(1, 3).ToString();
	}

	public override string GetSelectedSoundName()
	{
		return "Selected1";
	}

	public override string GetJumpAnimName()
	{
		return "jump";
	}

	public override string GetLookBackAnimName()
	{
		return "LookBackAnim";
	}
}
