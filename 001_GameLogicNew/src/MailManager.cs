/*
 * Holds the player's mail list and unread count, and sends mail requests through ServerLogic. Init
 * rebuilds the list from the JSON mail array and counts unread mails. Accept and delete requests
 * send a ';'-joined ID string. On success, the code removes the mails whose IDs are echoed after
 * the first '|' of the reply and raises OnMailDeleteEvent for each. Each kind of request keeps its
 * success callback in a single field, so a second request of the same kind replaces the first
 * caller's callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using System.Linq;

/// <summary>
/// 主要为了管理邮件数据的分发，以及后续的ServerSystem迁移后方便改换接口
/// </summary>
public class MailManager
{
	/// <summary>
	/// 玩家ID
	/// </summary>
	private string uid;
	/// <summary>
	/// 邮件列表
	/// </summary>
	public IList<Mail> MailLst = new List<Mail>();

	/// <summary>
	/// 数量监听
	/// </summary>
	public event Action<int> OnMailNewCountChangeEvent;
	/// <summary>
	/// 监听
	/// </summary>
	public event Action<int> OnMailDeleteEvent;
	/// <summary>
	/// 请求操作结果的回调
	/// </summary>
	public event Action<bool> OnRequestResultEvent;

	/// <summary>
	/// 根据邮件ID获取相应的邮件数据
	/// </summary>
	public Mail GetMailByID(int _mailID)
	{
		// Linear scan that returns the first match, or null when no mail has the ID.
		for (int i = 0; i < MailLst.Count; i++) {
			if(MailLst[i].EmailID == _mailID)
			{
				return MailLst[i];
			}
		}
		return null;
	}

	/// <summary>
	/// 未阅读数量
	/// </summary>
	private int mailNewCount;

	public string UID{
		get {
			return uid;
		}
		private set {
			uid = value;
		}
	}

	/// <summary>
	/// 通过解析好的邮件数据来初始化
	/// </summary>
	/// <param name="_jsonData">Json data.</param>
	public void Init(JsonData _jsonData,Action<IList<Mail>> _callback=null)
	{
		// The list and the count are reset before the null check. Null input therefore leaves an
		// empty list and a zero count, and neither runs the callback nor changes UID.
		MailLst.Clear();
		MailNewCount = 0;
		if(_jsonData == null || _jsonData.Equals(string.Empty))
		{
			return;
		}

		for (int i = 0; i < _jsonData.Count; i++) {
			JsonData data = _jsonData[i];
			Mail mail = new Mail(data);
			MailLst.Add(mail);

			if(!mail.IsChecked)
			{
				MailNewCount ++;
			}
		}

		if(_callback != null)
		{
			_callback(MailLst);
		}
		
		// The receiver of the first mail becomes UID, with QBLogic.QB_UserID as the fallback when
		// there is no mail. This runs after the callback, so the callback still sees the previous
		// UID.
		UID = MailLst.Count == 0 ? QBLogic.QB_UserID : MailLst[0].ReceiveID;
	}

	/// <summary>
	/// 提供json格式的字符串，方便服务器的通讯（服务器获得的是strJson）
	/// </summary>
	/// <param name="_jsonStr">Json STR.</param>
	public void Init(string _jsonStr,Action<IList<Mail>> _callback=null)
	{
		JsonData maildata = JsonMapper.ToObject(_jsonStr);
		// Expects an object whose "mail" member holds the array, as in {"mail":[...]}.
		Init(maildata["mail"],_callback);
	}
	
	/// <summary>
	/// 获取或设置未阅读的数量
	/// </summary>
	/// <value>The mail new count.</value>
	public int MailNewCount {
		get {
			return mailNewCount;
		}
		private set {
			// Negative values clamp to zero, so extra RefreshMailNewCount calls stop at zero.
			// Listeners are notified on every set, even when the value is unchanged.
			if(value >= 0)
			{
				mailNewCount = value;
			}else{
				mailNewCount = 0;
			}
			if(OnMailNewCountChangeEvent != null)
			{
				OnMailNewCountChangeEvent(mailNewCount);
			}
		}
	}

	public void RefreshMailNewCount()
	{
		MailNewCount --;
	}

	/// <summary>
	/// 直接删除邮件
	/// </summary>
	public void DeleteMail(int _mailID)
	{
		// The server request is sent without callbacks, and the local copy is removed right away,
		// whatever the server answers.
		Singleton<ServerLogic>.Instance.DeleteMail(UID,_mailID.ToString(),null,null);
		DeleteClientMail(_mailID);
	}

	/// <summary>
	/// 从Client删除一个邮件
	/// </summary>
	/// <param name="_mailID"></param>
	public void DeleteClientMail(int _mailID)
	{
		for (int i = 0; i < MailLst.Count; i++) {
			if(MailLst[i].EmailID == _mailID)
			{
				MailLst[i].Close();

				MailLst.RemoveAt(i);
				if(OnMailDeleteEvent != null)
				{
					OnMailDeleteEvent(_mailID);
				}
			}
		}
	}

	#region 删除已经阅读过的邮件

	private Action deleteAllCheckedSuccessCallBack;
	private Action deleteAllCheckedFailCallBack;

	void onMailDeleteSuccessHandler(string _param)
	{
		// The second piece of the reply holds the deleted IDs: a reply of "x|3;7;" removes mails 3
		// and 7.
		var param = _param.Split('|');
		IList<int> mailIDLst = analyseMailID(param[1]);
		
		// Walks backward so RemoveAt does not shift mails that are still to be checked. Listeners
		// are notified while the mail is still in the list.
		for (int i = MailLst.Count - 1; i >= 0; i--) {
			if(mailIDLst.Contains(MailLst[i].EmailID))
			{
				mailIDLst.Remove(MailLst[i].EmailID);
				if(OnMailDeleteEvent != null)
				{
					OnMailDeleteEvent(MailLst[i].EmailID);
				}
				MailLst[i].Close();
				MailLst.RemoveAt(i);
			}
		}
		if(deleteAllCheckedSuccessCallBack != null)
		{
			deleteAllCheckedSuccessCallBack();
		}
	}

	void onMailDeleteFailHandler(string _param)
	{
		if(deleteAllCheckedFailCallBack != null)
		{
			deleteAllCheckedFailCallBack();
		}

		if(OnRequestResultEvent != null)
		{
			OnRequestResultEvent(false);
		}
	}

	IList<int> analyseMailID(string _param)
	{
		string[] mailIDArr = _param.Split(';');
		IList<int> _mailIDLst = new List<int>();
		for (int i = 0; i < mailIDArr.Length; i++) {
			// Empty pieces, such as the one after a trailing ';', are skipped. A non-numeric piece
			// throws FormatException from int.Parse.
			if(!mailIDArr[i].Equals(string.Empty))
			{
				_mailIDLst.Add(int.Parse(mailIDArr[i]));
			}
		}
		return _mailIDLst;
	}
	/// <summary>
	/// 删除已经阅读且没有附件的邮件
	/// </summary>
	public void DeleteAllCheckedMail(Action _callbackSuccess=null,Action _callbackFail=null)
	{
		deleteAllCheckedSuccessCallBack = _callbackSuccess;
		deleteAllCheckedFailCallBack = _callbackFail;

		string _mailIDStrParam = string.Empty;
		// Only mails that are read and have a null or empty attachment map are sent, so mails with
		// awards still to claim stay.
		for (int i = MailLst.Count - 1; i >= 0; i--) {
			if(MailLst[i].IsChecked)
			{
				if(MailLst[i].AttachmentMap == null || MailLst[i].AttachmentMap.Count == 0)
				{
					_mailIDStrParam+=MailLst[i].EmailID.ToString()+";";
				}
			}
		}
		if(!_mailIDStrParam.Equals(string.Empty))
		{
			Singleton<ServerLogic>.Instance.DeleteMail(UID,_mailIDStrParam,onMailDeleteSuccessHandler,onMailDeleteFailHandler);
		}else{
			// With nothing to delete, the success callback runs at once, without a server call.
			if(deleteAllCheckedSuccessCallBack != null)
			{
				deleteAllCheckedSuccessCallBack();
			}
		}
	}

	#endregion

	/// <summary>
	/// 领取附件
	/// </summary>
	public bool AcceptAllMailAward(Action _callback = null)
	{

		acceptAllAwardSuccessCallBack = _callback;
		string _mailIDStrParam = string.Empty;
		for (int i = MailLst.Count - 1; i >= 0; i--) {
			// Any non-null map counts, even an empty one. When no mail qualifies, the method
			// returns false and the stored callback is never run.
			if(MailLst[i].AttachmentMap != null)
			{
				_mailIDStrParam+=MailLst[i].EmailID.ToString()+";";
			}
		}
		
		if(!_mailIDStrParam.Equals(string.Empty))
		{
			Singleton<ServerLogic>.Instance.AcceptMailAward(UID,_mailIDStrParam,acceptAllMailAwardSuccess,acceptAllMailAwardFail);
			return true;
		}else{
			return false;
		}
	}

	private Action acceptAllAwardSuccessCallBack;

	private void acceptAllMailAwardSuccess(string _param)
	{
		// acceptAndClear grants and removes the accepted mails first. The unread count is then
		// recounted from the mails that remain.
		acceptAndClear(_param);

		
		// 刷新
		MailNewCount = 0;
		for (int i = MailLst.Count - 1; i >= 0; i--) {
			if(!MailLst[i].IsChecked)
			{
				MailNewCount ++;
			}
		}
		
		if(acceptAllAwardSuccessCallBack != null)
		{
			acceptAllAwardSuccessCallBack();
			acceptAllAwardSuccessCallBack = null;
		}

	}

	private void acceptAllMailAwardFail(string _param)
	{
		if(OnRequestResultEvent != null)
		{
			OnRequestResultEvent(false);
		}
	}

	/// <summary>
	/// 领取单个邮件的附件
	/// </summary>
	/// <param name="_mail">_mail.</param>
	public void AcceptMailAward(Mail _mail,Action _callback = null)
	{
		// The mail must be non-null; the int overload passes GetMailByID's result straight
		// through.
		acceptAwardSuccessCallBack = _callback;
		
		Singleton<ServerLogic>.Instance.AcceptMailAward(UID,_mail.EmailID.ToString(),acceptMailAwardSuccess,acceptMailAwardFail);
	}

	public void AcceptMailAward(int _maiID,Action _callback = null)
	{
		AcceptMailAward(GetMailByID(_maiID),_callback);
	}

	private Action acceptAwardSuccessCallBack;

	private void acceptMailAwardSuccess(string _param)
	{
		acceptAndClear(_param);
		
		if(acceptAwardSuccessCallBack != null)
		{
			acceptAwardSuccessCallBack();
			acceptAwardSuccessCallBack = null;
		}
		
	}

	private void acceptMailAwardFail(string _param)
	{
		if(OnRequestResultEvent != null)
		{
			OnRequestResultEvent(false);
		}
	}

	/// <summary>
	/// 领取完附件后删除领取过附件的邮件
	/// </summary>
	/// <param name="_param">Parameter.</param>
	private void acceptAndClear(string _param)
	{
		// Rewards for each echoed ID are granted through GameRunningData before the mail is closed
		// and removed. An echoed ID with no local mail is ignored.
		var param = _param.Split('|');
		IList<int> mailIDLst = analyseMailID(param[1]);

		for (int i = MailLst.Count - 1; i >= 0; i--) {
			if(mailIDLst.Contains(MailLst[i].EmailID))
			{
				acceptAward(MailLst[i]);
				
				mailIDLst.Remove(MailLst[i].EmailID);
				if(OnMailDeleteEvent != null)
				{
					OnMailDeleteEvent(MailLst[i].EmailID);
				}
				MailLst[i].Close();
				MailLst.RemoveAt(i);
			}
		}
	}
	
	//获取有附件的邮件的附件
	private void acceptAward(Mail _mail)
	{
		// One AcceptReward call per chip type, with its count; the map must be non-null.
		foreach(KeyValuePair<ChipType,int> kv in _mail.AttachmentMap)
		{
			GameRunningData.m_pIns.AcceptReward(kv.Key,kv.Value);
		}
	}
}
