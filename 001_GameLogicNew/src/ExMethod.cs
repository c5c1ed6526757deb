/*
 * Collects static extension helpers used across the game: camera clip planes, hierarchy lookups,
 * collection and dictionary queries, currency checks and deductions against a balance map, integer
 * and string encoding (XOR/NOT masking, Base64, DES), NGUI sprite, label and bar setters, enum and
 * string parsing, and Vector3 component setters. The methods share no state except IntKey, which
 * is computed once from the device identifier, and the keys read from Common. Spending currency
 * takes two steps: IsCurrencyEnough checks the balance and may show a prompt, and UseCurrency only
 * deducts.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using LitJson;
using System.IO;
using System.Xml;
using System.Linq;

public static class ExMethod
{
	/// <summary>
	/// Computed once when ExMethod is first used. It is the absolute hash of the device identifier,
	/// so IntEncry values are tied to a key derived from this device.
	/// </summary>
	public static int IntKey = Math.Abs(SystemInfo.deviceUniqueIdentifier.GetHashCode());


	#region camera
	/// <summary>
	/// Both parameters default to 0, so calling it with no arguments collapses the clip range to
	/// zero.
	/// </summary>
	public static void SetViewArea(this Camera camera, float _near = 0f, float _far = 0f)
	{
		camera.nearClipPlane = _near;
		camera.farClipPlane =  _far;
	}
	#endregion

	#region transform

	/// <summary>
	/// 获得某个连通预设中所有的节点
	/// </summary>
	public static Transform GetWholeTrans(this Transform trans){
		Transform t = trans;
		// Climbs toward the root, starting with trans itself, and stops at the first node whose
		// name ends in "(Clone)" (the suffix Unity gives instantiated copies) or at the root. For
		// example, in Level(Clone)/Road/Tile, Tile returns Level(Clone).
		while(t.parent != null)
		{
			if(t.gameObject.name.EndsWith("(Clone)")) break;
			
			t = t.parent;
		}
		
		return t;
	}
	#endregion
	#region Array

	public static T GetArrValueByIndex<T>(this T[] arr, int _index = 0)
	{
		// Any out-of-range index, negative ones included, falls back to element 0: index 5 on a
		// 3-element array returns arr[0]. An empty array still throws, because arr[0] does not
		// exist.
		if(_index >= 0 && _index < arr.Length)
			return arr[_index];
		else
			return arr[0];
	}

	public static int GetIndex<T>(this IList<T> _lst, T _obj)
	{
		// Returns the first position whose element Equals _obj, or -1 when Contains finds no
		// match.
		if(_lst.Contains(_obj))
		{
			for(int i=0; i<_lst.Count; i++)
			{
				if(_lst[i].Equals(_obj))
				{
					return i;
				}
			}
		}
		return -1;
	}
	#endregion

	#region Obj

	public static void ChangeTex(this GameObject obj, Texture tex)
	{
		obj.renderer.material.mainTexture = tex;
	}

	/// <summary>
	/// 货币是否足够
	/// </summary>
	public static bool IsCurrencyEnough(this IDictionary<CURRENCY_TYPE,CurrencyTypeValuePair>CurrencyInfoMap, CurrencyTypeValuePair[] _currencyInfoArr)
	{
		CurrencyTypeValuePair currencyInfo = null;
		// Stops at the first requirement the balance cannot cover, and an empty array returns
		// true. Both sides are cast to int, so fractions are truncated before comparing. Every
		// required type must be a key in CurrencyInfoMap.
		for (int i=0; i < _currencyInfoArr.Length; i++)
		{
			currencyInfo = _currencyInfoArr[i];
			if((int)CurrencyInfoMap[currencyInfo.CurrencyType].CurrencyValue < (int)currencyInfo.CurrencyValue)
			{
				// The shortage prompt is skipped while any of the three purchase flags is set.
				// False is returned either way.
				if(UnLockCharacterWin.m_pInstance.buyRoleIAP == false && MainPanelLogic.m_pIns.buyItem == false && Singleton<QuestionLogic>.Instance.BuyQuesChance == false) PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(currencyInfo.CurrencyType,(int)currencyInfo.CurrencyValue);
				return false;
			}
		}
		return true; 
	}
	/// <summary>
	/// Single-requirement form of the check above, with the same int truncation and prompt
	/// conditions.
	/// </summary>
	public static bool IsCurrencyEnough(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> CurrencyInfoMap, CurrencyTypeValuePair _currencyInfoArr)
	{
			if((int)CurrencyInfoMap[_currencyInfoArr.CurrencyType].CurrencyValue < (int)_currencyInfoArr.CurrencyValue)
			{
				if(UnLockCharacterWin.m_pInstance.buyRoleIAP == false && MainPanelLogic.m_pIns.buyItem == false && Singleton<QuestionLogic>.Instance.BuyQuesChance == false) PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(_currencyInfoArr.CurrencyType,(int)_currencyInfoArr.CurrencyValue);
				return false;
			}
		return true; 
	}
	/// <summary>
	/// 货币是否足够
	/// </summary>
	public static bool IsCurrencyEnoughNoPop(this IDictionary<CURRENCY_TYPE,CurrencyTypeValuePair>CurrencyInfoMap, CurrencyTypeValuePair[] _currencyInfoArr)
	{
		CurrencyTypeValuePair currencyInfo = null;
		for (int i=0; i < _currencyInfoArr.Length; i++)
		{
			currencyInfo = _currencyInfoArr[i];
			// Same int-truncated comparison as IsCurrencyEnough, but a shortfall only returns
			// false and shows no prompt.
			if((int)CurrencyInfoMap[currencyInfo.CurrencyType].CurrencyValue < (int)currencyInfo.CurrencyValue)
			{
				return false;
			}
		}
		return true; 
	}
	/// <summary>
	///  消耗货币
	/// </summary>
	public static void UseCurrency(this IDictionary<CURRENCY_TYPE,CurrencyTypeValuePair>CurrencyInfoMap, CurrencyTypeValuePair[] _currencyInfoArr)
	{
		CurrencyTypeValuePair currencyInfo = null;
		for (int i=0; i<_currencyInfoArr.Length; i++)
		{
			currencyInfo = _currencyInfoArr[i];
			// Deducts each amount, cast to int, without checking sufficiency here. That check
			// belongs to IsCurrencyEnough, which should be called first.
			CurrencyInfoMap[currencyInfo.CurrencyType].UseCurrency((int)currencyInfo.CurrencyValue);
		}
	}

	public static void UseCurrency(this IDictionary<CURRENCY_TYPE,CurrencyTypeValuePair>CurrencyInfoMap, CurrencyTypeValuePair _currencyInfoArr)
	{			
			CurrencyInfoMap[_currencyInfoArr.CurrencyType].UseCurrency((int)_currencyInfoArr.CurrencyValue);
	}
	
	/// <summary>
	/// 加密
	/// </summary>
	public static int Encrypt(this int _srcInt)
	{
		// XORs with Common.KeyInt, then applies bitwise NOT. Decrypt undoes this because ~~x is x
		// and XORing the same key twice cancels out. With a key of 3, 5 becomes ~(5^3) = ~6 = -7,
		// and Decrypt(-7) = 6^3 = 5.
		return ~(_srcInt ^ Common.KeyInt);
	}
	/// <summary>
	/// 解密
	/// </summary>
	public static int Decrypt(this int _srcInt)
	{
		// NOT binds tighter than XOR, so this computes (~_srcInt) ^ KeyInt, the exact inverse of
		// Encrypt.
		return ~_srcInt ^ Common.KeyInt;
	}
	
	/// <summary>
	/// Base64加密
	/// </summary>
	public static string Base64Encode(this string _srcStr)
	{
		// Converts to UTF-8 bytes, then Base64. This is reversible encoding, not encryption, and
		// it matches Base64Encry below.
		byte[] bytes = Encoding.UTF8.GetBytes(_srcStr);
		return Convert.ToBase64String(bytes);
	}
	/// <summary>
	///  Base64解密
	/// </summary>
	public static string Base64Decode(this string _srcStr)
	{
		// Throws FormatException if the input is not valid Base64.
		byte[] outputb = Convert.FromBase64String(_srcStr);
		return Encoding.UTF8.GetString(outputb);
	}
	
	/// <summary>
	/// 加密字符串
	/// </summary>
	public static string EncryptDES(this string encryptString, string encryptKey = "")
	{
		try
		{
			byte[] keys;
			// Keys shorter than 8 characters, including the empty default, fall back to
			// Common.KeyChars1. Longer keys are cut to their first 8 characters, because DES takes
			// an 8-byte key.
			if (encryptKey.Length < 8)
			{
				keys = Common.KeyChars1;
			}
			else
			{
				keys = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
			}
			
			// The IV always comes from Common.KeyChars2, so the same plaintext and key always
			// produce the same ciphertext.
			byte[] IV = Common.KeyChars2;
			byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
			
			DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
			MemoryStream mStream = new MemoryStream();
			CryptoStream cStream = new CryptoStream(mStream,dCSP.CreateEncryptor(keys, IV),CryptoStreamMode.Write);
			cStream.Write(inputByteArray, 0, inputByteArray.Length);
			// FlushFinalBlock writes the padded last block. Without it the output would be cut
			// short.
			cStream.FlushFinalBlock();
			// The ciphertext is returned as Base64, the form DecryptDES expects.
			return Convert.ToBase64String(mStream.ToArray());
		}
		catch
		{
			// On any exception the input string is returned as it is.
			return encryptString;
		}
	}
	/// <summary>
	/// 解密字符串
	/// </summary>
	public static string DecryptDES(this string decryptString, string decryptKey = "")
	{
		try
		{
			byte[] keys;
			// Uses the same key rule as EncryptDES, so the key must match the one used for
			// encryption.
			if (decryptKey.Length < 8)
			{
				keys = Common.KeyChars1;
			}
			else
			{
				keys = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
			}
			
			byte[] IV = Common.KeyChars2;
			// Invalid Base64 throws here and is caught below.
			byte[] inputByteArray = Convert.FromBase64String(decryptString);
			
			DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
			MemoryStream mStream = new MemoryStream();
			CryptoStream cStream = new CryptoStream(mStream,dCSP.CreateDecryptor(keys, IV),CryptoStreamMode.Write);
			cStream.Write(inputByteArray, 0, inputByteArray.Length);
			cStream.FlushFinalBlock();
			return Encoding.UTF8.GetString(mStream.ToArray());
		}
		catch
		{
			// A failed decryption, such as input that is not Base64, returns the input unchanged.
			return decryptString;
		}
	}

	#region Sprite

	/// <summary>
	/// 动态设置sprite的大小（最大值）
	/// </summary>
	/// <param name='_sprite'>
	/// _atlas:设置的图集
	/// _spriteName:sprite 显示的名字
	/// _maxWidth，_maxHeight :最大的宽高  -1认为没有最大值限制
	/// </param>
	public static void SetSpriteDynamicMax(this UISprite _sprite, UIAtlas _atlas, string _spriteName, int _maxWidth, int _maxHeight)
	{
		// Starts from the sprite's native pixel size with a free aspect ratio, and after that can
		// only shrink it.
		SetSpriteDynamic(_sprite, _atlas, _spriteName);

	// Only the width limit is checked for -1. The height limit is compared as given.
	if(_maxWidth < 0) 
		return;
			
		if(_sprite.width >  _maxWidth)
		{
			// Locking the ratio to width before setting it lets NGUI scale the height along with
			// it. For example, native 200x100 with limits 100x100 ends at 100x50, so the height
			// test below then passes.
			_sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			_sprite.width = _maxWidth;
		}
		if(_sprite.height > _maxHeight)
		{
			_sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			_sprite.height = _maxHeight;
		}
	}

		public static void SetSpriteDynamicMax(this UISprite _sprite, UIAtlas _atlas, string _spriteName, int _maxWidth)
	{
		// One limit serves both sides, keeping the sprite inside a square.
		_sprite.SetSpriteDynamicMax(_atlas, _spriteName, _maxWidth, _maxWidth);
	}

	/// <summary>
	/// 动态设置sprite的大小（最小值）
	/// </summary>
	/// <param name='_sprite'>
	/// _atlas:设置的图集
	/// _spriteName:sprite 显示的名字
	/// _minWidth，_minHeight :最小的宽高  -1认为没有最小值限制
	/// </param>
	public static void SetSpriteDynamicMin(this UISprite _sprite, UIAtlas _atlas, string _spriteName, int _minWidth, int _minHeight)
	{
		// Same pattern as the max version, but it grows the sprite, height first and then width.
		SetSpriteDynamic(_sprite, _atlas, _spriteName);
		
		if(_minWidth < 0)
			return;
		
		if(_sprite.height < _minHeight) 
		{
			// Example: native 40x20 with minimum 60x60. The height 20 becomes 60, the width
			// follows to 120, and the width test below then passes.
			_sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			_sprite.height = _minHeight;
		}
		if(_sprite.width < _minWidth)
		{
			_sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			_sprite.width = _minWidth;
		}
	}

	public static void SetSpriteDynamicMin(this UISprite _sprite, UIAtlas _atlas, string _spriteName, int _minWidth)
	{
		_sprite.SetSpriteDynamicMin(_atlas, _spriteName, _minWidth, _minWidth);
	}
	/// <summary>
	/// 动态设置sprite（原始大小）
	/// </summary>
	/// <param name='_sprite'>
	/// _atlas:设置的图集
	/// _spriteName:sprite 显示的名字
	/// </param>
	public static void SetSpriteDynamic(this UISprite _sprite, UIAtlas _atlas, string _spriteName)
	{
		_sprite.atlas = _atlas;
		
		_sprite.spriteName = _spriteName;
		// Resetting to Free before MakePixelPerfect stops a ratio lock left by an earlier Max or
		// Min call from distorting the native size.
		_sprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		_sprite.MakePixelPerfect();
	}
	

	
	#endregion

	#region label
	/// <summary>
	/// 设置 UILabel 的text值
	/// </summary>
	public static void SetText(this  UILabel label, object _value)
	{
		// A null label is ignored, but _value must not be null because ToString is called on it.
		if(label != null)
		{
			label.text = _value.ToString();
		}
	}
	/// <summary>
	/// 在原来的text上继续加字符
	/// </summary>
	public static void AddText(this  UILabel label, object _value)
	{
		if(label != null)
		{
			label.text += _value.ToString();
		}
	}
	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <param name="local">Local.</param>
	/// <param name="_value">_value.</param>
	public static void SetText(this  UILocalize local, object _value)
	{
		// Only active objects get the new key. Inactive ones keep their current key.
		if(local.gameObject.activeSelf)
		{
			local.key = _value.ToString();
		}
		
	}

	/// <summary>
	/// Same UTF-8 and Base64 steps as Base64Encode.
	/// </summary>
	public static string Base64Encry(this string  srcTxt)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(srcTxt);
		return Convert.ToBase64String(bytes);
	}
	
	public static string Base64Decry(this string  srcTxt)
	{ 
		byte[] outputb = Convert.FromBase64String(srcTxt);
		return Encoding.UTF8.GetString(outputb);
	}


	#endregion

	/// <summary>
	/// 加密
	/// </summary>
	/// <param name="srcInt">加密前的值</param>
	/// <returns>加密后的值</returns>
	public static int IntEncry(this int srcInt)
	{
		// Same masking as Encrypt, but keyed by the device-based IntKey instead of Common.KeyInt.
		// Values from this method must be decoded with IntDecry, not Decrypt.
		return ~(srcInt ^ IntKey);
	}

	/// <summary>
	/// 解密
	/// </summary>
	/// <param name="srcInt">加密后的值</param>
	/// <returns>解密后的</returns>
	public static int IntDecry(this int srcInt)
	{
		return ~srcInt ^ IntKey;
	}

	/// <summary>
	/// 隐藏整个路点（找到最上层的）
	/// </summary>
	public static void HideWholeGameobject(this Transform trans)
	{
		// Same upward search as GetWholeTrans, then deactivates the node it finds, which hides its
		// whole subtree.
		Transform t = trans;
		while(t.parent != null)
		{
			if(t.gameObject.name.EndsWith("(Clone)")) break;
			
			t = t.parent;
		}
		t.gameObject.SetActive(false);
	}
	/// <summary>
	/// Gameobject的隐藏
	/// </summary>
	public static void HideWholeGameobject(this GameObject obj)
	{
		obj.transform.HideWholeGameobject();
	}
	
	/// <summary>
	/// 根据大于的key取得对应的value
	/// </summary>
	public static T GetResultByKey<T>(this IDictionary<int, T> dic, int _key)
	{
		// Assumes entries enumerate in ascending key order. It returns the value of the first key
		// greater than _key, or else the last entry's value. With keys 10, 20, 30: _key 15 gives
		// 20's value, 5 gives 10's, and 30 or more gives 30's. An empty dictionary returns
		// default(T).
		KeyValuePair<int, T> rst = new KeyValuePair<int, T>();
		foreach (var item in dic)
		{
			rst = item;
			if(_key < item.Key)
			{
				return item.Value;
			}
		}

		return rst.Value;
	}

	/// <summary>
	/// 获取随机键
	/// </summary>
	public static T RandKey<T,V>(this IDictionary<T,V> Dic){
		IList<T> ls = new List<T>(Dic.Keys);
		// Random.Range with ints excludes its upper bound, so each key is equally likely. An empty
		// dictionary makes ls[0] throw.
		return ls[UnityEngine.Random.Range(0, ls.Count)];
	}


	/// <summary>
	/// 根据键值
	/// </summary>
	public static T GetValueByKey<S, T>(this IDictionary<S, T> dic, S _key, T _defaultValue = default(T))
	{
		// Missing keys return _defaultValue, which is default(T) unless a value is given.
		if(dic.ContainsKey(_key))
			return dic[_key];
		else
			return _defaultValue;
	}

	public static string GetAttributeValue(this XmlElement xe, string _key, string _defaultValue = "")
	{
		// Absent attributes return _defaultValue instead of the empty string GetAttribute would
		// give.
		if(xe.HasAttribute(_key)){
			return xe.GetAttribute(_key);
		}else{
			return _defaultValue;
		}
	}

	public static CurrencyTypeValuePair[] Conver2CurrencyTypeValuePairArr(this string unlockNeedValueStr)
	{
		List<CurrencyTypeValuePair> lstCurTypeValuePair = new List<CurrencyTypeValuePair>();

		// Entries are separated by ';' and each must be exactly one type:value pair. Empty pieces
		// and pieces with more or fewer colons are skipped. For example, "A:10;;B:5:1;C:3" keeps
		// only "A:10" and "C:3".
		string[] currencyTypeValueStrArr = unlockNeedValueStr.Split(';');
		for (int i = 0; i < currencyTypeValueStrArr.Length; i++)
		{
			if(currencyTypeValueStrArr[i].Equals(string.Empty) || currencyTypeValueStrArr[i].Split(':').Length != 2)
				continue;

			lstCurTypeValuePair.Add(new CurrencyTypeValuePair(currencyTypeValueStrArr[i]));
		}

		return lstCurTypeValuePair.ToArray();
	}

		public static int[] String2Array(this string strs)
	{
		// Takes the first two ':'-separated parts as ints, so "3:7" gives {3, 7}. Extra parts are
		// ignored. Fewer than two parts, or text that is not numeric, throws.
		string[] arr = strs.Split(':');
		int[] rArr = new int[]{int.Parse(arr[0]),int.Parse(arr[1])};
		return rArr;
	}


	/// <summary>
	/// Gets the value list.
	/// </summary>
	/// <returns>The value list.</returns>
	/// <param name="dic">Dic.</param>
	/// <typeparam name="S">The 1st type parameter.</typeparam>
	/// <typeparam name="T">The 2nd type parameter.</typeparam>
	public static List<T> GetValuesLst<S, T>(this IDictionary<S, T> dic)
	{
		// Copies into a new list in enumeration order, so later changes to dic do not alter the
		// list.
		List<T> lst = new List<T>();
		foreach (T tempValue in dic.Values)
		{
			lst.Add(tempValue);
		}
		return lst;
	}

	/// <summary>
	/// Gets the key list.
	/// </summary>
	/// <returns>The key list.</returns>
	/// <param name="dic">Dic.</param>
	/// <typeparam name="S">The 1st type parameter.</typeparam>
	/// <typeparam name="T">The 2nd type parameter.</typeparam>
	public static List<S> GetKeysLst<S, T>(this IDictionary<S, T> dic)
	{
		// Same copy as GetValuesLst, applied to the keys.
		List<S> lst = new List<S>();
		foreach (S item in dic.Keys)
		{
			lst.Add(item);
		}
		
		return lst;
	}


	public static T Convert2EnumType<T>(this string enumStr) where T :  struct
	{
		// Enum.Parse is case-sensitive here and throws ArgumentException for an unknown name. It
		// also accepts numeric strings.
		return (T)Enum.Parse(typeof(T), enumStr);
	}

	/// <summary>
	/// 确定 枚举 是否包含 字符串
	/// </summary>
	public static bool IsEnumType<T>( this string enumStr) where T :  struct
	{ 
		// Matches declared names exactly, so numeric strings or different casing return false. A
		// true result means Convert2EnumType will succeed on the same string.
		return Enum.GetNames(typeof(T)).Contains(enumStr);
	}

	/// <summary>
	/// 数组是否包含此值
	/// </summary>
	/// <returns><c>true</c>, if contains was arred, <c>false</c> otherwise.</returns>
	/// <param name="Arr">Arr.</param>
	/// <param name="_item">_item.</param>
	public static bool Contains<T>(this T[] Arr, T _item)
	{
		// Compares with Equals from the start and stops at the first match.
		for(int i=0; i<Arr.Length; i++)
		{
			if(Arr[i].Equals(_item)) return true;
		}
		return false;
	}


	/// <summary>
	/// 根据值值获得键
	/// </summary>
	/// <returns>The value by key.</returns>
	/// <param name="dic">Dic.</param>
	/// <param name="_value">_value.</param>
	/// <typeparam name="S">The 1st type parameter.</typeparam>
	/// <typeparam name="T">The 2nd type parameter.</typeparam>
	public static S GetKeyByValue<S, T>(this IDictionary<S, T> dic, T _value) where T : struct 
	{
		// Returns the first key in enumeration order whose value Equals _value. With no match it
		// returns default(S), for example 0 for int keys, which cannot be told apart from a real
		// key 0.
		foreach (KeyValuePair<S, T> item in dic) {
			T value = item.Value;
				if (value.Equals(_value)) 
				{
					return item.Key;
				}
		}

				return default(S);
	}
	#endregion

	/// <summary>
	/// 重写NGUISlider value赋值为0 逻辑
	/// </summary>
	/// <param name="slider">Slider.</param>
	/// <param name="_value">Value.</param>
	public static void SetValue(this UISlider slider, float _value = 0)
	{
		slider.value = _value;
	}
	public static void SetValue(this UIProgressBar progressBar, float _value = 0)
	{
		progressBar.value = _value;
	}
	public static void SetValue(this UISprite uiSprite, float _value = 0)
	{
		// For a sprite, the value is written to fillAmount rather than to a value property.
		uiSprite.fillAmount = _value;
	}
	/// <summary>
	/// 重写NGUIToggle value赋值为0 逻辑
	/// </summary>
	/// <param name="toggle">Toggle.</param>
	/// <param name="_value">Value.</param>
	public static void SetValue(this UIToggle toggle, bool _value)
	{
		toggle.value = _value;
	}


	
	public static RoadShapeType GetTransType(this RoadShapeType _curSType, RoadShapeType _nextType)
	{
		// Packs the two shapes as current*10 + next, so 1 and 2 give 12. The code is distinct only
		// while next stays within 0-9, and the cast does not check that RoadShapeType defines the
		// result.
		return (RoadShapeType)((int)_curSType*10 + (int)_nextType);
	}

	/// <summary>
	/// 设置新的坐标x
	/// </summary>
	public static Vector3 SetX(this Vector3 vec, float _x)
	{
		// Vector3 is a struct, so vec is a copy and the original is unchanged. The caller must use
		// the returned vector, and the same holds for SetY and SetZ.
		vec.x = _x;
		return vec;
	}
	/// <summary>
	/// 设置新的坐标y
	/// </summary>
	public static Vector3 SetY(this Vector3 vec, float _y)
	{
		vec.y = _y;
		return vec;
	}
	/// <summary>
	/// 设置新的坐标z
	/// </summary>
	public static Vector3 SetZ(this Vector3 vec, float _z)
	{
		vec.z = _z;
		return vec;
	}
	
}
