/*
 * Lays out a mail's attachments as pooled award items spaced evenly between two anchor transforms,
 * then shows the animation root. Hiding the root on disable deactivates the items parented under
 * it, and each one then returns itself to the pool for the next Bind.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 管理邮件附件动画的播放
/// </summary>
public class MailAwardLogic : MonoBehaviour 
{
	[SerializeField]private Transform leftTrans;
	[SerializeField]private Transform rightTrans;
	[SerializeField]private MailAwardItem mailAwardItemPrefab;
	[SerializeField]private Transform animRoot;

	IList<MailAwardItem> cacheLst = new List<MailAwardItem>();

	public void Bind(Mail _mailInfo)
	{
		// Dividing by count plus one keeps both ends empty: three attachments sit at 1/4, 2/4 and
		// 3/4 of the way from left to right. AttachmentMap must be non-null.
		var gap = (rightTrans.localPosition - leftTrans.localPosition) / (_mailInfo.AttachmentMap.Count + 1);
		int mulIndex = 0;
		foreach (KeyValuePair<ChipType, int> kv in _mailInfo.AttachmentMap) {
			mulIndex ++;

			MailAwardItem item = null;
			if(cacheLst.Count > 0)
			{
				item = cacheLst[0];
				cacheLst.RemoveAt(0);
				item.gameObject.SetActive(true);
			}else{
				item = Instantiate(mailAwardItemPrefab) as MailAwardItem;
				item.transform.parent = animRoot;
				item.transform.localScale = Vector3.one;
			}

			item.transform.localPosition = leftTrans.localPosition + gap*mulIndex;
			item.Init(this,kv);
		}
		animRoot.gameObject.SetActive(true);
	}

	void OnDisable()
	{
		animRoot.gameObject.SetActive(false);
	}

	public void Recycle(MailAwardItem _item)
	{
		cacheLst.Add(_item);
		_item.gameObject.SetActive(false);
	}

	public void Invoke_Close()
	{
		SoundController.m_pIns.PlaySoundByName("Button");
		MailPanel.m_pIns.Close();
	}

}
