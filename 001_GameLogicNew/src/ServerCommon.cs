/*
 * Static helpers for server requests: an MD5 request signature as a lowercase hex string, and a
 * number for comparing dotted version strings.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class ServerCommon{
	
	public static string Md5Sum(string strToEncrypt){
		UTF8Encoding _ux = new UTF8Encoding();
		byte[] bytes = _ux.GetBytes(strToEncrypt);
		MD5CryptoServiceProvider _md5 = new MD5CryptoServiceProvider();
		byte[] _md5bytes = _md5.ComputeHash(bytes);
		string _strBuilder = string.Empty;
		for(int i = 0;i < _md5bytes.Length;i++){
			// Each byte becomes two lowercase hex digits, so 10 gives "a", padded to "0a", and 16
			// bytes make 32 characters.
			_strBuilder += Convert.ToString(_md5bytes[i],16).PadLeft(2,'0');
		}
		return _strBuilder.PadLeft(32,'0');
	}
	
	//字符串比较一般PHP版本字符串比较，英文字符有着更高的优先级，所以最好数字代替字母
	public static int versionValue(string version){
		if(version == string.Empty || version == null)
			return 0;
		string[] result = version.Split(new char[]{'.'});
		int rt = 0;
		int step = 1000000;
		for( int i = 0 ; i<result.Length;i++){
			// Parts are weighted 1000000, 1000 and 1, so "1.5" gives 1005000; any part after the
			// third is ignored because the loop stops once step reaches 1.
			rt += int.Parse(result[i]) * step;
			if(step == 1)
				break;
			step/=1000;
		}
		return rt;
	}
}
