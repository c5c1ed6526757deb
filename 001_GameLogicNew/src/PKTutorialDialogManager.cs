/*
 * Shows single tutorial dialogs that are not part of TutorialDialogManager's DialogIndex sequence.
 * TutorialDialogLogic picks an entry of the lazily built ContentLst, instantiates the matching
 * prefab from TutorialDialogManager's list, sets its text through UIDialogShow and wires the Mask
 * button to Invoke_NextAction. A click first reveals the full text; once the text is shown, a
 * click runs the entry's NextAction and then the caller's callback. The first three actions
 * unpause the game and store a tutorial flag through LocalInfoLogic. The fourth shows a revive tip
 * and forces a revive.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PKTutorialDialogManager : MonoBehaviour
{
    private List<Content> contentLst;

    public List<Content> ContentLst
    {
        get
        {
            if (contentLst == null)
            {
                // _index selects positions 0 to 3; their Index values 1, 1, 1 and 12 pick prefabs
                // 0, 0, 0 and 11.
                contentLst = new List<Content>() {
                    new Content(Role.Host, 1, "喝下神秘药剂，变身巨人摧毁一切！", delegate()
                    {
                        this.destroyDialog();
                        GameUIController.m_pIns.PauseGame(false);
                        LocalInfoLogic.m_pIns.SetInt("TitanTutorial",1);
                    }),
                    new Content(Role.Host, 1, "拾取闪电后，你能召唤闪电攻击对手，还能让对手的操作方向在10秒内左右颠倒！", delegate()
                    {
                        this.destroyDialog();
                        GameUIController.m_pIns.PauseGame(false);
                        LocalInfoLogic.m_pIns.SetInt("LightningTutorial",1);
                    }),
                    new Content(Role.Son2, 1, "快看，你已经获得防御护盾的保护，它能在30秒内帮你抵挡一次伤害！", delegate()
                    {
                        this.destroyDialog();
                        GameUIController.m_pIns.PauseGame(false);
                        LocalInfoLogic.m_pIns.SetInt("ShieldTutorial",1);
                    }),
                    new Content(Role.Mother, 12, "你怎么能被超过…快起来哇哇！", delegate()
                    {
                        this.destroyDialog();
                        GameUIController.m_pIns.ShowTutorialResurrectTip();
                        MainPanelLogic.m_pIns.ForceRevive();
                    })
                };
            }
            return contentLst;
        }
        private set { contentLst = value; }
    }

   public static PKTutorialDialogManager m_pIns = null;
    void Awake()
    {
        m_pIns = this;
    }

	public GameObject DialogObj;
	private int dialogIndex;
	private Action callBack;
	public void TutorialDialogLogic(int _index,Action _callBack)
	{
		this.dialogIndex = _index;
		this.callBack = _callBack;
		// Content.Index is one-based, so the -1 applied by TutorialDialogManager is applied here too.
		GameObject prefab = TutorialDialogManager.m_pIns.DialogPrefabLst[ContentLst[_index].Index - 1];
		// Removes any dialog still shown before the new one is created and parented under this
		// object.
		destroyDialog();
		DialogObj = (GameObject)Instantiate (prefab);
		DialogObj.transform.parent = transform;
		DialogObj.transform.localPosition = new Vector3 (-161,312,0);
		DialogObj.transform.localScale = Vector3.one;
		DialogObj.GetComponent <Animation>().Play ();
		Transform tf = DialogObj.transform.FindChild ("Content");
		UIDialogShow.m_pIns.SetStr (ContentLst[_index].TalkStr,  tf.GetComponent <UILabel>());
		UIButton button = DialogObj.transform.FindChild ("Mask").GetComponent <UIButton>();
		button.onClick.Add (new EventDelegate(this, "Invoke_NextAction"));
		UIDialogShow.m_pIns.SetStr (ContentLst[_index].TalkStr, tf.GetComponent<UILabel>());
	}
	
	private void destroyDialog()
	{
		if (DialogObj != null) 
		{
			Destroy(DialogObj);
		}
	}

    public void Invoke_NextAction()
    {
        if (UIDialogShow.m_pIns.ShowOver)
        {
            // Every entry here defines NextAction, so it is invoked without a null check; the
            // callback is optional.
            ContentLst[this.dialogIndex].NextAction();
            if (callBack != null) {
                callBack();
            }
        }
        else
        {
            UIDialogShow.m_pIns.ShowTextAll();
        }
    }
}
