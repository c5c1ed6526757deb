/*
 * Fills one row of the mail list from a Mail and handles clicks on it. Init picks a layout by
 * attachment count: none shows a mailbox icon and the sender, one shows that attachment and the
 * content, two or more fill the main icon plus one or two side icons and the sender. A click opens
 * the detail panel for mail without attachments; otherwise it raises the award mask through
 * MailPanel and asks MailManager to accept the award, and on success removes the mail client-side,
 * refreshes the list and shows the award pop-up.
 */
using UnityEngine;

/// <summary>
/// 邮件展示项
/// </summary>
public class MailViewItem:MonoBehaviour 
{
	[SerializeField]
	private AttachIconItem icon;

	/// <summary>
	/// 发送者说明
	/// </summary>
	[SerializeField]
	private UILabel senderTxtWhenAttach;

	/// <summary>
	/// 发送者说明
	/// </summary>
	[SerializeField]
	private UILabel senderTxtWhenNoAttach;

	/// <summary>
	/// 消息标题
	/// </summary>
	[SerializeField]
	private UILabel titleTxt;

	/// <summary>
	/// 消息内容
	/// </summary>
	[SerializeField]
	private UILabel contentTxt;

	/// <summary>
	/// 发送时间说明
	/// </summary>
	[SerializeField]
	private UILabel senderTimeTxt;


	[SerializeField]
	private AttachIconItem attachIcon1;

	[SerializeField]
	private AttachIconItem attachIcon2;

	[SerializeField]
	private UISprite mailNewFlagIcon;


	[SerializeField]
	private UIAtlas otherAtlas;

	/// <summary>
	/// 邮件信息
	/// </summary>
	private Mail mailInfo;

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="_mailInfo"></param>
	public void Init(Mail _mailInfo)
	{
		mailInfo = _mailInfo;

		// The new-mail flag stays visible until the mail is marked checked, which openMail and
		// acceptMail both do.
		mailNewFlagIcon.gameObject.SetActive (!_mailInfo.IsChecked);

		titleTxt.SetText(mailInfo.Title);
		senderTimeTxt.SetText(getDeltaTimeStr(mailInfo));

		// Null and empty maps get the same layout; Count is read only after the null check.
		if (null == mailInfo.AttachmentMap || mailInfo.AttachmentMap.Count == 0)	//无附件
		{
			senderTxtWhenAttach.SetText(string.Empty);

			contentTxt.SetText(string.Empty);

			attachIcon1.gameObject.SetActive(false);
			attachIcon2.gameObject.SetActive(false);

			icon.AttachIcon.atlas = otherAtlas;
			icon.AttachIcon.spriteName = "Icon_mailbox";
			icon.AttachIcon.width = 75;
			icon.AttachIcon.height = 50;
			icon.AttachCountTxt.SetText(string.Empty);

			senderTxtWhenNoAttach.SetText(mailInfo.SendID);
		}
		else if (mailInfo.AttachmentMap.Count == 1)	//一个附件
		{
			senderTxtWhenAttach.SetText(string.Empty);
			senderTxtWhenNoAttach.SetText(string.Empty);


			attachIcon1.gameObject.SetActive(false);
			attachIcon2.gameObject.SetActive(false);

			foreach (var kvp in mailInfo.AttachmentMap)
			{
				// With a single entry, the loop just pulls that entry out of the map into the main
				// icon.
				icon.Init(kvp, ATTACHICON_TYPE.MAIN);
			}
			contentTxt.SetText(mailInfo.Content);
		}

		else if (mailInfo.AttachmentMap.Count == 2)	//两个附件
		{
			contentTxt.SetText(string.Empty);
			senderTxtWhenNoAttach.SetText(string.Empty);

			attachIcon2.gameObject.SetActive(false);
			attachIcon1.gameObject.SetActive(true);

			// The first entry in the map's enumeration order goes to the main icon and the second
			// to attachIcon1.
			bool isFirstAttach = false;
			foreach (var kvp in mailInfo.AttachmentMap)
			{
				if (!isFirstAttach)
				{
					icon.Init(kvp, ATTACHICON_TYPE.MAIN);
					isFirstAttach = true;
				}
				else
				{
					attachIcon1.Init(kvp, ATTACHICON_TYPE.ATTACH);
				}
			}

			senderTxtWhenAttach.SetText(mailInfo.SendID);
		}
		else	//三个附件
		{
			contentTxt.SetText(string.Empty);
			senderTxtWhenNoAttach.SetText(string.Empty);

			attachIcon1.gameObject.SetActive(true);
			attachIcon2.gameObject.SetActive(true);

			// Every count above two lands here; the third and every later entry are all written
			// into attachIcon2, so the last one enumerated is what shows.
			int i = 0;
			foreach (var kvp in mailInfo.AttachmentMap)
			{
				if (i == 0)
				{
					icon.Init(kvp, ATTACHICON_TYPE.MAIN);
				}
				else if (i == 1)
				{
					attachIcon1.Init(kvp, ATTACHICON_TYPE.ATTACH);
				}
				else
				{
					attachIcon2.Init(kvp, ATTACHICON_TYPE.ATTACH);
				}

				++i;
			}

			senderTxtWhenAttach.SetText(mailInfo.SendID);
		}
	}

