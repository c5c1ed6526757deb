/*
 * Forwards game requests to the current Android activity through Unity's Java bridge, using one
 * lazily created shared instance. The constructor looks up the UnityPlayer class and its
 * currentActivity, and each private helper then calls a Java method by string name on that
 * activity only when it was found. Without an activity, getters return fixed fallback values and
 * actions do nothing, so the same calls also run off Android. Several helpers first check
 * GameRunningData.m_pIns.m_bIsUnityVer and, when it is set, skip the native call and return their
 * own fixed value.
 */
using System;
using UnityEngine;


public class PGNativeInterface
{
    /// <summary>
    /// Shared instance, created on the first read of Instance; the constructor is private, so this
    /// is the only way to get one.
    /// </summary>
    static PGNativeInterface _pIns = null;
    public static PGNativeInterface Instance {
        get
        {
            if (_pIns == null)
            {
                _pIns = new PGNativeInterface();
            }
            return _pIns;
        }
    }

    /// <summary>
    /// Handle to the Java UnityPlayer class; it stays null if the lookup throws before it is
    /// assigned.
    /// </summary>
    private AndroidJavaClass _agent;
    public AndroidJavaClass Agent
    {
        get { return _agent; }
    }

    /// <summary>
    /// The current Android activity; every native call below is guarded by a null check on it, so
    /// null means all calls take their fallback path.
    /// </summary>
    private AndroidJavaObject _content;
    public AndroidJavaObject Content
    {
        get { return _content; }
    }

    private PGNativeInterface()
    {
        init();
    }

    /// <summary>
    /// Looks up the activity; it runs in the constructor and again from initPayPlugin, so a failed
    /// first lookup is retried when the payment plugin is set up.
    /// </summary>
    private void init()
    {
        try
        {
            _agent = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _content = _agent.GetStatic<AndroidJavaObject>("currentActivity");
        }
        catch (Exception ex)
        {
			// The exception is only logged, and any field not yet assigned keeps its previous
			// value, which is null on the first run.
			Debug.LogError((null != ex) ? ex.Message : "<null>");
        }
    }
    
    #region API
    /// <summary>
    /// Each public method wraps a private helper; getters seed a local with a default, but every
    /// helper here assigns its result on all paths, so the value returned is always the helper's.
    /// </summary>
    public void InitPayPlugin(string _receiverName, string _receiveMethod) { initPayPlugin(_receiverName, _receiveMethod); }
    /// <summary>
    /// Only the item's id reaches the Java Billing method; fields such as cash and orderId are not
    /// passed.
    /// </summary>
    public void BuyItem(PayItem _payItem) { buyItem(_payItem); }
    public void Exit() { exit(); }
    public int IsMusicOn() { int result = 0; isMusicOn(ref result); return result; }
    public void RefreshPayRequest() { refreshPayRequest(); }
    public string GetRereshPayResult() { string result = string.Empty; getRereshPayResult(ref result); return result; }
    public string GetTDAppChannel() { string result = "10001000"; getTDAppChannel(ref result); return result; }
    public int GetPhoneUseMobileType() { int result = 100; getPhoneUseMobileType(ref result); return result; }
    public bool GetSpecificFunction(int spe) { bool result = false; getSpecificFunction(ref result, spe); return result; }
    public void Login(string _receiverName, string _receiveMethod) { login(_receiverName, _receiveMethod); }
    public void More() { more(); }
    public int IsMusicEnabled() { int result = 1; isMusicEnabled(ref result); return result; }
    public int GetMobileType() { int result = 1; getMobileType(ref result); return result; }
    public string GetVersionName() { string result = "1.0"; getVersionName(ref result); return result; }
    public string GetChannelID() { string result = "unknown"; getChannelID(ref result); return result; }
    public void SetPayChannelID(int _Paychannel) { setPayChannelID(_Paychannel); }
    public void ShowBaiduPause() { Debug.LogError("baidupause!!!");showBaiduPause(); }
    public void OnGameLogin() { onGameLogin(); }
    public void BZLoading() { bzLoading(); }
    public void YKLoading() { ykLoading(); }
    public void ChangeNum() { changeNum(); }
    public void ShareWeixinCIRCLE() { shareWeixinCIRCLE(); }
    public void ShareWeixin() { shareWeixin(); }
    public void ShareQQZone() { shareQQZone(); }
    public void ShareSina() { shareSina(); }
    public void ShareTencentWB() { shareTencentWB(); }
    public void QBInit() { qb_init(); }
    public void LoginGame(string _objName, string _funcName) { loginGame(_objName, _funcName); }
    public void OpenUrl(string _param) { openUrl(_param); }
    /// <summary>
    /// Never reaches native code, because getConfig always yields an empty string.
    /// </summary>
    public string GetNativeConfig() { string result = string.Empty; getConfig(ref result); return result; }
    #endregion 
    
