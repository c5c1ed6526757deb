/*
 * Keeps one MailViewItem per mail ID under the grid and reuses it across calls. ShowMailInfo hides
 * every cached row, then creates or re-inits a row for each listed mail and shows it, so rows for
 * mails no longer listed stay hidden rather than destroyed. RefreshShow toggles the scroll view
 * and asks the grid to reposition; MailManager's delete event hides the matching row.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 负责管理邮件展示的类
/// </summary>
public class MailViewManager : MonoBehaviour
{
	public static MailViewManager m_pIns = null;

	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	private UIGrid uiGridObj;

	/// <summary>
	/// 邮件展示界面的GameObject
	/// </summary>
	private GameObject father;

	/// <summary>
	/// 邮件项
	/// </summary>
	[SerializeField]
	private MailViewItem mailViewItemPrefab;

	/// <summary>
	/// 邮件展示项缓存
	/// </summary>
	private Dictionary<int, MailViewItem> cacheMap = new Dictionary<int, MailViewItem>();
	
	void Awake()
	{
		m_pIns = this;
	}

	void OnEnable()
	{
		Singleton<MailManager>.Instance.OnMailDeleteEvent += deleteItem;
	}

	void OnDisable()
	{
		Singleton<MailManager>.Instance.OnMailDeleteEvent -= deleteItem;
	}
	
	void Start()
	{
		// father is set in Start, so ShowMailInfo must not run before this component has started.
		father = uiGridObj.gameObject;
	}

	/// <summary>
	/// 更新邮件展示
	/// </summary>
	public void RefreshShow()
	{
		scrollView.gameObject.SetActive(false);
		scrollView.gameObject.SetActive(true);
		uiGridObj.repositionNow = true;
	}

	public void ShowMailInfo(IList<Mail> _mailLst)
	{
		//将所有邮件项隐藏
		foreach (var kvp in cacheMap)
		{
			kvp.Value.gameObject.SetActive(false);
		}


		for (int i = 0; i < _mailLst.Count; i++)
		{
			Mail mail = _mailLst[i];
			if (!cacheMap.ContainsKey(mail.EmailID))
			{
				GameObject gOjb = NGUITools.AddChild(father, mailViewItemPrefab.gameObject);
				var item = gOjb.GetComponent<MailViewItem>();
				item.Init(mail);
				cacheMap.Add(mail.EmailID, item);
			}
			else
			{
				cacheMap[mail.EmailID].Init(mail);
			}

			cacheMap[mail.EmailID].gameObject.SetActive(true);
			// Each shown row is parented to the grid with unit scale, a reused row as well as a
			// new one.
			cacheMap[mail.EmailID].transform.parent = uiGridObj.transform;
			cacheMap[mail.EmailID].transform.localScale = Vector3.one;
		}

		RefreshShow();
	}

	private void deleteItem(int _mailID)
	{
		foreach (var kvp in cacheMap)
		{
			if (kvp.Key == _mailID)
			{
				kvp.Value.gameObject.SetActive(false);
				break;
			}
		}

		uiGridObj.repositionNow = true;
	}
}