	private string getDeltaTimeStr(Mail _mailInfo)
	{
		// Until a server time is known, the age label stays empty.
		if (Singleton<ServerTimeManager>.Instance.CurTime != null)
		{
			var dt = Singleton<ServerTimeManager>.Instance.CurTime.Value.Subtract(_mailInfo.SendTime);
			// Only the largest whole unit is shown: a gap of 1 day 5 hours gives the day form with
			// 1, and 3 minutes 40 seconds gives the minute form with 3.
			if (dt.Days > 0)
			{
				return dt.Days + "天前";
			}
			else if (dt.Hours > 0)
			{
				return dt.Hours + "小时前";
			}
			else if (dt.Minutes > 0)
			{
				return dt.Minutes + "分钟前";
			}
			else
			{
				// Gaps under a minute end here, and so does a negative gap when the send time is
				// later than the server clock.
				return dt.Seconds + "秒前";
			}
		}
		
		return string.Empty;
	}

	/// <summary>
	/// 删除邮件
	/// </summary>
	public void Invoke_Delete()
	{
        // Passed by name to MailDetailPanel.Bind in openMail; it returns to the previous panel,
        // then deletes the mail and redraws the list.
        UILogic.m_pIns.BringLastPanelIn();
		Singleton<MailManager>.Instance.DeleteMail(mailInfo.EmailID);
		MailViewManager.m_pIns.RefreshShow();
	}

	/// <summary>
	/// 点击一个邮件展示项的回调
	/// </summary>
	public void Invoke_Click()
	{
		SoundController.m_pIns.PlaySoundByName("Button");
		// A null or empty map opens the detail view; any attachment goes through the accept path.
		if (mailInfo.AttachmentMap == null || mailInfo.AttachmentMap.Count == 0)
		{
			openMail();
		}
		else
		{
			acceptMail();
		}
	}


	/// <summary>
	/// 打开邮件界面
	/// </summary>
	private void openMail()
	{
		mailInfo.SetChecked();
		mailNewFlagIcon.gameObject.SetActive (false);

        // Registering and bringing in the detail panel comes before Bind, which reaches it through
        // MailDetailPanel.m_pIns.
        UILogic.m_pIns.RegistPanel(PANEL_NAME.MAILDETAIL_PANEL, "MailDetailPanel");
        UILogic.m_pIns.BringIn(PANEL_NAME.MAILDETAIL_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.MAIL_PANEL);
        MailDetailPanel.m_pIns.Bind(mailInfo, this, "Invoke_Delete");
	}

	/// <summary>
	/// 收邮件的附件
	/// </summary>
	private void acceptMail()
	{
		// The mask stays up until delete runs as the success callback; a failed request is handled
		// by MailPanel's result handler, which lowers it.
		MailPanel.m_pIns.UpdateReceiveAwardMask(true);
		mailInfo.SetChecked();
		mailNewFlagIcon.gameObject.SetActive (false);
		Singleton<MailManager>.Instance.AcceptMailAward(mailInfo, delete);
	}

	private void delete()
	{
		SoundController.m_pIns.PlaySoundByName ("GetProp");
		// Removes the mail on the client only, redraws the list, then shows the award pop-up for
		// the same Mail.
		Singleton<MailManager>.Instance.DeleteClientMail(mailInfo.EmailID);
		MailViewManager.m_pIns.RefreshShow();
		MailPanel.m_pIns.UpdateReceiveAwardMask(false);
		MailPanel.m_pIns.ShowAwardPop(mailInfo);
	}
}
