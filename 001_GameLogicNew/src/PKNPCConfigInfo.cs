/*
 * Reads the PK configuration XML resource once, when PKNPCConfigInfo is constructed, and builds
 * five lookup tables. The tables hold NPC stats by type and level, NPC skill settings by type, AI
 * parameters by level, themes with per-difficulty road lists, and play modes with per-turn data.
 * The structs and classes below each have a string constructor that the loader calls with raw
 * attribute text, and those constructors do the numeric and list parsing. After construction, the
 * getters read the tables; the NPC getters fall back to hard-coded values when a key is absent.
 * PKTheme and PKModel then make random picks over their parsed lists with
 * UnityEngine.Random.Range.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;
using System.Globalization;
/// <summary>
/// Map Key:PKNPCType
/// SettingMap Key:各NPCType下不同NPC
/// AIMap Key:AILevel
/// ThemeMap主题 key:ID
/// ModelMap玩法 key:ID
/// Map Key1:PKNPCType
/// Map Key2:NPC等级
/// </summary>
public class PKNPCConfigInfo
{
	/// <summary>
	/// Outer key is the NPC Type attribute; inner key is NPCProperty.NPCLevel, parsed from each
	/// Detail row's Lv attribute.
	/// </summary>
	public IDictionary<PKNPCType, IDictionary<int, NPCProperty>> Map;
	public IDictionary<PKNPCType, NPCSetting> SettingMap;
	public IDictionary<int, NPCAI> AIMap;
	public IDictionary<int, PKTheme> ThemeMap;
	public IDictionary<int, PKModel> ModelMap;
	/// <summary>
	/// All parsing happens here, eagerly. A missing resource, a malformed number, or a repeated key
	/// throws from the constructor, so no instance is produced in that case.
	/// </summary>
	public PKNPCConfigInfo()
	{
		Map = new Dictionary<PKNPCType, IDictionary<int, NPCProperty>>();
		SettingMap = new Dictionary<PKNPCType, NPCSetting> ();
		AIMap = new Dictionary<int, NPCAI> ();
		ThemeMap = new Dictionary<int, PKTheme> ();
		ModelMap = new Dictionary<int, PKModel> ();
		TextAsset file = (TextAsset)Resources.Load ("XML/PKSystem");
		XmlDocument document = new XmlDocument ();
		document.LoadXml (file.text);
		// These paths are relative to the document, so PKRoot must be the root element of the XML.
		XmlNodeList list = document.SelectNodes ("PKRoot/NPCRoot/NPC");
		XmlElement xmlEle = null;
		for (int i = 0; i < list.Count; i ++) {
			xmlEle = (XmlElement)list [i];
			NPCSetting setting = new NPCSetting(xmlEle.GetAttribute("SkillType"));
			PKNPCType npctype = ExMethod.Convert2EnumType<PKNPCType>(xmlEle.GetAttribute("Type"));
			// Dictionary.Add throws if two NPC elements share the same Type, so each type may
			// appear only once.
			SettingMap.Add(npctype, setting);
			IDictionary<int,NPCProperty> detailmap = new Dictionary<int, NPCProperty>();
			// Selects only the Detail children of the current NPC node, so each type gets its own
			// level table.
			XmlNodeList detaillist = list[i].SelectNodes("Detail");
			XmlElement detailele = null;
			for (int j = 0; j < detaillist.Count; j ++) {
				detailele = (XmlElement)detaillist[j];
				NPCProperty npcpro = new NPCProperty(
					detailele.GetAttribute("Lv"),
					detailele.GetAttribute("HP"),
					detailele.GetAttribute("Atk"),
					detailele.GetAttribute("RS"),
					detailele.GetAttribute("DS"),
					detailele.GetAttribute("ILv"),
					detailele.GetAttribute("AILv"),
					detailele.GetAttribute("CF"),
					detailele.GetAttribute("FF"),
					detailele.GetAttribute("NF"),
					detailele.GetAttribute("MF")
					);
				// Two Detail rows with the same Lv under one NPC make this Add throw.
				detailmap.Add(npcpro.NPCLevel, npcpro);
			}
			Map.Add(npctype, detailmap);
		}

		XmlNodeList list1 = document.SelectNodes ("PKRoot/AIRoot/AI");
		for (int i = 0; i < list1.Count; i ++) {
			xmlEle = (XmlElement)list1 [i];
			NPCAI npcai = new NPCAI(
				xmlEle.GetAttribute("Lv"),
				xmlEle.GetAttribute("SwitchCD"),
				xmlEle.GetAttribute("SwitchPro"),
				xmlEle.GetAttribute("AtkCD"),
				xmlEle.GetAttribute("FarDis"),
				xmlEle.GetAttribute("FollowCD")
				);
			// Keyed by the parsed Lv attribute; a repeated AI level throws here.
			AIMap.Add(npcai.AILevel, npcai);
		}
		XmlNodeList list2 = document.SelectNodes ("PKRoot/ThemeRoot/Theme");
		XmlNodeList period;
		XmlNodeList roadlst;
		// These locals are reassigned on every theme, period and detail iteration, so each theme
		// receives freshly created maps and lists and shares none with the others.
		IDictionary<RoadHardLevel,IDictionary<RoadShapeType,IList<RoadID>>> themedetailmap ;
		IDictionary<RoadShapeType,IList<RoadID>> tmap;
		IList<RoadID> roadlst1 ;
		for (int i = 0; i < list2.Count; i ++) {
			xmlEle = (XmlElement)list2 [i];
			PKTheme theme = new PKTheme(
				xmlEle.GetAttribute("ID"),
				xmlEle.GetAttribute("Name"),
				xmlEle.GetAttribute("Desc"),
				xmlEle.GetAttribute("RecommendRole")
				);
			themedetailmap= new Dictionary<RoadHardLevel,IDictionary<RoadShapeType,IList<RoadID>>>();
			period = list2[i].SelectNodes("Period");
			XmlElement perioddetail = null;
			for (int j = 0; j < period.Count; j ++)
			{
				perioddetail = (XmlElement)period[j];
				RoadHardLevel diffLv = ExMethod.Convert2EnumType<RoadHardLevel>(perioddetail.GetAttribute("Diff"));
				tmap = new Dictionary<RoadShapeType,IList<RoadID>>();
				roadlst = period[j].SelectNodes("Detail");
				XmlElement roaddetail = null;
				for (int k = 0 ; k < roadlst.Count ; k ++)
				{
					roaddetail = (XmlElement)roadlst[k];
					roadlst1 = new List<RoadID> ();
					// Track is a semicolon-separated list. Empty pieces, such as the one left by a
					// trailing separator, are skipped, so "x;y;" splits into three pieces and
					// yields two road IDs.
					string[] roadArr = roaddetail.GetAttribute("Track").Split(';');
					for( int l = 0;l< roadArr.Length ;l++)
					{
						if( !roadArr[l].Equals(string.Empty)) roadlst1.Add(ExMethod.Convert2EnumType<RoadID>(roadArr[l]));
					}
					// Within one Period, each ShapeType may appear only once, or Add throws.
					tmap.Add(ExMethod.Convert2EnumType<RoadShapeType>(roaddetail.GetAttribute("ShapeType")),roadlst1);
				}
				// Each Diff value may appear only once per theme.
				themedetailmap.Add(diffLv,tmap);
			}
			// The road map is attached after construction because PKTheme's constructors take only
			// the scalar attributes.
			theme.SetMap(themedetailmap);
			ThemeMap.Add(theme.ID,theme);
		}

		XmlNodeList modelnode = document.SelectNodes ("PKRoot/ModelRoot/Model");
		for(int i = 0 ;i < modelnode.Count ; i ++)
		{
			xmlEle =(XmlElement)modelnode[i];
			PKModel model = new PKModel(
				xmlEle.GetAttribute("ID"),
				xmlEle.GetAttribute("EntryFee"),
				xmlEle.GetAttribute("Name"),
				xmlEle.GetAttribute("Desc"),
				xmlEle.GetAttribute("ThemeIDLst"),
				xmlEle.GetAttribute("NPCTypeLst")
				);
			// Turns are keyed by their Turn attribute, so turn numbers must be distinct within a
			// model.
			IDictionary<int ,TurnInfo > turnmap = new Dictionary<int ,TurnInfo>();
			XmlNodeList turnlist= modelnode[i].SelectNodes("Period");
			XmlElement turnele = null;
			for( int j = 0; j < turnlist.Count ;j ++)
			{
				turnele =(XmlElement)turnlist[j];
				TurnInfo turnInfo =  new TurnInfo(
					turnele.GetAttribute("Turn"),
					turnele.GetAttribute("Desc"),
					turnele.GetAttribute("SA"),
					turnele.GetAttribute("FA"),
					turnele.GetAttribute("RC"),
					turnele.GetAttribute("RDCR"),
					turnele.GetAttribute("LV"),
					turnele.GetAttribute("RN2C")
					);
				turnmap.Add(turnInfo.ThisTurn,turnInfo);
			}

			model.SetMap(turnmap);
			ModelMap.Add(model.ID,model);
		}
		// Every value has been copied into the dictionaries by this point, so releasing the
		// TextAsset leaves the tables intact.
		Resources.UnloadAsset (file);
	}
	/// <summary>
	/// Gets the NPC property.
	/// </summary>
	/// <returns>The NPC property.</returns>
	/// <param name="_level">NPC等级</param>
	/// <param name="_npcType">NPC类型</param>
	public NPCProperty GetNPCPro(int _level, PKNPCType _npcType)
	{
		// Both keys are checked, so an unknown type or an unknown level returns the default below
		// instead of throwing.
		if (Map.ContainsKey (_npcType) && Map [_npcType].ContainsKey (_level)) {
			return Map[_npcType][_level];
		}
		// The fallback is level 5, HP 35, attack 35 is not it: attack 20, run speed 14, delta
		// speed 0.002, item level 5, AI level 4, and every factor 0.5 paired with 30. A new value
		// is built on each call.
		return new NPCProperty(5, 35, 20, 14f, 0.002f, 5, 4, 
		                       new KeyValuePair<float, int>(0.5f, 30), 
		                       new KeyValuePair<float, int>(0.5f, 30),
		                       new KeyValuePair<float, int>(0.5f, 30),
		                       new KeyValuePair<float, int>(0.5f, 30));
	}
	public NPCSetting GetNPCSetting(PKNPCType _npcType)
	{
		if (SettingMap.ContainsKey (_npcType)) {
			return SettingMap[_npcType];
		}
		// An NPC type with no NPC element falls back to the ScoreBuff skill.
		return new NPCSetting(SkillType.ScoreBuff);
	}
	/// <summary>
	/// 模式一(ID为1)的轮次数
	/// </summary>
	/// <returns>The turn count.</returns>
	public int GetTurnCount()
	{
		// Throws KeyNotFoundException if no Model has ID 1. The count is the number of distinct
		// Turn values parsed for that model.
		return ModelMap [1].TurnInfoMap.Count;
	}

}
/// <summary>
/// NPC的技能配置
/// </summary>
[Serializable]
public struct NPCSetting
{
	public SkillType CurSkillType;
	public NPCSetting(SkillType _skillType)
	{
		CurSkillType = _skillType;
	}
	public NPCSetting(string _skillTypeName)
	{
		CurSkillType = ExMethod.Convert2EnumType<SkillType> (_skillTypeName);
	}
	public override string ToString()
	{
		return CurSkillType.ToString ();
	}
}
/// <summary>
/// NPC的属性
/// </summary>
[Serializable]
public struct NPCProperty
{
	public int NPCLevel;
	public int NPCHP;
	public int NPCAtk;

	public float NPCRunSpeed;
	public float NPCDeltaSpeed;

	public int ItemLevel;
	public int AILevel;

	public KeyValuePair<float ,int> CoinFactor;
	public KeyValuePair<float ,int> FruitFactor;
	public KeyValuePair<float ,int> NumFactor;
	public KeyValuePair<float ,int> MonsterFactor;
	/// <summary>
	/// Used by GetNPCPro's fallback; the string constructor below is the one the XML loader uses.
	/// </summary>
	public NPCProperty(int _level, int _hp, int _atk, float _runSpeed, float _deltaSpeed, int _itemLevel, int _aiLevel,KeyValuePair<float ,int> _cf,  KeyValuePair<float ,int> _ff, KeyValuePair<float ,int> _nf, KeyValuePair<float ,int>  _mf)
	{
		NPCLevel = _level;
		NPCHP = _hp;
		NPCAtk = _atk;
		NPCRunSpeed = _runSpeed;
		NPCDeltaSpeed = _deltaSpeed;
		ItemLevel = _itemLevel;
		AILevel =_aiLevel;
		CoinFactor = _cf;
		FruitFactor = _ff;
		NumFactor = _nf;
		MonsterFactor = _mf;
	}
	public NPCProperty(string _level, string _hp, string _atk, string _runSpeed, string _deltaSpeed, string _itemLevel, string _aiLevel, string _cf, string _ff, string _nf, string _mf)
	{
		// Integers are parsed with int.Parse and no culture argument, so a non-numeric or empty
		// attribute throws FormatException.
		NPCLevel = int.Parse (_level);
		NPCHP = int.Parse (_hp);
		NPCAtk = int.Parse (_atk);
		// Speeds are parsed with the invariant culture, so the XML always uses a decimal point.
		NPCRunSpeed = float.Parse (_runSpeed, CultureInfo.InvariantCulture);
		NPCDeltaSpeed = float.Parse (_deltaSpeed, CultureInfo.InvariantCulture);
		ItemLevel = int.Parse (_itemLevel);
		AILevel = int.Parse (_aiLevel);
		CoinFactor = getKeyValue (_cf);
		FruitFactor = getKeyValue (_ff);
		NumFactor = getKeyValue (_nf);
		MonsterFactor = getKeyValue (_mf);
	}
	/// <summary>
	/// Expects text of the form "float;int". For example, "0.5;30" gives key 0.5 and value 30. Text
	/// with no semicolon throws IndexOutOfRangeException, and any pieces after the second are
	/// ignored.
	/// </summary>
	static private KeyValuePair<float, int> getKeyValue(string _src)
	{
		string[] nf = _src.Split (';');
		return new KeyValuePair<float, int> (float.Parse (nf[0], CultureInfo.InvariantCulture), int.Parse (nf[1]));
	}
	public override string ToString()
	{
		// Emits the scalar stats tab-separated on one line, then the four factors as key:value
		// pairs on a second line.
		return NPCLevel.ToString () +
			"\t" + 	NPCHP.ToString ()+
			"\t" + 	NPCAtk.ToString ()+
			"\t" + 	NPCRunSpeed.ToString ()+
			"\t" + 	NPCDeltaSpeed.ToString ()+
			"\t" + 	ItemLevel.ToString ()+
			"\t" +    AILevel.ToString ()+
			"\n" +
			CoinFactor.Key+":"+CoinFactor.Value+
			"\t\t" +FruitFactor.Key+":"+FruitFactor.Value+
			"\t\t" +NumFactor.Key+":"+NumFactor.Value+
			"\t\t" +MonsterFactor.Key+":"+MonsterFactor.Value;
	}
}
/// <summary>
/// NPC的AI配置
/// </summary>
[Serializable]
public struct NPCAI
{
	public int AILevel;
	public float SwitchCD;
	public int SwitchPro;
	public float AtkCD;
	public int FarDis;
	public float FollowCD;
	public NPCAI(int _level, float _switchCD, int _switchPro, float _atkCD, int _farDis, float _followCD)
	{
		AILevel = _level;
		SwitchCD = _switchCD;
		SwitchPro = _switchPro;
		AtkCD = _atkCD;
		FarDis = _farDis;
		FollowCD = _followCD;
	}
	public NPCAI(string _level, string _switchCD, string _switchPro, string _atkCD, string _farDis, string _followCD)
	{
		// Same parsing rules as NPCProperty: the float fields use the invariant culture, so the
		// XML must write decimals with a point, while the integer fields use plain int.Parse.
		AILevel = int.Parse (_level);
		SwitchCD = float.Parse (_switchCD, CultureInfo.InvariantCulture);
		SwitchPro = int.Parse (_switchPro);
		AtkCD = float.Parse (_atkCD, CultureInfo.InvariantCulture);
		FarDis = int.Parse (_farDis);
		FollowCD = float.Parse (_followCD, CultureInfo.InvariantCulture);
	}
	public override string ToString()
	{
		return AILevel.ToString() +
			"\t" + SwitchCD.ToString() +
				"\t" +	SwitchPro.ToString() +
				"\t" +    AtkCD.ToString() +
				"\t" +    FarDis.ToString() +
					"\t" +FollowCD.ToString();
	}
}
/// <summary>
/// 玩法-PK主题 模板
/// </summary>
[Serializable]
public class PKTheme
{
	public int ID;
	public string Name;
	public string Desc;
	public int RecommendRole ;
	/// <summary>
	/// 各难度的道路轨迹配置
	/// </summary>
	public IDictionary<RoadHardLevel, IDictionary<RoadShapeType,IList<RoadID>>> PeriodRoadMap;
	public PKTheme(int _id, string _name, string _desc ,int _roleID)
	{
		ID = _id;
		Name = _name;
		Desc = _desc;
		RecommendRole = _roleID;
	}
	public PKTheme(string _id,string _name , string _desc ,string _roleID)
	{
		ID = int.Parse(_id);
		Name = _name ;
		Desc = _desc ;
		// The attribute holds a role name, which GetTypeByName converts to the integer stored
		// here.
		RecommendRole = GameLogicNew.RoleLogicNew.HeroType.GetTypeByName( _roleID );
	}
	/// <summary>
	/// Stores the given map reference as is, so later changes to that dictionary show through this
	/// theme.
	/// </summary>
	public void SetMap( IDictionary<RoadHardLevel, IDictionary<RoadShapeType,IList<RoadID>>> _map)
	{
		PeriodRoadMap = _map;
	}
	public override string ToString()
	{
		string msg = ID.ToString()+ "\t"+Name+ "\t"+Desc+ "\t"+RecommendRole.ToString() + "\n";
		// PeriodRoadMap stays null until SetMap is called, so calling this before SetMap throws
		// NullReferenceException.
		foreach(KeyValuePair<RoadHardLevel ,IDictionary<RoadShapeType,IList<RoadID>>> pair in PeriodRoadMap)
		{
			msg += pair.Key.ToString() +"\t";
			foreach(KeyValuePair<RoadShapeType ,IList<RoadID>>  pair2 in pair.Value)
			{
				msg += pair2.Key.ToString()+"\t";
				foreach(RoadID id in pair2.Value)
				{
					msg += id.ToString()+";";
				}
			}
			msg+="\n";
		}
		return msg;
	}
	public RoadID RndRoadID(RoadHardLevel _hardLevel , RoadShapeType _shapeType)
	{
		// The integer overload of Random.Range excludes its maximum, so the index runs from 0 to
		// Count-1. An unknown difficulty or shape throws KeyNotFoundException, and an empty road
		// list gives index 0 into an empty list, which throws.
		return PeriodRoadMap[_hardLevel][_shapeType][UnityEngine.Random.Range(0,PeriodRoadMap[_hardLevel][_shapeType].Count)];
	}
}
/// <summary>
/// 玩法-PK模式 模板
/// </summary>
[Serializable]
public class PKModel
{
	public int ID;
	public CurrencyTypeValuePair EntryFee ;
	public string Name;
	public string Desc;
	public IList<int> ThemeIDLst;//该模式支持的主题PK配置ID
	public IList<PKNPCType> NPCTypeLst;//该模式支持的NPCType列表
	public IDictionary<int, TurnInfo> TurnInfoMap;
	/// <summary>
	/// Reuses the same list parsers as the string constructor, so both constructors accept
	/// identical theme and NPC type text.
	/// </summary>
	public PKModel(int _id,CurrencyTypeValuePair _entryFee ,  string _name, string _desc, string _theme, string _npcType)
	{
		ID = _id;
		EntryFee = _entryFee;
		Name = _name ;
		Desc = _desc ;
		ThemeIDLst = getThemeLst (_theme);
		NPCTypeLst = getNPCTypeLst (_npcType);
	}
	public PKModel(string _id,string _entryFee , string _name, string _desc, string _theme, string _npcType)
	{
		ID = int.Parse(_id);
		EntryFee = new CurrencyTypeValuePair(_entryFee);
		Name = _name ;
		Desc = _desc ;
		ThemeIDLst = getThemeLst (_theme);
		NPCTypeLst = getNPCTypeLst (_npcType);
	}
	/// <summary>
	/// Splits on semicolons and skips empty pieces, so "1;2;" yields [1, 2]; a non-numeric piece
	/// throws FormatException.
	/// </summary>
	private IList<int> getThemeLst(string _theme)
	{
		IList<int> list = new List<int> ();
		string[] tArr = _theme.Split (';');
		for (int i = 0; i < tArr.Length; i ++) {
			if( !tArr[i].Equals(string.Empty))
				list.Add( int.Parse(tArr[i]) );
		}
		return list;
	}
	/// <summary>
	/// Same splitting rule as getThemeLst, with each piece converted to a PKNPCType.
	/// </summary>
	private IList<PKNPCType> getNPCTypeLst(string _npcType)
	{
		IList<PKNPCType> list = new List<PKNPCType> ();
		string[] nArr = _npcType.Split (';');
		for (int i = 0; i < nArr.Length; i ++) {
			if( !nArr[i].Equals(string.Empty))
				list.Add(ExMethod.Convert2EnumType<PKNPCType>(nArr[i]));
		}
		return list;
	}
	public void SetMap(IDictionary<int ,TurnInfo > _map)
	{
		TurnInfoMap = _map;
	}
	public override string ToString ()
	{
		string msg = ID.ToString()
			+"\t"+EntryFee.CurrencyType.ToString()+":"+EntryFee.CurrencyValue.ToString()
				+"\t"+Name
					+"\t"+Desc
						+"\n";
		// TurnInfoMap is null until SetMap is called, so printing before SetMap throws
		// NullReferenceException.
		foreach(KeyValuePair<int ,TurnInfo > pair in TurnInfoMap)
		{
			msg+= pair.Key.ToString()+"\t"+pair.Value.ToString()+"\n";
		}
		return msg;
	}
	/// <summary>
	/// 随机获取该模式可选PK主题
	/// </summary>
	/// <returns>The theme ID.</returns>
	public int RndThemeID()
	{
		// Any listed theme can be returned, each with equal chance. An empty ThemeIDLst makes the
		// index 0, and reading index 0 of an empty list throws.
		int index = UnityEngine.Random.Range(0, ThemeIDLst.Count);
		return ThemeIDLst [index];
	}
	/// <summary>
	/// NPC类型，从给定模式未使用过的NPC类型中随机一个
	/// </summary>
	/// <returns>The NPC type.</returns>
	public PKNPCType RndNPCType(IList<PKNPCType> _usedLst)
	{
		// The list is copied so removing used types never changes NPCTypeLst itself. List.Remove
		// drops only the first match, so a type listed twice stays available once after being
		// used.
		IList<PKNPCType> copyLst = new List<PKNPCType> (NPCTypeLst);
		foreach (PKNPCType type in _usedLst) {
			if( copyLst.Contains(type))
				copyLst.Remove( type );
		}
		// For example, with NPCTypeLst {A, B, C} and used {B}, the pick is made from {A, C}. When
		// every type has been used, the copy is empty and indexing it throws.
		int index = UnityEngine.Random.Range(0, copyLst.Count);
		return copyLst [index];
	}
}
/// <summary>
/// 对于PK模式-轮次信息
/// </summary>
[Serializable]
public class TurnInfo
{
	/// <summary>
	/// Serves as the key in PKModel.TurnInfoMap and is parsed from the Turn attribute.
	/// </summary>
	public int ThisTurn;
	public string Desc;
	public string SuccessAward;
	public string FailAward;
	public CurrencyTypeValuePair ReplayCost;
	public string RoadDiffChangeRuleParam;
	public string NPCLevelComputeRuleParam;
	public int RoadNumberToChange;
	public TurnInfo(int _turn, string _desc, string _sa, string _fa, CurrencyTypeValuePair _rc, string _rdrp, string _npclcrp, int _rn2c)
	{
		ThisTurn = _turn;
		Desc = _desc;
		SuccessAward = _sa;
		FailAward = _fa;
		ReplayCost = _rc;
		RoadDiffChangeRuleParam = _rdrp;
		NPCLevelComputeRuleParam = _npclcrp;
		RoadNumberToChange = _rn2c;
	}
	public TurnInfo(string _turn , string _desc , string _sa , string _fa , string _rc  , string _rdrp , string _npclcrp , string _rn2c)
	{
		// Only the turn number, the replay cost and RoadNumberToChange are converted here. The
		// award and rule parameter strings are stored unparsed, for whatever code interprets them.
		ThisTurn = int.Parse (_turn);
		Desc = _desc;
		SuccessAward = _sa;
		FailAward = _fa;
		ReplayCost = new CurrencyTypeValuePair (_rc);
		RoadDiffChangeRuleParam = _rdrp;
		NPCLevelComputeRuleParam = _npclcrp;
		RoadNumberToChange = int.Parse( _rn2c );
	}
	public override string ToString()
	{
		// Produces one tab-separated line, with the replay cost written as type:value.
		return ThisTurn.ToString()
			+"\t"+Desc
				+"\t"+SuccessAward
					+"\t"+FailAward
						+"\t"+ReplayCost.CurrencyType.ToString()+":"+ReplayCost.CurrencyValue.ToString()
							+"\t"+RoadDiffChangeRuleParam
								+"\t"+NPCLevelComputeRuleParam
									+"\t"+RoadNumberToChange;
	}
}
