/*
 * Handles string replies from the native QB plugin, each split on ';'. Start requests login with
 * qbLoginCallBack as the reply target. A successful login stores the user ID and name, fetches
 * mail and reports to tracking. A registration reply only sets a flag that the next successful
 * login consumes.
 */
using UnityEngine;
using System;
using LitJson;


public class QBLogic : MonoBehaviour 
{
	public bool enable_Login;
	public static string QB_UserID;
	public static string QB_UserName;
	/// <summary>
	/// Set by any registration reply with at least two parts, whatever its state code; cleared once
	/// the next successful login reports it.
	/// </summary>
	private bool isRegist = false;

	private void qbRegistCallBack(string _msg){
		MyDebug.LogError("qbRegistCallBack = \t" + _msg);
		string[] _params = _msg.Split(';'); //通过约定参数返回内容格式内容格式为STATE_CODE;content STATE_CODE:为1表示响应成功2：表示响应成功3：表示响应失败 content:为具体响应string内容
		if(_params.Length >= 2)
		{
			MyDebug.LogError("data = \t" + _params[1]);
			isRegist = true;
		}
	}
	
	//登录回调
	private void qbLoginCallBack(string _msg){
		Debug.LogError("qbLoginCallBack = \t" + _msg);
		string[] _params = _msg.Split(';'); //通过约定参数返回内容格式内容格式为STATE_CODE;content STATE_CODE:为1表示响应成功2：表示响应成功3：表示响应失败 content:为具体响应string内容
		// Login succeeds only when the content part is exactly "true". Indexes 2 and 3 are read
		// only from a successful reply with at least four parts.
		InitPanelLogic.m_pIns.QBLoginCallBack((_params.Length >= 2 && _params[1].Equals("true")) ? true : false);
		if(_params.Length < 4 || !_params[1].Equals("true")) return;

		QB_UserID = string.Empty + _params[2];
		QB_UserName = string.Empty + _params[3];
		// Mail is requested with the stored user ID; initMail or initMailFail receives the reply.
		Singleton<ServerLogic>.Instance.GetMailLst(QB_UserID, initMail, initMailFail);
		ServerPostLogic.Instance.LoginCallback(QB_UserID, QB_UserName);

        if (isRegist)
        {
            isRegist = false;
            TDAdTrackingBinding.OnRegister(QB_UserID);
        }

        TDAdTrackingBinding.OnLogin(QB_UserID);
	}
	
	//跳转商城
	/// <summary>
	/// 通过此方式跳QB的充值界面
	/// </summary>
	/// <param name="_content">Content.</param>
	private void OnQPayJS2Client(string _content){
		if(_content == null || _content.Equals(string.Empty))return;
		// The content string is turned into an OptionItem to choose which shop panel opens.
		InitPanelLogic.m_pIns.OpenShopPanel((OptionItem)_content.Convert2EnumType<OptionItem>());
	}
	
	// Use this for initialization
	void Start () 
	{
		if(enable_Login){
			InitPanelLogic.m_pIns.QBShowPannel(false);
			InitPanelLogic.m_pIns.QBLoginCallBack(true);
			PGNativeInterface.Instance.LoginGame("QBPlugin","qbLoginCallBack");
		}else{
			InitPanelLogic.m_pIns.QBLoginCallBack(true);
		}
	}

	void initMail(string _mailJson)
	{
		// Only the second '|'-separated part of the reply is passed to MailManager.
		Singleton<MailManager>.Instance.Init(_mailJson.Split('|')[1], null);
	}
	
	void initMailFail(string _err)
	{
		Debug.LogError(_err);
	}
}
