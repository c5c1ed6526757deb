/*
 * Fetches this channel's control settings from the control server and starts ActivityLogic's
 * activity fetch at the same time. Start and OnApplicationPause read the channel ID from
 * PGNativeInterface and call fetchInfo. The native side can call CallBackJava to replace the IDG,
 * secret key and address, which triggers a refetch with the new values. RequestServer polls the
 * response, stores the parsed ServerInfo in m_ServerInfo and raises the success event, or retries
 * and finally raises the failure event.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Settings parsed from the control server's JSON; the string flags keep their defaults only when
/// JsonMapper returns null, otherwise each listed key is read.
/// </summary>
public class ServerInfo{
	public string id;
	public string channelID;
	public string channelName;
	public string enableUpdate;
	public int versionCode;
	public string downloadURL;
	public string enableAD = "0";
	public string enableShare = "0";
	public string enableSecondIAPTip = "1";
	public string enable_IAP_TIP = "0";
    public string pay_Channel = "0";

	public ServerInfo(string jsonData){
	
		JsonData jd = JsonMapper.ToObject(jsonData);
		if(jd != null){
			id = jd["IDG"].ToString();
			channelID = jd["CHANNEL_ID"].ToString();
			channelName = jd["CHANNEL_NAME"].ToString();
			// VERSION_CODE has to hold an integer string for int.Parse.
			versionCode = int.Parse(jd["VERSION_CODE"].ToString());
			enableUpdate = jd["ENABLE_UPDATE"].ToString();
			downloadURL = jd["URL_DOWNLOAD"].ToString();
			enableAD = jd["ENABLE_AD"].ToString();
			enableSecondIAPTip = jd["ENABLE_SECOND_IAP"].ToString();
			enableShare = jd["ENABLE_SHARE"].ToString();
            enable_IAP_TIP = jd["ENABLE_IAP_TIP"].ToString();
            pay_Channel = jd["ENABLE_PAY_CHANNEL"].ToString();
		}
	}
}

public partial class ServerControl:MonoBehaviour{

	public ServerInfo m_ServerInfo;
	
	public static event EventResultWithServerInfo OnGetServerControlInfoSuccess;
	public static event EventResultNoParam OnGetServerControlInfoFailed;
	public static event EventResult OnConnectionFailed;
	public static event EventResult OnConnectionSuccess;
	public static event Action<bool> On360SDKSwitchChangeEvent;
	
	private bool active360SDK = false;
	public static ServerControl m_pIns = null;
	
	private string idg = "YOUR_IDG";
	private string secretKey = "YOUR_SECRET_KEY";
	private string url = "http://ad.game-backend.example/1.5/manager_channel_name.php";
	
	/// <summary>
	/// Each request waits up to 20 seconds, checking every 0.5 seconds. requestTimes is shared by
	/// every RequestServer run on this component, so only two retries happen across all calls
	/// together.
	/// </summary>
	private float waitTime = 20.0f;
	private float yieldWait = 0.5f;
	private int requestTimes = 2;
	private string dataString = string.Empty;
	private string channelID = "unknown";
	
	public string GetIDG(){
		return idg;
	}

	public string GetHashKey(){
		return secretKey;
	}

	void Awake(){
		m_pIns = this;
	}
	
	void Start(){
		// Setting the property raises the switch event with false before any native value arrives.
		Active360SDK = false;
		channelID = PGNativeInterface.Instance.GetChannelID();
		fetchInfo();
	}

	void OnApplicationPause(){
		channelID = PGNativeInterface.Instance.GetChannelID();
		fetchInfo();
	}

	private void CallBackJava(string _result){
		// 0:IDG;1:SECRETKEY;2:URL;3:DB_ENV;4:360支付Switch
		string[] arrCallBackJava = _result.Split(new char[]{';'});
		// At least four ';'-separated fields are read unconditionally; the fifth, the SDK switch,
		// is optional.
		PGIAPManager.sharedInstance.dbEnv = arrCallBackJava[3].Convert2EnumType<DB_ENV>();
		CallBack2Java(arrCallBackJava[0],arrCallBackJava[1],arrCallBackJava[2]);
		if(arrCallBackJava.Length >= 5){
			Inin360SDK(arrCallBackJava[4]);
		}
		// The new values are stored before fetchInfo, so the refetch is built from them.
		idg = arrCallBackJava[0];
		secretKey = arrCallBackJava[1];
		url = arrCallBackJava[2];
		fetchInfo();

	}

	/// <summary>
	/// Hands the server settings back to the native side, which uses them for its own requests.
	/// </summary>
	private void CallBack2Java(string _idg, string _secretKey, string _url){
		if(PGNativeInterface.Instance.Content != null){
			PGNativeInterface.Instance.Content.Call("CallBack2Java", _idg, _secretKey, _url);
		}
	}

	private void fetchInfo(){
		// SIGN is the MD5 of the IDG, channel ID and secret key concatenated in that order, the
		// same scheme ActivityLogic.FetchInfo uses.
		StartCoroutine(RequestServer(url + "?IDG=" + idg + "&CHANNEL_ID=" + channelID + "&SIGN=" + ServerCommon.Md5Sum(idg + channelID + secretKey)));
		// The activity request goes through ServerPostLogic, with its 5-second timeout and its own
		// retry counter, and reports to ActivityView.
		ActivityLogic.m_pIns.FetchInfo(idg, secretKey, channelID, ServerPostLogic.Instance.RequestServer, ActivityView.m_pIns);
	}
	
	public bool Active360SDK{
		get{
			return active360SDK;
		}
		private set{
			active360SDK = value;
			if(On360SDKSwitchChangeEvent != null){
				On360SDKSwitchChangeEvent(value);
			}
		}
	}
	
	/// <summary>
	/// Inin360s the SDK.
	/// </summary>
	/// <param name="_active360SDK">360开启标志.</param>
	private void Inin360SDK(string _active360SDK){
		Debug.LogError ("---------Init360SDK!!!!!!!!!!!!!!!!");
		// Only the text "true", in any letter case, turns the switch on; any other text turns it
		// off.
		Active360SDK = _active360SDK.ToLower().Equals("true");
	}

	/// <summary>
	/// Raises connection events according to the kind of reachability and returns false only when
	/// no network is reachable; RequestServer calls it but sends the request either way.
	/// </summary>
	public bool checkNetwork(){
		bool res = true;
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			if(OnConnectionFailed != null){
				OnConnectionFailed(new string[]{"100","Network is not reachable"});
			}
			res = false;
		}
		else if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			if(OnConnectionSuccess != null){
				OnConnectionSuccess(new string[]{"0","Carrier used"});
			}
		}
		else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			if(OnConnectionSuccess != null){
				OnConnectionSuccess(new string[]{"0","Wifi used"});
			}
		}
		return res;
	}
	
	public IEnumerator RequestServer(string _url)
	{
		MyDebug.Log("ServerControl RequestServer:" + url);
		checkNetwork();
		WWW wwwPost = new WWW(_url);
		float stop = Time.time + waitTime;
		while(!wwwPost.isDone && stop > Time.time)
			yield return new WaitForSeconds(yieldWait);
		
		if(!wwwPost.isDone){
			dataString = string.Empty;
		}else if(wwwPost.error != null){
			dataString = string.Empty;
		}else if(wwwPost.text.StartsWith("Info|")){
			string[] _strs = wwwPost.text.Split(new char[]{'|'});
			if(_strs.Length >= 3){
				if(_strs[2].Length > 3){
					dataString = _strs[2];
					ServerInfo _sInfo = new ServerInfo(dataString);
					m_ServerInfo = _sInfo;
					if(OnGetServerControlInfoSuccess != null){
						OnGetServerControlInfoSuccess(_sInfo);
					}
					_sInfo = null;
				}else{
					dataString = string.Empty;
				}
			}else{
				dataString = string.Empty;
			}
		}else{
			dataString = string.Empty;
		}
		
		// While retries remain, an empty dataString starts a fresh coroutine for the same address;
		// after that, OnGetServerControlInfoFailed fires.
		if(dataString == string.Empty){
			if(requestTimes > 0){
				requestTimes --;
				StartCoroutine(RequestServer(_url));
			}else{
				if(OnGetServerControlInfoFailed != null)
					OnGetServerControlInfoFailed();
			}
		}
	}
}
