/*
 * Sends gameplay, payment and session analytics to the Umeng and TalkingData SDKs, on Android
 * only; on other platforms most methods return early through CheckPlatformIsOK. One persistent
 * component sets itself as the static instance in Awake. Start then waits for PGIAPManager, starts
 * whichever SDKs are enabled, hooks ClickIAP and FinishIAP to the billing events, and reports the
 * app opening five seconds later. The event methods build a string dictionary and pass it to
 * onEvent, which forwards it to each enabled SDK. Several events go out only once per install
 * because a flag is stored in PlayerPrefs or LocalInfoLogic as they fire.
 */
using UnityEngine;
using System.Collections;
using Umeng;
using System.Collections.Generic;
using GameLogicNew;

public class CollectInfoManager : MonoBehaviour {
    /// <summary>
    /// Set from SystemInfo.deviceUniqueIdentifier at the top of Start, so any event sent before
    /// Start runs carries an empty DeviceID.
    /// </summary>
    public static string deviceId = string.Empty;

    /// <summary>
    /// The static methods read the SDK toggles through this reference, so calling them before Awake
    /// has run dereferences null.
    /// </summary>
    public static CollectInfoManager instance;

    /// <summary>
    /// Inspector toggles: enableUMeng and enableTalkingData gate every SDK call. The two Test flags
    /// switch the keys used at init, and for Umeng also the channel name.
    /// </summary>
    public bool enableUMeng = true;
    public bool useUMengTest = true;

    public bool enableTalkingData = false;
    public bool useTalkingDataTest = true;

    public bool enableLog = false;

    /// <summary>
    /// Thresholds that GetDistanceDesc walks in order. The list must stay ascending for the bucket
    /// names to be meaningful.
    /// </summary>
    IList<int> distanceLst = new List<int>()
    {
        500, 1000, 
        2000, 3000, 4000, 5000, 
        6000, 7000, 8000, 9000, 
        10000, 20000
    };

    void Awake()
    {
        instance = this;
        // Keeps the collector and its billing event subscriptions alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

	/// <summary>
	/// Runs as a coroutine so it can wait for PGIAPManager without blocking a frame. Everything
	/// after the wait loop relies on PGIAPManager.sharedInstance, either directly or inside the
	/// init methods.
	/// </summary>
	IEnumerator Start () 
    {
        deviceId = SystemInfo.deviceUniqueIdentifier;

        // Off Android, neither SDK is started and no billing events are hooked.
        if (!CheckPlatformIsOK()) yield break;

        // Polls about once per frame until PGIAPManager has created its shared instance.
        while(PGIAPManager.sharedInstance == null)
        {
            yield return new WaitForSeconds(Time.deltaTime);
        }

        if (enableUMeng)
        {
            InitUMeng();
        }

	    if(enableTalkingData)
        {
            InitTalkingData();    
        }

        // From here on, every billing start and finish is reported through ClickIAP and FinishIAP.
        PGIAPManager.OnBillingStart += ClickIAP;
        PGIAPManager.OnBillingFinished += FinishIAP;

        //防止ReadNativeConfig在PGIAPManager更晚Awake时被调用
        string _nativeConfig = PGNativeInterface.Instance.GetNativeConfig();
        ServerPostLogic.Instance.ReadNativeConfig(_nativeConfig);

        // OpenApplication runs five seconds after init. If this object is destroyed first, the
        // coroutine stops and the open event is not sent.
        yield return new WaitForSeconds(5);

        OpenApplication();
	}

    private void InitUMeng()
    {
        if (PGIAPManager.sharedInstance == null) return;

        string _appKey = "YOUR_UMENG_APP_KEY";
        string _channelId = string.Empty + PGIAPManager.sharedInstance.GetChannelName();
        // In test mode the channel is wrapped: a channel named X is reported as MS_X_Test.
        if(instance.useUMengTest)
        {
            _appKey = "YOUR_UMENG_APP_KEY";
            _channelId = "MS_" + _channelId + "_Test";
        }

        Umeng.Analytics.StartWithAppKeyAndChannelId(_appKey, _channelId);

        Umeng.Analytics.SetLogEnabled(enableLog);
    }

    /// <summary>
    /// Starts a TalkingData session and registers the SDK's own device id as an anonymous account.
    /// OnApplicationPause also calls this on every resume, so it must tolerate repeated calls.
    /// </summary>
    private void InitTalkingData()
    {
        if (PGIAPManager.sharedInstance == null) return;

        string _appId = "YOUR_TALKINGDATA_APP_ID";
        string _channelId = string.Empty;

        _channelId = "Android";
        // With the default pay channel, the channel id comes from the native layer; otherwise it
        // is PGIAPManager's channel name.
        if (PGIAPManager.sharedInstance.payChannel == PAY_CHANNEL.IAP_DEFAULT)
        {
            _channelId = string.Empty + PGNativeInterface.Instance.GetChannelID();
            Debug.Log("InitTalkingData>>channelID:" + _channelId);
        }
        else
        {
            _channelId = string.Empty + PGIAPManager.sharedInstance.GetChannelName();
        }

        if(instance.useTalkingDataTest)
        {
            _appId = "YOUR_TALKINGDATA_TEST_APP_ID";
        }

        // SDK exceptions are logged and swallowed, so neither Start nor the resume path is
        // interrupted.
        try
        {
            TalkingDataGA.OnStart(_appId, _channelId);

            TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
            account.SetAccountType(AccountType.ANONYMOUS);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e == null ? "<null>" : e.Message);
        }
    }

