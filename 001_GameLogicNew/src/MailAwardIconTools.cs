/*
 * Maps each chip type that can appear as a reward to an atlas, a sprite name and three size limits
 * for drawing its icon. The table is built on the first SetSprite call from the serialized atlas
 * fields and is reused afterward. Callers reach it through the static instance set in Awake. The
 * icon mode decides which size limit applies and which of the sprite's two sizing calls receives
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 配置ICON信息的工具类
/// </summary>
public class MailAwardIconTools : MonoBehaviour 
{
	/// <summary>
	/// The atlases are read only when the table is built, so they must be assigned before the first
	/// SetSprite call. Later changes to these fields do not reach entries already built.
	/// </summary>
	[SerializeField]private UIAtlas mainAtlas;
	[SerializeField]private UIAtlas itemAtlas;
	[SerializeField]private UIAtlas tutorialAtlas;
	[SerializeField]private UIAtlas addAtlas2;
	[SerializeField]private UIAtlas characterAtlas;

	/// <summary>
	/// Set in Awake; AttachIconItem and MailAwardItem both call SetSprite through it.
	/// </summary>
	public static MailAwardIconTools m_pIns = null; 

	/// <summary>
	/// Null until the first SetSprite call. A table assigned here beforehand is kept and replaces
	/// the built-in one.
	/// </summary>
	public IDictionary<ChipType,IconStruct> IconSettingMap;

	void Awake()
	{
		m_pIns = this;
	}
	
	
	/// <summary>
	/// The sprite comes by ref, but only its members are set, so the caller's reference is not
	/// replaced. A chip type missing from the table throws KeyNotFoundException from the indexer.
	/// </summary>
	public void SetSprite(ref UISprite _sprite,ChipType _type,ATTACHICON_TYPE _iconType)
	{
		// Built once. Each entry repeats its key in AttachType. Every entry uses 70 for main and
		// 45 for attach, while the alone size varies by type from 65 to 105.
		if(IconSettingMap == null){

			IconSettingMap = new Dictionary<ChipType, IconStruct>
			{
				{
					ChipType.Coin,
					new IconStruct
					{
						AttachType = ChipType.Coin,
						Atlas = mainAtlas,
						SpriteName = "ICON_Gold",MaxSizeWhenMain=70,MaxSizeWhenAlone=80,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.Gem,
					new IconStruct
					{
						AttachType = ChipType.Gem,
						Atlas = mainAtlas,
						SpriteName = "Icon_Candy",MaxSizeWhenMain=70,MaxSizeWhenAlone=65,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.IBDash,
					new IconStruct
					{
						AttachType = ChipType.IBDash,
						Atlas = itemAtlas,
						SpriteName = "ICON_Pusher",MaxSizeWhenMain=70,MaxSizeWhenAlone=100,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.IBMoreHP,
					new IconStruct
					{
						AttachType = ChipType.IBMoreHP,
						Atlas = itemAtlas,
						SpriteName = "ICON_Encourage",MaxSizeWhenMain=70,MaxSizeWhenAlone=100,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.IBPlane,
					new IconStruct
					{
						AttachType = ChipType.IBPlane,
						Atlas = itemAtlas,
						SpriteName = "ICON_Start running",MaxSizeWhenMain=70,MaxSizeWhenAlone=100,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.IPDash,
					new IconStruct
					{
						AttachType = ChipType.IPDash,
						Atlas = itemAtlas,
						SpriteName = "ICON_Jet rocket",MaxSizeWhenMain=70,MaxSizeWhenAlone=100,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.IPHealHP,
					new IconStruct
					{
						AttachType = ChipType.IPHealHP,
						Atlas = itemAtlas,
						SpriteName = "ICON_Bottle",MaxSizeWhenMain=70,MaxSizeWhenAlone=100,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.IPShield,
					new IconStruct
					{
						AttachType = ChipType.IPShield,
						Atlas = itemAtlas,
						SpriteName = "ICON_Protection cover",MaxSizeWhenMain=70,MaxSizeWhenAlone=100,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.PanadaChip,
					new IconStruct
					{
						AttachType = ChipType.PanadaChip,
						Atlas = tutorialAtlas,
						SpriteName = "Fragment_Panda",MaxSizeWhenMain=70,MaxSizeWhenAlone=105,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.SugarChip,
					new IconStruct
					{
						AttachType = ChipType.SugarChip,
						Atlas = tutorialAtlas,
						SpriteName = "Fragment_Mianhuatang",MaxSizeWhenMain=70,MaxSizeWhenAlone=105,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.XiaoMingChip,
					new IconStruct
					{
						AttachType = ChipType.XiaoMingChip,
						Atlas = tutorialAtlas,
						SpriteName = "Fragment_Xiaoming",MaxSizeWhenMain=70,MaxSizeWhenAlone=105,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.MotherChip,
					new IconStruct
					{
						AttachType = ChipType.MotherChip,
						Atlas = tutorialAtlas,
						SpriteName = "Fragment_Mum",MaxSizeWhenMain=70,MaxSizeWhenAlone=105,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.FatherChip,
					new IconStruct
					{
						AttachType = ChipType.FatherChip,
						Atlas = tutorialAtlas,
						SpriteName = "Fragment_Dad",MaxSizeWhenMain=70,MaxSizeWhenAlone=105,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.SonCloth,
					new IconStruct
					{
						AttachType = ChipType.SonCloth,
						Atlas = addAtlas2,
						SpriteName = "Role_Datou",MaxSizeWhenMain=70,MaxSizeWhenAlone=105,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.MotherCloth,
					new IconStruct
					{
						AttachType = ChipType.MotherCloth,
						Atlas = addAtlas2,
						SpriteName = "Role_Mum",MaxSizeWhenMain=70,MaxSizeWhenAlone=105,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.XiaoMingCloth,
					new IconStruct
					{
						AttachType = ChipType.XiaoMingCloth,
						Atlas = addAtlas2,
						SpriteName = "Role_Xiaoming",MaxSizeWhenMain=70,MaxSizeWhenAlone=105,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.SuagrCloth,
					new IconStruct
					{
						AttachType = ChipType.SuagrCloth,
						Atlas = addAtlas2,
						SpriteName = "Role_Mum",MaxSizeWhenMain=70,MaxSizeWhenAlone=105,MaxSizeWhenAttach=45
					}
				},
				{
					ChipType.PandaCloth,
					new IconStruct
					{
						AttachType = ChipType.PandaCloth,
						Atlas = addAtlas2,
						SpriteName = "Role_Xiaoming",MaxSizeWhenMain=70,MaxSizeWhenAlone=105,MaxSizeWhenAttach=45
					}
				},
				//灯笼
				{
					ChipType.Lantern,
					new IconStruct
					{
						AttachType = ChipType.Lantern,
						Atlas = characterAtlas,
						SpriteName = "Icon_Lantern",MaxSizeWhenMain=70,MaxSizeWhenAlone=105,MaxSizeWhenAttach=45
					}
				}
			};
		}
		
		// ALONE uses SetSpriteDynamicMin with the alone size; MAIN and every other mode use
		// SetSpriteDynamicMax. For a coin, the limits are 70 for main, 80 for alone and 45 for all
		// remaining modes.
		if(_iconType == ATTACHICON_TYPE.MAIN)
		{
			_sprite.SetSpriteDynamicMax(IconSettingMap[_type].Atlas,IconSettingMap[_type].SpriteName,IconSettingMap[_type].MaxSizeWhenMain);
		}else if(_iconType == ATTACHICON_TYPE.ALONE){
			_sprite.SetSpriteDynamicMin(IconSettingMap[_type].Atlas,IconSettingMap[_type].SpriteName,IconSettingMap[_type].MaxSizeWhenAlone);
		}else{
			_sprite.SetSpriteDynamicMax(IconSettingMap[_type].Atlas,IconSettingMap[_type].SpriteName,IconSettingMap[_type].MaxSizeWhenAttach);
		}
	}
	
	/// <summary>
	/// Drawing settings for one chip type. Because this is a struct, reading an entry from the map
	/// yields a copy, and changing that copy does not change the map.
	/// </summary>
	public struct IconStruct
	{
		/// <summary>
		/// Mirrors the dictionary key; SetSprite never reads it.
		/// </summary>
		public ChipType AttachType;
		public UIAtlas Atlas;
		public string SpriteName;
		public int MaxSizeWhenMain;
		public int MaxSizeWhenAlone;
		public int MaxSizeWhenAttach;

		/// <summary>
		/// A positional form of the same fields; the built-in table uses object initializers
		/// instead.
		/// </summary>
		public IconStruct(ChipType _type,UIAtlas _atlas,string _spriteName,int _mainSize,int _aloneSize,int _attachSize)
		{
			AttachType = _type;
			Atlas = _atlas;
			SpriteName = _spriteName;
			MaxSizeWhenMain = _mainSize;
			MaxSizeWhenAlone = _aloneSize;
			MaxSizeWhenAttach = _attachSize;
		}
	}
}
