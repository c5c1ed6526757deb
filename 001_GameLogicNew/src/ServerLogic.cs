using LitJson;
using UnityEngine;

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