    /// <summary>
    /// Ends the SDK sessions on pause and restarts them on resume. Umeng resumes with the key and
    /// channel it stored at start, while TalkingData is fully re-initialised.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if(pause)
        {
            if(enableUMeng)
            {
                Analytics.onPause();
            }

            if (enableTalkingData)
            {
                TalkingDataGA.OnEnd();
            }
        }
        else
        {
            if (enableUMeng)
            {
                Analytics.onResume(Analytics.AppKey, Analytics.ChannelId);
            }

            if (enableTalkingData)
            {
                InitTalkingData();
            }
        }
    }

    void OnDestory()
    {
    }

    /// <summary>
    /// On quit, tells Umeng the process is ending and closes the TalkingData session.
    /// </summary>
    void OnApplicationQuit()
    {
        if (enableUMeng)
        {
            Analytics.onKillProcess();
        }
        if (enableTalkingData)
        {
            TalkingDataGA.OnEnd();
            
        }
    }

    /// <summary>
    /// With a saved PlayerID, sends OpenApplication carrying that id. Without one, sends
    /// FirstStartGame with the device id, but only once, because the flag is written before the
    /// event goes out. Once a PlayerID exists, the first-start flag is no longer consulted.
    /// </summary>
    public static void OpenApplication(params string[] strs)
    {
        Log("OpenApplication Call");
        if(!CheckPlatformIsOK()) return;

        if (PlayerPrefs.GetString("PlayerID", string.Empty) != string.Empty)
        {
            Dictionary<string, string> infoMap = new Dictionary<string, string>();
            infoMap.Add("PlayerID", PlayerPrefs.GetString("PlayerID"));

            onEvent("OpenApplication", infoMap);
        }
        else if (PlayerPrefs.GetInt("FirstStartGameSent", -1) == -1)
        {
            PlayerPrefs.SetInt("FirstStartGameSent", 1);

            Dictionary<string, string> infoMap = new Dictionary<string, string>();
            infoMap.Add("DeviceID", deviceId);

            onEvent("FirstStartGame", infoMap);
        }
        Log("OpenApplication:" + StringArray2String(strs));
    }
    /// <summary>
    /// Expects the player id as the first argument and sends it as UniqueUser; any extra arguments
    /// appear only in the log line.
    /// </summary>
    public static void CreatePlayer(params string[] strs)
    {
        if(!CheckPlatformIsOK()) return;

        if (strs.Length == 0)
        {
            Log("CreatePlayer: strs is null.");
            return;
        }

        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("PlayerID", strs[0]);

        onEvent("UniqueUser", infoMap);
        Log("CreatePlayer:" + StringArray2String(strs));
    }
    /// <summary>
    /// The four level methods only write a log line when enableLog is on; none of them reaches the
    /// SDKs.
    /// </summary>
    public static void LevelStart(params string[] strs)
    {
        if(!CheckPlatformIsOK()) return;
        Log("LevelStart:" + StringArray2String(strs));
    }
    public static void LevelReborn(params string[] strs)
    {
        if(!CheckPlatformIsOK()) return;
        Log("LevelReborn:" + StringArray2String(strs));
    }
    public static void LevelComplete(params string[] strs)
    {
        if(!CheckPlatformIsOK()) return;
        Log("MissionComplete:" + StringArray2String(strs));
    }
    public static void LevelFailed(params string[] strs)
    {
        if(!CheckPlatformIsOK()) return;
        Log("LevelFailed:" + StringArray2String(strs));
    }

    /// <summary>
    /// Sends the award as the SystemAwards event and, with Umeng on, as a bonus. strs[0] must parse
    /// as a double, or double.Parse throws after the event has already been sent.
    /// </summary>
    public static void SystemAwards(params string[] strs)
    {
        if(!CheckPlatformIsOK()) return;

        if (strs.Length < 1)
        {
            Log("SystemAwards's params is null!");
            return;
        }

        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("DeviceID", deviceId);
        infoMap.Add("Awards", strs[0]);
        onEvent("SystemAwards", infoMap);

        if (instance.enableUMeng)
        {
            Umeng.GA.Bonus(double.Parse(strs[0]), Umeng.GA.BonusSource.BS_Other);
        }

        Log("SystemAwards:" + StringArray2String(strs));
    }

    /// <summary>
    /// Handler for PGIAPManager.OnBillingStart. Reports the attempt as PayClick with the quantity
    /// fixed at 1. With TalkingData on, it opens a charge request keyed by the order id, which
    /// FinishIAP later closes.
    /// </summary>
    public static void ClickIAP(PayItem payItem, System.Action _callBack = null, System.Action _callBack4Pop = null)
    {
        if(!CheckPlatformIsOK()) return;

        if(payItem == null)
        {
            Log("PayClick's payItem is null!");
            return;
        }

        Dictionary<string, string> infoMap = new Dictionary<string,string>();
        infoMap.Add("DeviceID", deviceId);
        infoMap.Add("OrderID", payItem.orderId);
        infoMap.Add("ItemName", payItem.name);
        infoMap.Add("ItemPrice", string.Empty + payItem.cash);
        infoMap.Add("ItemNumber", string.Empty + 1);
        onEvent("PayClick", infoMap);

        if(instance.enableTalkingData)
        {
            string _payType = "SMS";
            TDGAVirtualCurrency.OnChargeRequest(payItem.orderId, payItem.name, payItem.cash, "CNY", 0, _payType);
        }

        Log("PayClick:" + payItem.Description());
    }
    /// <summary>
    /// Handler for OnBillingFinished; failed or null purchases are only logged. A success sends
    /// PaySuccess and records the payment in each enabled SDK. It also always reports to ad
    /// tracking with the price scaled by 100 and rounded, so a price of 6.0 becomes 600.
    /// </summary>
    public static void FinishIAP(PayItem payItem, bool success)
    {
        if(!CheckPlatformIsOK()) return;

        if(!success)
        {
            Log("FinishIAP is fail!");
            return;
        }

        if (payItem == null)
        {
            Log("FinishIAP's payItem is null!");
            return;
        }

        string _payType = "SMS";

        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("DeviceID", deviceId);
        infoMap.Add("OrderID", payItem.orderId);
        infoMap.Add("ItemName", payItem.name);
        infoMap.Add("ItemPrice", string.Empty + payItem.cash);
        infoMap.Add("ItemNumber", string.Empty + 1);

        onEvent("PaySuccess", infoMap);

        // The key deviceId + UPU marks the first successful payment on this install. Any stored
        // value other than -1 counts as already sent, so UniquePayingUser fires once.
        if (PlayerPrefs.GetInt(deviceId + "UPU", -1) == -1)
        {
            PlayerPrefs.SetInt(deviceId + "UPU", 999);

            onEvent("UniquePayingUser", infoMap);
        }

        if(instance.enableUMeng)
        {
            Umeng.GA.Pay(payItem.cash, Umeng.GA.PaySource.PS_IAPP, payItem.name, 1, payItem.cash);
        }

        if (instance.enableTalkingData)
        {
            // Closes the charge that ClickIAP opened with OnChargeRequest, matched by order id.
            TDGAVirtualCurrency.OnChargeSuccess(payItem.orderId);
            
        }
        //付费监控
        TDAdTrackingBinding.OnPay(QBLogic.QB_UserID, payItem.orderId, (int)System.Math.Round(payItem.cash * 100), "CNY", _payType);

        Log("FinishIAP:" + payItem.Description());
    }

    /// <summary>
    /// Sends Defined_Login once per install, guarded by the FirstLogin flag in LocalInfoLogic. It
    /// skips the platform check itself, but onEvent still applies it.
    /// </summary>
    public static void GameLogin()
    {
        if (LocalInfoLogic.m_pIns.GetInt("FirstLogin", 0) == 0)
        {
            LocalInfoLogic.m_pIns.SetInt("FirstLogin", 1);
            Dictionary<string, string> infoMap = new Dictionary<string, string>();
            infoMap.Add("DeviceID", deviceId);
            onEvent("Defined_Login", infoMap);

            Debug.LogError("Defined_Login:" + deviceId);
        }
    }

    /// <summary>
    /// Same once-only pattern as GameLogin, guarded by the FirstCheckEffect flag.
    /// </summary>
    public static void EffectiveUser()
    {
        if (LocalInfoLogic.m_pIns.GetInt("FirstCheckEffect", 0) == 0)
        {
            LocalInfoLogic.m_pIns.SetInt("FirstCheckEffect", 1);

            Dictionary<string, string> infoMap = new Dictionary<string, string>();
            infoMap.Add("DeviceID", deviceId);
            onEvent("EffectiveUser", infoMap);
        }
    }

    /// <summary>
    /// Each distance bucket is its own event id, so the bucket name is sent as the event rather
    /// than as an attribute.
    /// </summary>
    public void RunningDistance(int _distance)
    {
        string _eventName = GetDistanceDesc(_distance);

        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("DeviceID", deviceId);
        onEvent(_eventName, infoMap);
    }

    /// <summary>
    /// Returns the half-open bucket [prev, next) containing the distance. For example, 250 gives
    /// Distance_0-500, 500 gives Distance_500-1000, and 1500 gives Distance_1000-2000. Anything
    /// from 20000 up, including exactly 20000, gives Distance_20000+, and negative values land in
    /// Distance_0-500.
    /// </summary>
    public string GetDistanceDesc(int _distance)
    {
        int _prev = 0;
        int _next = 0;
        
        for(int i = 0; i < distanceLst.Count; i++)
        {
            _next = distanceLst[i];

            if (_distance < _next)
            {
                return "Distance_" + _prev.ToString() + "-" + _next.ToString();
            }

            _prev = _next;
        }

        return "Distance_" + _prev.ToString() + "+";
    }

    /// <summary>
    /// Converts the numeric hero type to its name and sends it under Role_Unlock; UpgradeRole does
    /// the same under Role_Upgrade.
    /// </summary>
    public void UnlockRole(int _roleType)
    {
        string _unlockRole = RoleLogicNew.HeroType.GetNameByType(_roleType);

        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("unlockRole", _unlockRole);
        onEvent("Role_Unlock", infoMap);
    }

    public void UpgradeRole(int _roleType)
    {
        string _unlockRole = RoleLogicNew.HeroType.GetNameByType(_roleType);

        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("upgradeRole", _unlockRole);
        onEvent("Role_Upgrade", infoMap);
    }

    /// <summary>
    /// The three item methods differ only in event id and attribute key, and none of them includes
    /// the device id.
    /// </summary>
    public void FinishBuyItem(string _itemName)
    {
        Dictionary<string, string> _dict = new Dictionary<string, string>();
        _dict.Add("buyItemName", _itemName);

        onEvent("Item_Buy", _dict);
    }

    public void FinishUpgradeItem(string _itemName)
    {
        Dictionary<string, string> _dict = new Dictionary<string, string>();
        _dict.Add("upgradeItemName", _itemName);

        onEvent("Item_Upgrade", _dict);
    }

    public void FinishUseItem(string _itemName)
    {
        Dictionary<string, string> _dict = new Dictionary<string, string>();
        _dict.Add("useItemName", _itemName);

        onEvent("Item_Use", _dict);
    }

    /// <summary>
    /// The quiz, share, death and payment-outcome methods below are plain reports. Each sends a
    /// one- or two-entry map through onEvent with no once-only flag.
    /// </summary>
    public void StartAnswerQuesBtn()
    {
        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("DeviceID", deviceId);
        onEvent("Question_Click", infoMap);
    }

    public void FinishAnswerQuesOnce()
    {
        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("DeviceID", deviceId);
        onEvent("Question_Done", infoMap);
    }

    /// <summary>
    /// The count is converted to a string because onEvent accepts only string attribute values.
    /// </summary>
    public void QuesOnceErrorNumbers(int _errorNumber)
    {
        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("errorNumber", string.Empty + _errorNumber);
        onEvent("Question_Wrong", infoMap);
    }

    public void ClickUnlickRoleInGameOver()
    {
        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("DeviceID", deviceId);
        onEvent("Gameover_Unlock", infoMap);
    }

    public void ClickShareBtn()
    {
        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("DeviceID", deviceId);
        onEvent("Share_Click", infoMap);

        Debug.LogError("deviceId:" + deviceId);
    }

    public void ShareSuccess()
    {
        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("DeviceID", deviceId);
        onEvent("Share_Finish", infoMap);
    }

    public void DeadWays(string _deadWays)
    {
        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("DeadWays", _deadWays);
        onEvent("Die_How", infoMap);
    }

    public void DeadScene(string _deadscene)
    {
        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("deadScene", _deadscene);
        onEvent("Die_Scene", infoMap);
    }

    public void PayCancel()
    {
        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("DeviceID", deviceId);
        onEvent("PayCancel", infoMap);
    }

    public void PayFailed(string _failedId)
    {
        Dictionary<string, string> infoMap = new Dictionary<string, string>();
        infoMap.Add("DeviceID", deviceId);
        infoMap.Add("FailedId", _failedId);
        onEvent("PayFailed", infoMap);
    }

    /// <summary>
    /// Common path for every event. It drops the event off Android, when the id is null or empty,
    /// or when attributes is null; otherwise it sends the same id and map to each enabled SDK.
    /// </summary>
    public static void onEvent(string eventId, Dictionary<string, string> attributes)
    {
        if (!CheckPlatformIsOK()) return;
        if (eventId == string.Empty || eventId == null || attributes == null) return;
        if (instance.enableUMeng)
        {
            Umeng.Analytics.Event(eventId, attributes);
        }

        if (instance.enableTalkingData)
        {
            TalkingDataGA.OnEvent(eventId, attributes);
        }

        Log("onEvent:" + eventId + ", attributes:" + attributes.ToString());
    }

    /// <summary>
    /// Debug output is gated by enableLog on the shared instance.
    /// </summary>
    public static void Log(string logInfo)
    {
        if (instance.enableLog)
        {
            Debug.Log("CollectInfoManager>>>"+logInfo);
        }
    }

    /// <summary>
    /// Joins with a trailing separator: {a, b} gives "a;b;", and a null or empty array gives an
    /// empty string.
    /// </summary>
    public static string StringArray2String(string[] _strs)
    {
        string _info = string.Empty;

        if (_strs != null)
        {
            for (int i = 0; i < _strs.Length; i++)
            {
                _info = _info + _strs[i] + ";";
            }
        }

        return _info;
    }

    /// <summary>
    /// True only when running on Android, so in the editor and on every other platform the
    /// analytics calls stop early.
    /// </summary>
    public static bool CheckPlatformIsOK()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The event name doubles as the LocalInfoLogic flag key, so each guide event is sent once per
    /// install. A name must not collide with other keys such as FirstLogin.
    /// </summary>
    public void GuideEvent(string _eventName)
    {
        if (LocalInfoLogic.m_pIns.GetInt(_eventName, 0) == 0)
        {
            LocalInfoLogic.m_pIns.SetInt(_eventName, 1);
            Dictionary<string, string> infoMap = new Dictionary<string, string>();
            infoMap.Add("DeviceID", deviceId);
            onEvent(_eventName, infoMap);
        }   
    }
}
