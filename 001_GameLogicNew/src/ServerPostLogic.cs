/*
 * Sends HTTP requests for game code and reports the results through callbacks. Instance creates a
 * GameObject carrying this component on first use, which gives the coroutines an object to run on.
 * ReadNativeConfig can replace the debug flag and both posting addresses from a JSON string.
 * LoginCallback posts a form, and RequestServer sends a GET whose "Info|" reply goes to the
 * success callback; both paths wait up to 5 seconds per try and share one retry counter.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class ServerPostLogic : MonoBehaviour {
    private static ServerPostLogic _pIns = null;
    public static ServerPostLogic Instance
    {
        get
        {
            // _pIns is set only here, so the first access builds the object and every later access
            // reuses it.
            if (_pIns == null)
            {
                _pIns = new GameObject { name = "ServerPostLogic" }.AddComponent<ServerPostLogic>();
            }

            return _pIns;
        }
    }

    string url_login_callback = "http://bear.game-backend.example/qpay/baidubear/callback_login_ios.php";
    string url_purchase_finished = "http://bear.game-backend.example/qpay/baidubear/ios_purchase_result.php";

    float waitTime = 5.0f;
    float yieldWait=0.5f;
    int requestTimes = 2;

	public void ReadNativeConfig(string _configStr){
		MyDebug.LogError(">>>ReadNativeConfig _configStr:" + _configStr);
		// An empty or null config keeps the current addresses and debug flag.
		if(_configStr == string.Empty || _configStr == null)
			return;
		JsonData _jsonData = JsonMapper.ToObject(_configStr);
		if(_jsonData != null){
			//Parse MyDebug key
			string _myDebug = _jsonData["MyDebug"].ToString();
			// Only the exact text "true" enables MyDebug test mode, and any other value disables
			// it; the same flag is copied to CollectInfoManager when one exists.
			if(_myDebug != string.Empty && _myDebug.Equals("true")){
				MyDebug.m_bStartTest = true;
			}else{
				MyDebug.m_bStartTest = false;
			}
			if(CollectInfoManager.instance != null){
				CollectInfoManager.instance.enableLog = MyDebug.m_bStartTest;
			}
			//Parse url_login_callback key
			string _urlLoginCallback = _jsonData["url_login_callback"].ToString();
			// An empty value keeps the built-in address.
			if(_urlLoginCallback != string.Empty){
				url_login_callback = _urlLoginCallback;
			}
			//Parse url_purchase_finished key
			string _urlPurchaseFinished = _jsonData["url_purchase_finished"].ToString();
			if(_urlPurchaseFinished != string.Empty){
				url_purchase_finished = _urlPurchaseFinished;
			}
		}
	}

    private IEnumerator post2Server(string _url, Dictionary<string, string> _dataDict, Action<string> OnPostSuccess=null, Action<string> OnPostFail=null)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> pair in _dataDict)
        {
            // A pair that AddField rejects is logged and skipped; the remaining pairs are still
            // sent.
            try
            {
                form.AddField(pair.Key, pair.Value);
            }
            catch
            {
                Debug.LogError("post2Server>>> foreach _dataDict error!!");
            }
        }

        WWW wwwPost = new WWW(_url,form);
        float stop = Time.time + waitTime;
        string tResult = string.Empty;

        while (!wwwPost.isDone && stop > Time.time)
            yield return new WaitForSeconds(yieldWait);

        // Every failure result starts with "Error:", which the retry check below looks for. A
        // reply that does not start with "Info|" counts as a failure even when the HTTP request
        // succeeded.
        if (!wwwPost.isDone)
        {
            tResult = "Error:Not Done!";
        }
        else if (wwwPost.error != null)
        {
            tResult = "Error: "+ wwwPost.error;
        }
        else if (wwwPost.text.StartsWith("Info|"))
        {
            tResult = wwwPost.text;
            if (OnPostSuccess != null)
            {
                OnPostSuccess(wwwPost.text);
            }
        }
        else
        {
            tResult = "Error: "+ wwwPost.text;
        }

        MyDebug.Log(">>requestServer tResult:" + tResult);

        if (tResult.StartsWith("Error:"))
        {
            // The retry reuses the same form data and callbacks. requestTimes is not refilled and
            // is shared with requestServer, so both paths together get two retries per component.
            if (requestTimes > 0)
            {
                requestTimes--;
                StartCoroutine(post2Server(_url, _dataDict,OnPostSuccess, OnPostFail));
            }
            else
            {
                if (OnPostFail != null)
                {
                    OnPostFail(tResult);
                }
            }
        }
    }
	
	/// <summary>
	/// Tells the login callback address which user has logged in.
	/// </summary>
	public void LoginCallback(string _userID, string _userName)
	{
		Dictionary<string, string> dataDict = new Dictionary<string, string>();
		dataDict.Add("user_id", _userID);
		dataDict.Add("user_name", _userName);
		StartCoroutine(post2Server(url_login_callback, dataDict));
	}

	public void RequestServer(string _url, Action<string> OnPostSuccess=null, Action<string> OnPostFail=null)
	{
		StartCoroutine(requestServer(_url, OnPostSuccess, OnPostFail));
	}
	
	private IEnumerator requestServer(string _url, Action<string> OnPostSuccess=null, Action<string> OnPostFail=null){
		WWW wwwPost = new WWW(_url);
		float stop = Time.time + waitTime;
		string tResult = string.Empty;
		
		while (!wwwPost.isDone && stop > Time.time)
			yield return new WaitForSeconds(yieldWait);
		
		if (!wwwPost.isDone)
		{
			tResult = "Not Done!";
		}
		else if (wwwPost.error != null)
		{
			tResult = "Some Error: "+ wwwPost.error;
		}
		else if (wwwPost.text.StartsWith("Info|"))
		{
			if (OnPostSuccess != null)
			{
				OnPostSuccess(wwwPost.text);
			}
		}
		else
		{
			tResult = "Other Error: "+ wwwPost.text;
		}
		
		MyDebug.Log(">>requestServer tResult:" + tResult);
		
		// tResult stays empty only on success, so any non-empty text means failure; a timeout, for
		// example, sets "Not Done!" and takes the retry branch.
		if (tResult != string.Empty)
		{
			if (requestTimes > 0)
			{
				requestTimes--;
				// The retry goes through RequestServer, which starts a new coroutine with the same
				// address and callbacks.
				RequestServer(_url,OnPostSuccess,OnPostFail);
			}
			else
			{
				if (OnPostFail != null)
				{
					// OnPostFail receives the last failure text, so ActivityLogic.onFail is
					// reached only after the retries are spent.
					OnPostFail(tResult);
				}
			}
		}
	}
}
