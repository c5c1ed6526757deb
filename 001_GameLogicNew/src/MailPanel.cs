/*
 * Drives the mail panel's bulk actions and pop-ups: it returns to the previous panel, shows the
 * delete confirmation, and starts accepting all attachments through MailManager. While an accept
 * request is pending, a receive-award mask from PopPackageLogic is shown; the success callback or
 * a failed request result hides it again. The award, confirmation and failure tips are created on
 * first use and kept in private fields. The request-result handler is subscribed only while the
 * component is enabled.
 */
using UnityEngine;

public class MailPanel : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake, so other scripts such as MailViewItem reach this panel through it only after
	/// it has woken.
	/// </summary>
	public static MailPanel m_pIns = null;

	private MailAwardLogic _mailAwardLogicTipObj;
	private MailPopTip _mailPopTipObj;
	private RequestFailTip _requestFailTipObj;

	void Awake()
	{
		m_pIns = this;
	}

	void OnEnable()
	{
		Singleton<MailManager>.Instance.OnRequestResultEvent += onRequestResultHandler;
	}

	void OnDisable()
	{
		Singleton<MailManager>.Instance.OnRequestResultEvent -= onRequestResultHandler;
	}

	/// <summary>
	/// 关闭发送界面，返回到游戏界面
	/// </summary>
	public void Invoke_Return()
	{
        UILogic.m_pIns.BringLastPanelIn();
	}

	/// <summary>
	/// 删掉所有勾选上的邮件
	/// </summary>
	public void Invoke_DeleteAllCheckedMail()
	{
		SoundController.m_pIns.PlaySoundByName("Button");
		// Nothing is deleted here; only the confirmation tip is shown.
		mailPopTipObj.SetDeleteTipShow(true);
	}

	/// <summary>
	/// 领取所有附件
	/// </summary>
	public void Invoke_AcceptAllMailAward()
	{
		SoundController.m_pIns.PlaySoundByName("Button");

		// The mask is raised only when AcceptAllMailAward returns true; acceptAllSuccess lowers it
		// again.
		if (Singleton<MailManager>.Instance.AcceptAllMailAward(acceptAllSuccess))
		{
			UpdateReceiveAwardMask(true);
		}
	}

	/// <summary>
	/// 接收所有成功
	/// </summary>
	private void acceptAllSuccess()
	{
		UpdateReceiveAwardMask(false);
		SoundController.m_pIns.PlaySoundByName ("GetProp");
		mailPopTipObj.SetReceiveTipShow (true);
		MailViewManager.m_pIns.RefreshShow();
	}

	private MailAwardLogic mailAwardLogicTipObj
	{
		get
		{
			if (null == _mailAwardLogicTipObj)
			{
				// The award tip is registered while the confirmation tip below is loaded; each is
				// cached after the first call.
				_mailAwardLogicTipObj = PopPackageLogic.m_pIns.RegistTip<MailAwardLogic>("MailAwardLogic");
			}

			return _mailAwardLogicTipObj;
		}
	}

	private MailPopTip mailPopTipObj
	{
		get
		{
			if (null == _mailPopTipObj)
			{
				_mailPopTipObj = PopPackageLogic.m_pIns.LoadTip<MailPopTip>("MailPopTip");
			}

			return _mailPopTipObj;
		}
	}

	public void ShowAwardPop(Mail _mailInfo)
	{
		mailAwardLogicTipObj.Bind(_mailInfo);
        mailAwardLogicTipObj.gameObject.SetActive(true);
	}

	public void Close()
	{
		mailAwardLogicTipObj.gameObject.SetActive(false);
	}

	public void UpdateReceiveAwardMask(bool _state)
	{
		PopPackageLogic.m_pIns.UpdateReceiveAwardMask(_state);
	}

	private void onRequestResultHandler(bool _state)
	{
		// Successful results are ignored here; only a failure clears the mask and shows the
		// failure tip.
		if (!_state)
		{
			UpdateReceiveAwardMask(false);
			requestFailTipObj.ShowRequestFailTip();
		}
	}


	private RequestFailTip requestFailTipObj
	{
		get
		{
			if (null == _requestFailTipObj)
			{
				_requestFailTipObj = PopPackageLogic.m_pIns.RegistTip<RequestFailTip>("RequestFailTip");
			}

			return _requestFailTipObj;
		}
	}
}