    /// <summary>
    /// Re-runs init before calling Init so the activity is looked up again, then passes the
    /// receiver GameObject name and method name to the Java Init method.
    /// </summary>
    private void initPayPlugin(string _receiverName, string _receiveMethod)
    {
        init();
        if (null != this.Content)
        {
			this.Content.Call ("Init", _receiverName, _receiveMethod);
        }
    }
    
    private void buyItem(PayItem _payItem)
    {
        if (null != this.Content)
        {
            this.Content.Call("Billing", _payItem.id);
        }
    }
    
    private void exit()
    {
        if (null != this.Content)
        {
            this.Content.Call("Exit");
        }
    }
    
    private void isMusicOn(ref int _resultInt)
    {
        // Falls back to 0 without an activity, and unlike isMusicEnabled it does not check
        // m_bIsUnityVer.
        _resultInt = null != this.Content ? this.Content.Call<int>("isMusicOn") : 0;
    }
    
    private void refreshPayRequest()
    {
        if (null != this.Content)
        {
            this.Content.Call("RefreshPayRequest");
        }
    }
    
    private void getRereshPayResult(ref string _resultStr)
    {
        _resultStr = null != this.Content ? this.Content.Call<string>("GetRereshPayResult") : string.Empty;
    }
    
    private void getTDAppChannel(ref string _resultStr)
    {
        _resultStr = null != this.Content ? this.Content.Call<string>("GetTDAppChannel") : "10001000";
    }
    
    private void getPhoneUseMobileType(ref int _resultInt)
    {
        _resultInt = null != this.Content ? this.Content.Call<int>("GetPhoneUseMobileType") : 100;
    }
    
    /// <summary>
    /// Asks Java getSpecificFunction for flag spe; without an activity a fixed table applies: spe 1
    /// and 3 give false, while 2 and any other value give true, so spe 7 yields true.
    /// </summary>
    private void getSpecificFunction(ref bool _resultBool, int spe)
    {
        if (null != this.Content)
        {
            _resultBool = this.Content.Call<bool>("getSpecificFunction", spe);
        }
        else
        {
            switch (spe)
            {
                case 1:
                _resultBool = false;
                break;
                case 2:
                _resultBool = true;
                break;
                case 3:
                _resultBool = false;
                break;
                default:
                _resultBool = true;
                break;
            }
        }
    }
    
    private void login(string _receiverName, string _receiveMethod)
    {
        if (null != this.Content)
        {
			this.Content.Call("Login", _receiverName, _receiveMethod);
		}
    }
    
    private void more()
    {
        if (null != this.Content)
        {
            this.Content.Call("More");
        }
    }
    
    private void isMusicEnabled(ref int _resultInt)
    {
        // When m_bIsUnityVer is set this returns -1 without touching native code; otherwise it
        // returns Java's value, or 1 without an activity.
        if (GameRunningData.m_pIns.m_bIsUnityVer)
        {
            _resultInt = -1;
            return;
        }
        if (null != this.Content)
        {
			_resultInt = this.Content.Call<int>("isMusicEnabled");
        }
        else
        {
            _resultInt = 1;
        }
    }
    
    private void getMobileType(ref int _resultInt)
    {
        // Reports 1 both under m_bIsUnityVer and without an activity, so only a native activity
        // can report another type.
        if (GameRunningData.m_pIns.m_bIsUnityVer)
        {
            _resultInt = 1;
            return;
        }
        if (null != this.Content)
        {
            _resultInt = this.Content.Call<int>("GetMobileType");
        }
        else{
            _resultInt = 1;
        }
    }
    
