/*
 * Shows one mail's title and content and sizes a trigger collider over the content label. It wires
 * the close button to a method chosen by the caller, by name. Invoke_Return brings the previous
 * panel back and refreshes the mail list.
 */
using UnityEngine;

/// <summary>
/// 邮件详细界面
/// </summary>
public class MailDetailPanel : MonoBehaviour {

	[SerializeField]private UISprite BG;
	[SerializeField]private UILabel titleTxt;
	[SerializeField]private UILabel contentTxt;
	private BoxCollider contentCollider;
	[SerializeField]private UIButton closeBtn;
	[SerializeField]private UIPanel uiPanel;

	public static MailDetailPanel m_pIns = null; 
	void Awake()
	{
		m_pIns = this;
		// Scales the width for a screen 800 units high: on 1920x1080 the background becomes
		// 800/1080*1920 ≈ 1422.
		BG.width = Mathf.RoundToInt(800f / Screen.height * Screen.width);
	}

	public void Bind(Mail _mailInfo,MonoBehaviour _target,string _method)
	{
		uiPanel.clipOffset =  new Vector2(0,2);
		uiPanel.transform.localPosition = new Vector3(0,5,0);
		titleTxt.SetText(_mailInfo.Title);
		contentTxt.SetText(_mailInfo.Content);

		if(null == contentCollider)
		{
			contentCollider = contentTxt.gameObject.AddComponent<BoxCollider>();
			contentCollider.isTrigger = true;
		}
		contentCollider.size = new Vector3(contentTxt.width,contentTxt.height,0);
		contentCollider.center = new Vector3(contentTxt.width >> 1,-contentTxt.height >> 1,0);
		// Clearing first stops repeated Bind calls from stacking close handlers.
		closeBtn.onClick.Clear();
		closeBtn.onClick.Add(new EventDelegate(_target,_method));


		// 关闭又开启，目的为了刷新panelclip的offset赋值
		uiPanel.gameObject.SetActive(false);
		uiPanel.gameObject.SetActive(true);
	}

	public void Invoke_Return()
	{
		UILogic.m_pIns.BringLastPanelIn();
		MailViewManager.m_pIns.RefreshShow();
	}
}
