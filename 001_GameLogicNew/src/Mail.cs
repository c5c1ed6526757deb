/*
 * Builds one mail from a server JSON record. Its read flag is kept in PlayerPrefs under
 * "MailChecked" plus the mail ID, so the flag persists across sessions until Close deletes the
 * key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

[Serializable]
public class Mail
{
	public Mail(JsonData _json)
	{
		EmailID = int.Parse(_json["ID"].ToString());
		SendID = _json["SEND_ID"].ToString();
		ReceiveID = _json["RECEIVE_ID"].ToString();
		Title = _json["TITLE"].ToString();
		Content = _json["CONTENT"].ToString();

		var att_str = _json["ATTACHMENT"].ToString();
		if(att_str == null || att_str.Equals(string.Empty))
		{
			AttachmentMap = null;
		}else{
			AttachmentMap = new Dictionary<ChipType, int>();
			// Pairs are "type:count" joined by ';'. For example, "1:50;3:2" gives chip type 1 with
			// 50 and type 3 with 2. Empty pieces, such as the one after a trailing ';', are
			// skipped. An empty ATTACHMENT leaves AttachmentMap null.
			string[] attach_temp = att_str.Split(';');
			for(int i=0; i<attach_temp.Length; i++)
			{
				if(attach_temp[i] == null || attach_temp[i].Equals(string.Empty))
					continue;

				string[] single = attach_temp[i].Split(':');
				AttachmentMap.Add((ChipType)(int.Parse(single[0])),int.Parse(single[1]));
			}
		}
		SendTime = DateTime.Parse(_json["SEND_TIME"].ToString());
		IsChecked = PlayerPrefs.GetInt("MailChecked"+EmailID,0)==1;
	}

	public int EmailID;
	public string SendID;
	public string ReceiveID;
	public string Title;
	public string Content;
	public IDictionary<ChipType, int> AttachmentMap;
	public DateTime SendTime;

	public bool IsChecked {get; private set;}

	public void SetChecked()
	{
		// Only the first call saves the flag and lowers the manager's unread count.
		if(!IsChecked)
		{
			IsChecked = true;
			PlayerPrefs.SetInt("MailChecked"+EmailID,1);
			Singleton<MailManager>.Instance.RefreshMailNewCount();
		}
	}

	public void Close()
	{
		PlayerPrefs.DeleteKey("MailChecked"+EmailID);
	}
}