    private void getVersionName(ref string _resultStr)
    {
        if (GameRunningData.m_pIns.m_bIsUnityVer)
        {
            _resultStr = "1.0";
            return;
        }
        if (null != this.Content)
        {
            _resultStr = this.Content.Call<string>("GetVersionName");
        }
        else{
            _resultStr = "1.0";
        }
    }
    
    private void getChannelID(ref string _resultStr)
    {
        // Under m_bIsUnityVer this reports "QPay", but without an activity it reports "unknown",
        // so the two fallbacks differ.
        if (GameRunningData.m_pIns.m_bIsUnityVer)
        {
            _resultStr = "QPay";
            return ;
        }
        if (null != this.Content)
        {
            _resultStr = this.Content.Call<string>("GetChannelID");
        }
        else{
            _resultStr = "unknown";
        }
    }
    
    /// <summary>
    /// Does nothing under m_bIsUnityVer; otherwise the number goes unchanged to Java
    /// SetPayChannelID.
    /// </summary>
    private void setPayChannelID(int _Paychannel)
    {
        if (GameRunningData.m_pIns.m_bIsUnityVer)
        {
            return;
        }
        if (null != this.Content)
        {
            this.Content.Call("SetPayChannelID", _Paychannel);
        }
    }
    
    private void showBaiduPause()
    {
        if (null != this.Content)
        {
            this.Content.Call("ShowBaiduPause");
        }
    }
    
    /// <summary>
    /// Like loginGame, openUrl and qb_init below, this returns early under m_bIsUnityVer, while the
    /// loading, number and share helpers do not check the flag.
    /// </summary>
    private void onGameLogin()
    {
        if (GameRunningData.m_pIns.m_bIsUnityVer)
        {
            return;
        }
        if (null != this.Content)
        {
            this.Content.Call("OnGameLogin");
        }
    }
    
    private void bzLoading()
    {
        if (null != this.Content)
        {
            this.Content.Call("BZLoading");
        }
    }
    
    private void ykLoading()
    {
        if (null != this.Content)
        {
            this.Content.Call("YKLoading");
        }
    }
    
    private void changeNum()
    {
        if (null != this.Content)
        {
            this.Content.Call("ChangeNum");
        }
    }
    
    private void shareWeixinCIRCLE()
    {
        if (null != this.Content)
        {
            this.Content.Call("ShareWeixinCIRCLE");
        }
    }
    
    private void shareWeixin()
    {
        if (null != this.Content)
        {
            this.Content.Call("ShareWeixin");
        }
    }
    
    private void shareQQZone()
    {
        if (null != this.Content)
        {
            this.Content.Call("ShareQQZone");
        }
    }
    
    private void shareSina()
    {
        if (null != this.Content)
        {
            this.Content.Call("ShareSina");
        }
    }
    
    private void shareTencentWB()
    {
        if (null != this.Content)
        {
            this.Content.Call("ShareTencentWB");
        }
    }
    
    private void loginGame(string _objName, string _funcName)
    {
        if (GameRunningData.m_pIns.m_bIsUnityVer)
        {
            return;
        }
        if (null != this.Content)
        {
            // Calls the Java method QPayLogin, whose name differs from the wrapper's, passing the
            // object and function names as given.
            this.Content.Call("QPayLogin",_objName,_funcName);
        }
    }
    
    private void openUrl(string _param)
    {
        if (GameRunningData.m_pIns.m_bIsUnityVer)
        {
            return;
        }
        if (null != this.Content)
        {
            // Hands the parameter string unchanged to Java QPayOpenActivity.
            this.Content.Call("QPayOpenActivity",_param);
        }
    }
    
    private void qb_init()
    {
        if (GameRunningData.m_pIns.m_bIsUnityVer)
        {
            return;
        }
        if (null != this.Content)
        {
            this.Content.Call("QPayInit");
        }
    }
    
    private void getConfig(ref string _resultStr)
    {
        _resultStr = string.Empty;
    }
    
}
