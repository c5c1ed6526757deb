/*
 * Loads activity schedules from the activity server, keeps an estimated server clock, and decides
 * which activity content applies now and which coin and gem multipliers go with it. FetchInfo
 * sends the signed request. onSuccess parses the reply into three lists, caches each one through
 * LocalInfoLogic, and seeds the clock from the server's CurTime. Update then advances the clock
 * every frame, re-evaluates the content through the DateTime indexer and drives the IActivityView
 * callbacks. The indexer writes activityStartTime, activityFinishTime and bInActivity, and the
 * content setter, the rate getters and Update all read these fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

/// <summary>
/// Inclusive date range in which IsSuperRoleActive reports true; both strings go through
/// DateTime.Parse, so each must be a parseable date.
/// </summary>
public struct SuperRoleInfo{
	public DateTime StartDate;
	public DateTime FinishDate;
	
	public SuperRoleInfo(string _startDate,string _finishDate){
		StartDate = DateTime.Parse(_startDate);
		FinishDate = DateTime.Parse(_finishDate);
	}
}

/// <summary>
/// One weekday window. StartTime and FinishTime are minutes from midnight, so 840 and 900 mean
/// 14:00 to 15:00. WeekDayID is the numeric DayOfWeek, with 0 meaning Sunday.
/// </summary>
public struct WeeklyInfo{
	public DayOfWeek WeekDayID;
	public int ActivityID;
	public int StartTime;
	public int FinishTime;
	public string ActivityContent;
	
	public WeeklyInfo(string _weekID,string _activityID,string _startTime,string _finishTime,string _content){
		WeekDayID = (DayOfWeek)(int.Parse(_weekID));
		ActivityID = int.Parse(_activityID);
		StartTime = int.Parse(_startTime);
		FinishTime = int.Parse(_finishTime);
		ActivityContent = _content;
	}
}

/// <summary>
/// Absolute time range that the indexer checks before any weekly window, so a matching flash award
/// wins over a weekly one.
/// </summary>
public struct FlashAwardInfo{
	public DateTime StartTime;
	public DateTime FinishTime;
	public string ActivityContent;
	
	public FlashAwardInfo(string _startTime,string _finishTime,string _content){
		StartTime = DateTime.Parse(_startTime);
		FinishTime = DateTime.Parse(_finishTime);
		ActivityContent = _content;
	}
}

public class ActivityLogic : MonoBehaviour{

	public static ActivityLogic m_pIns = null;
	[SerializeField] private bool enableDevUrl = false;
	private string url = string.Empty;
	
	private bool tickEnable = false;
	
	private IActivityView activityView = null;

	private DateTime curServerTime;
	
	/// <summary>
	/// Bounds of the window the indexer last chose; Update compares the clock against them, and the
	/// content setter forwards them to the view.
	/// </summary>
	private DateTime activityStartTime;
	private DateTime activityFinishTime;
	
	private float coinRate;
	private float gemRate;
	
	/// <summary>
	/// True only while the indexer last found a window containing the time it was asked about;
	/// while it is false, the rate getters return 1.
	/// </summary>
	private bool bInActivity = false;

	public IList<SuperRoleInfo> SuperRoleLst = new List<SuperRoleInfo>();
	public IList<WeeklyInfo> WeeklyInfoLst = new List<WeeklyInfo>();
	public IList<FlashAwardInfo> FlashAwardInfoLst = new List<FlashAwardInfo>();

	void Awake(){
		m_pIns = this;
		if(enableDevUrl){
			url = "http://ad.game-backend.example/test/1.5_test/get_activity_info.php";
		}else{
			url = "http://ad.game-backend.example/1.5/get_activity_info.php";
		}
	}

	void Start(){
		CoinRate = 1.0f;
		GemRate = 1.0f;
	}

	/// <summary>
	/// Asks the activity server through _requestServer for the activity info of this game and
	/// channel, signed with the MD5 of IDG, channel and secret key; _activityView is told of the
	/// activity's changes from then on.
	/// </summary>
	public void FetchInfo(string _idg, string _secretKey, string _channelID, Action<string, Action<string>, Action<string>> _requestServer, IActivityView _activityView){
		// The view is stored before the request because onSuccess and Update call it.
		activityView = _activityView;
		// _requestServer performs the GET and then calls onSuccess or onFail; with
		// ServerPostLogic.RequestServer, onSuccess only receives replies that start with "Info|".
		_requestServer(url + "?IDG=" + _idg + "&CHANNEL_ID=" + _channelID + "&SIGN=" + ServerCommon.Md5Sum(_idg + _channelID + _secretKey), onSuccess, onFail);
	}
	
	private void onSuccess(string _param){
		tickEnable = true;
		// The reply is a '|'-separated string whose second field is the JSON body, such as
		// "Info|{...}", so it needs at least two fields.
		string[] tDataArr = _param.Split(new char[] {'|'});
		JsonData tData = JsonMapper.ToObject(tDataArr[1]);
		//超级人物和比喻
		JsonData tSRData = tData["SuperRole"];
		//如果用户超级人物和比喻为空则使用默认的
		if(tSRData.Equals(string.Empty)){
			tSRData = JsonMapper.ToObject(LocalInfoLogic.m_pIns.GetString("SuperRoleInfo", string.Empty));
		}else{
			//服务器返回内容为-1代表不在活动内，不对本地的超级人物存储进行修改
			if(!tSRData.ToString().Equals("-1")){
				LocalInfoLogic.m_pIns.SetString("SuperRoleInfo", tSRData.ToJson());
			}
		}
		// Each list is rebuilt from scratch on every reply. A "-1" value leaves the list empty but
		// keeps the stored copy for a later reply.
		SuperRoleLst.Clear();
		if(!tSRData.ToString().Equals("-1")){
			for(int i = 0;i < tSRData.Count;i++){
				JsonData tSRDataJsonData = tSRData[i];
				SuperRoleLst.Add(new SuperRoleInfo(tSRDataJsonData["START_DATE"].ToString(),tSRDataJsonData["FINISH_DATE"].ToString()));
			}
		}

		//每周活动
		JsonData tWeeklyData = tData["Weekly"];
		if(tWeeklyData.Equals(string.Empty)){
			tWeeklyData = JsonMapper.ToObject(LocalInfoLogic.m_pIns.GetString("WeeklyActivityInfo",string.Empty));
		}else{
			//服务器返回内容为-1代表不在活动内，不对本地的每周活动进行修改
			if(!tWeeklyData.ToString().Equals("-1")){ 
				LocalInfoLogic.m_pIns.SetString("WeeklyActivityInfo", tWeeklyData.ToJson());
			}
		}
		WeeklyInfoLst.Clear();
		if(!tWeeklyData.ToString().Equals("-1")){
			for(int i =0;i < tWeeklyData.Count;i++){
				JsonData tWeeklyDataJsonData = tWeeklyData[i];
				WeeklyInfoLst.Add(new WeeklyInfo(tWeeklyDataJsonData["WEEKDAY_ID"].ToString(),
				                                 tWeeklyDataJsonData["ACTIVITY_ID"].ToString(),
				                                 tWeeklyDataJsonData["START_TIME"].ToString(),
				                                 tWeeklyDataJsonData["FINISH_TIME"].ToString(),
				                                 tWeeklyDataJsonData["ACTIVITY_CONTENT"].ToString()));
			}
		}
		
		JsonData tFlashActivityData = tData["FlashAward"];
		// Flash awards follow the same rule as the two blocks above: an empty value loads the
		// stored copy, and "-1" leaves the store alone and the list empty.
		if(tFlashActivityData.Equals(string.Empty)){
			tFlashActivityData = JsonMapper.ToObject(LocalInfoLogic.m_pIns.GetString("FlashAwardActivityInfo",string.Empty));
		}else{
			if(!tFlashActivityData.ToString().Equals("-1")){
				LocalInfoLogic.m_pIns.SetString("FlashAwardActivityInfo",tFlashActivityData.ToJson());
			}
		}
		FlashAwardInfoLst.Clear();
		if(!tFlashActivityData.ToString().Equals("-1")){
			for(int i = 0;i < tFlashActivityData.Count; i++){
				JsonData tFlashActivityDataJsonData = tFlashActivityData[i];
				FlashAwardInfoLst.Add(
					new FlashAwardInfo(tFlashActivityDataJsonData["START_TIME"].ToString(),
					                   tFlashActivityDataJsonData["FINISH_TIME"].ToString(),
					                   tFlashActivityDataJsonData["ACTIVITY_CONTENT"].ToString()));
			}
		}
		
		JsonData curTimeJsonData = tData["CurTime"];
		
		ServerTimeWhenStart = DateTime.Parse(curTimeJsonData.ToString());//服务器请求成功的从服务器返回的从服务器服务器时间)
		StartTime = System.DateTime.Now;//App启动时间
		// The indexer runs before the assignment, so the change event sends the view the window
		// bounds the indexer has just written.
		curActivityContent = this[ServerTimeWhenStart,true];
	}

	public DateTime StartTime{
		get;
		private set;
	}
	
	public DateTime ServerTimeWhenStart{
		get;
		private set;
	}
	
	/// <summary>
	/// When the new time falls on a different calendar date, the content is re-evaluated with _flag
	/// set to true; the first Update always takes this path because curServerTime starts at the
	/// default date.
	/// </summary>
	public DateTime CurServerTime{
		get{
			return curServerTime;
		}
		private set{
			if(curServerTime.Date != value.Date)
				curActivityContent = this[value,true];
			curServerTime = value;
		}
	}
	
	private string _curActivityContent = string.Empty;
	private string curActivityContent{
		get{
			return _curActivityContent;
		}
		set{
			// Only a change of content reaches the view and the rates. The content is a
			// ';'-separated list of TYPE:value pairs, so "COIN:2;GEM:1.5" sets CoinRate to 2 and
			// GemRate to 1.5. A pair without exactly one ':' is skipped.
			if(! _curActivityContent.Equals(value)){
				_curActivityContent = value;
				activityView.OnActivityChangeEvent(_curActivityContent,activityStartTime,activityFinishTime);
				string[] ArrActivityContent = _curActivityContent.Split(new char[]{';'});
				for(int i = 0;i < ArrActivityContent.Length;i++){
					if(!ArrActivityContent[i].Equals(string.Empty)){
						string[] ArrActivityContent2 = ArrActivityContent[i].Split(new char[]{':'});
						if(ArrActivityContent2.Length == 2){
							// Any type other than COIN or GEM only logs an error and leaves both
							// rates unchanged.
							ActivityType contentType = ArrActivityContent2[0].Convert2EnumType<ActivityType>();
							if(contentType == ActivityType.COIN){
								CoinRate = float.Parse(ArrActivityContent2[1], System.Globalization.CultureInfo.InvariantCulture);
							}else if(contentType == ActivityType.GEM){
								GemRate = float.Parse(ArrActivityContent2[1], System.Globalization.CultureInfo.InvariantCulture);
							}else{
								Debug.LogError("ActivityType Type Not Exists!");
							}
						}
					}
				}
			}
		}
	}
	
	public enum ActivityType{
		NONE,
		COIN,
		GEM
	}
	
	/// <summary>
	/// Returns 1 outside an activity, so a parsed multiplier only applies while bInActivity is
	/// true.
	/// </summary>
	public float CoinRate{
		get{
			if(!bInActivity)
				return 1.0f;
			return coinRate;
		}
		private set{
			coinRate = value;
		}
	}
	
	public float GemRate{
		get{
			if(!bInActivity)
				return 1.0f;
			return gemRate;
		}
		private set{
			gemRate = value;
		}
	}

	//当前时间是不是超级人物活动时间
	public bool IsSuperRoleActive(){
		if(SuperRoleLst.Count == 0)
			return false;
		for(int i = 0;i < SuperRoleLst.Count;i++){
			// Start and finish are both inclusive. CurServerTime only moves once Update runs after
			// a successful fetch; before that, the comparison uses the default DateTime.
			if(SuperRoleLst[i].StartDate.CompareTo(CurServerTime) <= 0){
				if(SuperRoleLst[i].FinishDate.CompareTo(CurServerTime)>= 0){
					return true;
				}
			}
		}
		return false;
	}
	
	//根据传入时间获取活动信息 若在活动时间内则返回活动信息，若不在活动时间内则返回最近的活动信息
	public string this[DateTime _curTime,bool _flag = false]{
		// The getter has side effects: it sets bInActivity and, on a match, activityStartTime and
		// activityFinishTime. It checks flash awards first, then a weekly window containing the
		// time, then an upcoming weekly window later the same day. The first match in list order
		// wins, and an empty string means nothing remains today.
		get{
			bInActivity = true;
			int i = 0;
			//限时活动
			for(i = 0;i < FlashAwardInfoLst.Count;i++){
				if(FlashAwardInfoLst[i].StartTime.CompareTo(_curTime) <= 0){
					if(FlashAwardInfoLst[i].FinishTime.CompareTo(_curTime) >= 0){
						activityStartTime = FlashAwardInfoLst[i].StartTime;
						activityFinishTime = FlashAwardInfoLst[i].FinishTime;
						return FlashAwardInfoLst[i].ActivityContent;
					}
				}
			}
			// Minutes since midnight: 14:30 gives 30 + 14 * 60 = 870, which is compared
			// inclusively against the weekly bounds.
			int iTime = _curTime.Minute + _curTime.Hour * 60;
			//每周活动
			for(i = 0;i < WeeklyInfoLst.Count;i++){
				if(WeeklyInfoLst[i].WeekDayID == _curTime.DayOfWeek){
					if(WeeklyInfoLst[i].StartTime <= iTime){
						if(WeeklyInfoLst[i].FinishTime >= iTime){
							activityStartTime = new DateTime(_curTime.Year,_curTime.Month,_curTime.Day,WeeklyInfoLst[i].StartTime / 60,WeeklyInfoLst[i].StartTime % 60,0);
							// A finish of 1440 or more would need hour 24, which DateTime cannot
							// hold, so the end is capped at 23:59:59 of the same day; for example,
							// 1440 / 60 = 24 > 23.
							if(WeeklyInfoLst[i].FinishTime / 60 > 23){
								activityFinishTime = new DateTime(_curTime.Year,_curTime.Month,_curTime.Day,23,59,59);
							}else{
								activityFinishTime = new DateTime(_curTime.Year,_curTime.Month,_curTime.Day,WeeklyInfoLst[i].FinishTime / 60,WeeklyInfoLst[i].FinishTime % 60,0);
							}
							return WeeklyInfoLst[i].ActivityContent;
						}
					}
				}
			}
			// No window contains the time at this point. The first same-day entry starting at or
			// after now is returned as the upcoming content. Its bounds are written only when
			// _flag is true, which gives Update a start time to count down to.
			bInActivity = false;
			for(i = 0;i < WeeklyInfoLst.Count;i++){
				if(WeeklyInfoLst[i].WeekDayID == _curTime.DayOfWeek){
					if(WeeklyInfoLst[i].StartTime >= iTime){
						if(_flag){
							activityStartTime = new DateTime(_curTime.Year,_curTime.Month,_curTime.Day,WeeklyInfoLst[i].StartTime / 60,WeeklyInfoLst[i].StartTime % 60,0);
							if(WeeklyInfoLst[i].FinishTime / 60 > 23){
								activityFinishTime = new DateTime(_curTime.Year,_curTime.Month,_curTime.Day,23,59,59);
							}else{
								activityFinishTime = new DateTime(_curTime.Year,_curTime.Month,_curTime.Day,WeeklyInfoLst[i].FinishTime / 60,WeeklyInfoLst[i].FinishTime % 60,0);
							}
						}
						return WeeklyInfoLst[i].ActivityContent;
					}
				}
			}
			return string.Empty;
		}
	}

	void Update(){
		if(!tickEnable)
			return;
		// The server clock is the reply's server time plus the local time elapsed since the reply;
		// a server time of 10:00 plus 5 local minutes gives 10:05.
		CurServerTime = ServerTimeWhenStart.Add(DateTime.Now.Subtract(StartTime));
		// Empty content means no activity remains today, so the view is told the activity is
		// finished on every frame.
		if(curActivityContent.Equals(string.Empty)){
			activityView.OnActivityFinish();
			return;
		}
		if(bInActivity){
			// Reaching the window end re-evaluates the content, so the next window later the same
			// day, if any, becomes the target.
			if(CurServerTime.CompareTo(activityFinishTime) >= 0){
				bInActivity = false;
				curActivityContent = this[CurServerTime,true];
				activityView.OnActivityFinish();
			}else{
				activityView.OnActivityPreFinish(activityFinishTime.Subtract(CurServerTime));
			}
		}else{
			// Outside a window, the first branch shows a countdown when the next start is at most
			// 60 minutes away. The second starts the activity once the clock is inside the bounds,
			// and the last reports it finished. With a start of 14:00 and a clock of 13:20, the
			// countdown is 40 minutes.
			if(activityStartTime.CompareTo(CurServerTime) >= 0 && activityStartTime.Subtract(CurServerTime).TotalMinutes <= 60){
				activityView.OnActivityPreStart(activityStartTime.Subtract(CurServerTime));
			}else if(CurServerTime.CompareTo(activityStartTime) >= 0 && CurServerTime.CompareTo(activityFinishTime) <= 0){
				bInActivity = true;
				activityView.OnActivityStart();
			}else{
				activityView.OnActivityFinish();
			}
		}
	}

	/// <summary>
	/// A failed request stops the Update loop and resets the stored rates to 1.
	/// </summary>
	private void onFail(string _param){
		tickEnable = false;
		CoinRate = 1.0f;
		GemRate = 1.0f;
	}
	
}
