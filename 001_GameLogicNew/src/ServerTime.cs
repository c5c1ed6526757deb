/*
 * Fetches the current date text from the time server once at start and raises a static event with
 * it. The reply must begin with "DATE:", which is removed before the rest is kept in DateString. A
 * timeout, an HTTP error or any other reply leaves the string empty and triggers a retry; after
 * two retries the failure event fires with an empty string.
 */
using UnityEngine;
using System.Collections;
using System;

public class ServerTime:MonoBehaviour
{

	private static readonly string url = "http://plugin.game-backend.example/servertime.php";

	private float waitTime = 20.0f;
	private float yieldWait = 0.5f;

	public static event EventResult OnGetServerTimeSuccess;
	public static event EventResult OnGetServerTimeFailed;

	private string dateString = string.Empty;
	public string DateString{
		get{
			return dateString;
		}
	}

	private int requestTimes = 2;
	
	public static ServerTime m_pIns;
	
	void Awake()
	{
		m_pIns = this;
		// DontDestroyOnLoad keeps the component and its DateString across scene loads.
		DontDestroyOnLoad(this);
	}
	
	void Start()
	{
		StartCoroutine(RequestServerTime());
	}

	public IEnumerator RequestServerTime()
	{
		WWW wwwPost = new WWW(url);
		float stop = Time.time + waitTime;
		
		while(!wwwPost.isDone && stop > Time.time)
			yield return new WaitForSeconds(yieldWait);
		
		if(!wwwPost.isDone){
			dateString = string.Empty;
		}else if(wwwPost.error != null){
			dateString = string.Empty;
		}else if(wwwPost.text.StartsWith("DATE:")){
			dateString = wwwPost.text.Replace("DATE:",string.Empty);
			if(OnGetServerTimeSuccess != null)
				OnGetServerTimeSuccess(new string[]{dateString});
		}else{
			dateString = string.Empty;
		}

		if(dateString == string.Empty){
			if(requestTimes > 0){
				requestTimes --;
				StartCoroutine(RequestServerTime());
			}else{
				if(OnGetServerTimeFailed != null)
					OnGetServerTimeFailed(new string[]{dateString});
			}
		}
	}
}
