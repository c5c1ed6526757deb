using LitJson;
using UnityEngine;
using System;

/// <summary>
/// 与服务器通讯
/// </summary>
public class ServerLogic
{
	//URL区分版本
	private string url = "http://game.example/";

	public string AcountPath = "account_system.php";
	public string MailPath = "mail_system.php";
	public string PKPath = "pk_system.php";
	public string RankPath = "rank_system.php";

	public string ProjVer = "1.6";

	public string HashKey
	{
		get {
			return ServerControl.m_pIns.GetHashKey();
		}
	}

	public string IDG
	{
		get {
			return ServerControl.m_pIns.GetIDG();
		}
	}

	public DB_ENV Env
	{
		get {
			return PGIAPManager.sharedInstance.dbEnv;
		}
	}

	/// <summary>
	/// 数据库路径
	/// </summary>
	public string DBPath
	{
		get {
			// Any env other than DEV uses the "prd" database path.
			return Env == DB_ENV.DEV? "test":"prd";
		}
	}

	
	public string Url
	{
		get {
			// Builds base, version and database, e.g. "<base>1.6/test/".
			return url+ProjVer+"/"+DBPath+"/";
		}
	}

	/// <summary>
	/// 获取邮件列表, answered "Info|" and the list as {"mail":[...]}.
	/// </summary>
	public void GetMailLst(string _uid, Action<string> _onSuccess, Action<string> _onFail)
	{
		requestMail(OPC.GET_MAIL, _uid, string.Empty, _onSuccess, _onFail);
	}

	/// <summary>
	/// 领取附件: _mailIDs is "id;id;...", answered "Info|" and the IDs whose awards were given.
	/// </summary>
	public void AcceptMailAward(string _uid, string _mailIDs, Action<string> _onSuccess, Action<string> _onFail)
	{
		requestMail(OPC.ACCEPT_MAILAWARD, _uid, _mailIDs, _onSuccess, _onFail);
	}

	/// <summary>
	/// 删除邮件: _mailIDs is "id;id;...", answered "Info|" and the IDs deleted.
	/// </summary>
	public void DeleteMail(string _uid, string _mailIDs, Action<string> _onSuccess, Action<string> _onFail)
	{
		requestMail(OPC.DELETE_MAIL, _uid, _mailIDs, _onSuccess, _onFail);
	}

	/// <summary>
	/// Sends one request of the mail system to Url + MailPath with the request code, the game's
	/// IDG, the user, the mail IDs and a sign: the MD5 of those values followed by the hash key.
	/// </summary>
	private void requestMail(OPC _opc, string _uid, string _mailIDs, Action<string> _onSuccess, Action<string> _onFail)
	{
		string sign = ServerCommon.Md5Sum((int)_opc + IDG + _uid + _mailIDs + HashKey);
		ServerPostLogic.Instance.RequestServer(Url + MailPath + "?opc=" + (int)_opc + "&idg=" + IDG + "&uid=" + _uid + "&mailid=" + _mailIDs + "&sign=" + sign, _onSuccess, _onFail);
	}
	
	/// <summary>
	/// Request codes are grouped by hundreds per system, and members count up from each group's
	/// base, e.g. DELETE_MAIL is 202.
	/// </summary>
	public enum OPC
	{
		//register_system
		RND_NAME = 100,
		REGIST,
		LOGIN,
		
		//mail_system
		GET_MAIL = 200,
		ACCEPT_MAILAWARD,
		DELETE_MAIL,

		//pk_system
		PK_SLOT = 300,
		GET_PKINFO,

		//rank_system
		RANK_LST = 400,
		UPDATE_RANKINFO,
		GET_RANKINFO,
	}
}
