/*
 * Shows one mail attachment as a pooled row with a description, a count and an ALONE-mode icon.
 * Whenever the row is disabled, it hands itself back to the MailAwardLogic given to Init.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 邮件附件实例预设，管理实例的预设
/// </summary>
public class MailAwardItem : MonoBehaviour 
{
	private MailAwardLogic manager;

	[SerializeField]private UISprite icon;
	[SerializeField]private UILabel descTxt;
	[SerializeField]private UILabel countTxt;

	public void Init(MailAwardLogic _manager,KeyValuePair<ChipType, int> _kv)
	{
		manager = _manager;
		descTxt.SetText(_kv.Key.GetDesc());
		countTxt.SetText("X" + _kv.Value.ToString());
		MailAwardIconTools.m_pIns.SetSprite(ref icon,_kv.Key,ATTACHICON_TYPE.ALONE);
	}
	
	/// <summary>
	/// 该实例每次被禁用时回收到缓存池
	/// </summary>
	void OnDisable()
	{
		if(manager != null)
		{
			manager.Recycle(this);
		}
	}
}
