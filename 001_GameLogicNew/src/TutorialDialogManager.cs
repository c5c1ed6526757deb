/*
 * Drives the main new-player tutorial as an ordered list of dialog entries. Init runs only when
 * the game config enables the tutorial. It restores progress through LoadTutorialInfo and builds
 * ContentLst if it is unset. TutorialDialogLogicNew shows the entry at DialogIndex, then
 * RecordNode advances DialogIndex. After each shown dialog, DialogIndex therefore names the next
 * entry, and a click runs entry DialogIndex - 1 through Invoke_NextAction. Each NextAction either
 * chains straight into the next dialog or closes the dialog and hands control to another system.
 * RecordNode turns progress into checkpoint 0, 1 or 2, saved through LocalInfoLogic, and
 * LoadTutorialInfo maps these back to list positions 14, 17 and 19.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One dialog line. Index is the one-based number of its prefab in DialogPrefabLst, not its list
/// position. NextAction runs when the dialog is dismissed and defaults to null.
/// </summary>
public struct Content
{
    public Role RoleType;
    public int Index;
    public string TalkStr;
    public Action NextAction;

    public Content(Role _type, int _ind, string _str, Action _action = null)
    {
        this.RoleType = _type;
        this.Index = _ind;
        this.TalkStr = _str;
        this.NextAction = _action;
    }
}

/// <summary>
/// 对话管理
/// 游戏新手引导
/// 记录玩家新手引导进度，用于玩家返回比赛时的恢复和恢复后的重新引导
/// </summary>
public class TutorialDialogManager : MonoBehaviour
{
	/// <summary>
	/// 当前比赛实际的引导节点,初始为-1，即没有引导进度
	/// </summary>
	public int TutorialDialogNode = -1;
	/// <summary>
	/// The setter raises OnDialogIndexChangeEvent on every assignment, including the restore in
	/// LoadTutorialInfo and each RecordNode step. Because the event is static, subscribers attach
	/// without a reference to this instance.
	/// </summary>
	public int DialogIndex { get { return dialogIndex; }set { dialogIndex = value; if(OnDialogIndexChangeEvent != null){ OnDialogIndexChangeEvent(value); }} }
	public static event Action<int> OnDialogIndexChangeEvent;
	private int dialogIndex;
	public List<GameObject> DialogPrefabLst;
	public List<Content> ContentLst;
	public GameObject DialogObj;
	
	/// <summary>
	/// 最关键的引导节点，完成关键节点
	/// 玩家就可以无限循环进入正常的比赛 
	/// </summary>
	public readonly int TutorialKeyNode = 12;
	/// <summary>
	/// Both key nodes are compared with DialogIndex after it has advanced. FinishKeyNode is true
	/// once position 11 (Index 12) has been shown, and RecordNode sets checkpoint 2 once
	/// DialogIndex reaches 19.
	/// </summary>
	public readonly int TutorialBossNode = 19;
	public GameObject ForceClickObj ;
	private Animation forceClickAnim ;
	public static readonly float FinishLinePosZ = 760;
	public static TutorialDialogManager m_pIns;
	
	void Awake(){
		m_pIns = this;
		// ForceClickObj must be assigned before Awake, because its Animation is fetched here and
		// later used by ForceClick and ResetForceClick.
		forceClickAnim = ForceClickObj.GetComponent <Animation>();
	}
	
	public void LoadTutorialInfo()
	{
		// A missing key reads as -1. Like any value other than 0, 1 or 2, it restarts the tutorial
		// at position 0 and resets the tutorial revive count.
		this.TutorialDialogNode = LocalInfoLogic.m_pIns.GetInt("TutorialDialogNode",-1);
		if(this.TutorialDialogNode == 0)
		{
			this.DialogIndex = 14;
		}
		else if(this.TutorialDialogNode == 1)
		{
			this.DialogIndex = 17;
		}
		else if(this.TutorialDialogNode == 2)
		{
			this.DialogIndex = 19;
		}
		else
		{
			this.DialogIndex = 0;
			LocalInfoLogic.m_pIns.SetInt("ReviveCount4Tutorial",0);
		}
	}
	
	public void SaveTutorialInfo()
	{
		LocalInfoLogic.m_pIns.SetInt("TutorialDialogNode",this.TutorialDialogNode);
	}
	
	public void RecordNode()
	{
		// Runs after a dialog is shown. Example: showing position 13 makes DialogIndex 14 and the
		// checkpoint 0, so a later LoadTutorialInfo resumes at position 14, the entry after it.
		// Below 14, the checkpoint keeps its value.
		this.DialogIndex+=1;
		if(this.DialogIndex >= TutorialBossNode)
		{
			this.TutorialDialogNode = 2;
		}
		else if(this.DialogIndex >= 17)
		{
			this.TutorialDialogNode = 1;
		}
		else if(this.DialogIndex >= 14)
		{
			this.TutorialDialogNode = 0;
		}
		// Saved on every step, even when the checkpoint did not change.
		SaveTutorialInfo();
	}
	
	public bool TutorialDialogLogic(int _index = -1)
	{
		// When TutorialManager is disabled, nothing is shown and false is returned, so entries
		// that chain through this method stop the sequence.
		if(TutorialManager.m_pIns.m_Enable)
		{
			TutorialDialogLogicNew(_index);
			return true;
		}else
		{
			return false;
		}
	}
	
	/// <summary>
	/// 引导执行逻辑
	/// </summary>
	public void TutorialDialogLogicNew(int _index = -1)
	{
		// An explicit index only moves forward: a smaller one is ignored, and -1 shows the current
		// DialogIndex. Example: with DialogIndex 20 and _index 19, position 20 is shown.
		if(_index != -1 && _index >= this.DialogIndex)
		{ 	
			DialogIndex = _index;
		}
		// Content.Index is one-based, so Index 14 selects DialogPrefabLst[13].
		GameObject prefab = DialogPrefabLst[ContentLst[DialogIndex].Index-1];
		// Removes the previous dialog object before instantiating, so it does not stay on screen.
		destroyDialog();
		DialogObj = (GameObject)Instantiate (prefab);
		DialogObj.transform.parent = transform;
		DialogObj.transform.localPosition = new Vector3 (-161,312,0);
		DialogObj.transform.localScale = Vector3.one;
		DialogObj.GetComponent <Animation>().Play ();
		Transform tf = DialogObj.transform.FindChild ("Content");
		UIDialogShow.m_pIns.SetStr (ContentLst[DialogIndex].TalkStr,  tf.GetComponent <UILabel>());
		UIButton button = DialogObj.transform.FindChild ("Mask").GetComponent <UIButton>();
		button.onClick.Add (new EventDelegate(this, "Invoke_NextAction"));
		UIDialogShow.m_pIns.SetStr (ContentLst [DialogIndex].TalkStr, tf.GetComponent<UILabel>());
		// Advancing here, after the dialog is built, is why Invoke_NextAction reads entry
		// DialogIndex - 1.
		RecordNode();
	}
	
	private void destroyDialog()
	{
		if (DialogObj != null) 
		{
			Destroy(DialogObj);
		}
	}
	
	public void SkipTutorial()
	{
		// Only removes the dialog; DialogIndex and the saved checkpoint stay as they are.
		if (DialogObj != null) 
		{
			Destroy(DialogObj);
		}
	}
	/// <summary>
	/// 完成关键节点
	/// 玩家就可以无限循环进入正常的比赛 
	/// </summary>
	public bool FinishKeyNode()
	{
		return this.DialogIndex >= TutorialKeyNode;
	}
	
	public void Init()
	{
		// With the tutorial disabled there is nothing to load; the prefab list stays for the
		// revive dialog of PKTutorialDialogManager.
		if(!GameRunningData.m_pIns.GameConfigInfo.TutorialState)
		{
			return ;
		}
		this.LoadTutorialInfo ();
		// A list that is already set is kept; the entries below are built only once.
		if (ContentLst == null) 
		{
			ContentLst = new List<Content>() 
			{
				new Content (Role.Son1, 1, "欢迎来到熊掌岛！我是这里的天才发明家，小度熊！",delegate()
				{
					this.TutorialDialogLogic ();SoundPlayerController.m_pIns.PlaySoundByName("Bobo_","Teach_1");
				}),
				new Content (Role.Father, 2, "还有我~~大家好哟，我是你们的波波~。",delegate()
				{
					this.TutorialDialogLogic ();SoundPlayerController.m_pIns.PlaySoundByName("Tietie_","Teach_1");
				}),
				
				new Content (Role.Father, 3, "波..波，波波…太阳这么烈，给你防晒霜。",delegate()
				{
					this.TutorialDialogLogic ();SoundPlayerController.m_pIns.PlaySoundByName("Bobo_","Teach_2");
				}),
				
				new Content (Role.Father, 4, "小贴贴，你别老跟着我！泥奏凯。",delegate()
				{
					this.TutorialDialogLogic ();SoundPlayerController.m_pIns.PlaySoundByName("Bulu_","Teach_1");
				}),
				
				new Content (Role.Mother, 5, "女王大人别闹。今天王叔约大家来，好像筹划着什么大事。快进去吧。",delegate()
				{
					// Ends the opening chain. After position 4 is shown, DialogIndex is 5, so the
					// next call into TutorialDialogLogic starts at position 5.
					this.destroyDialog ();
					UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
					UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
					CameraController.m_pIns.CharacterPanelRoleResetCamera();
					GameUIController.m_pIns._invoke_StartGame();
					CharacterManager.m_pIns.HideAll();
					MainPanelLogic.m_pIns.InitShow();
					InitPanelLogic.m_pIns.UpdateStepBtnPos();
				}),
				
				new Content (Role.Host, 6, "喝，都来了，今天叔心情好，办一场土豪乐跑大奖赛！",delegate()
				{
					this.TutorialDialogLogic ();SoundPlayerController.m_pIns.PlaySoundByName("Dudu_","Teach_2");
				}),
				
				new Content (Role.Son2, 7, "大奖赛？大笔的钱…哇~我的发明有戏啦。",delegate()
				{
					this.TutorialDialogLogic ();SoundPlayerController.m_pIns.PlaySoundByName("Wangshu_","Teach_2");
				}),
				
				new Content (Role.Host, 8, "跑得更远，搜集到更多金子，获得最高分数的人就是第一！",delegate()
				{
					this.TutorialDialogLogic ();SoundPlayerController.m_pIns.PlaySoundByName("Bulu_","Teach_4");
				}),
				
				new Content (Role.Father, 9, "布鲁也参加，小度赢我才能有大奖哦~", delegate()
				{
					MainCameraAnimController.m_pIns.StartGameTruly();
					this.destroyDialog();
					RoleRunLogic.m_pIns.PlayHeroSound("Appear2");
				}),
				
				new Content (Role.Host, 10, "前面的小动物是这里的调皮鬼，专门破坏发型。点击任意位置，就能击飞它们！", delegate()
				{
					this.destroyDialog();
					GameUIController.m_pIns.PauseGame(false);
					TutorialAttack.m_pIns.HideTips();
				}),
				
				new Content (Role.Host, 11, "快看，这是自动吸收金币的磁铁！有了它，轻松变身高帅富！", delegate()
				{
					this.TutorialDialogLogic ();SoundPlayerController.m_pIns.PlaySoundByName("Bobo_","Teach_5");
				}),
				
				new Content (Role.Host, 12, "听说路上还有很多奇葩的小道具呢，你想不想都试一试呢？", delegate()
				{
					this.destroyDialog();
					GameUIController.m_pIns.PauseGame(false);
				}),
				
				new Content (Role.Father, 14, "小度，看这边的道具，使用后能进行快速冲刺！", delegate()
				{
					// This entry's Index jumps from 12 to 14, so from here on the list position is
					// two less than Index.
					this.destroyDialog();
					MainPanelLogic.m_pIns.ForceUseShield();
				}),
				
				new Content (Role.Host, 15, "干得漂亮，小度就是给力啊！", delegate()
				{
					MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();
					this.TutorialDialogLogic ();SoundPlayerController.m_pIns.PlaySoundByName("Dudu_","Teach_3");
				}),
				
				new Content (Role.Son1, 16, "那当然，我可是天才发明家！", delegate()
				{
					this.TutorialDialogLogic ();SoundPlayerController.m_pIns.PlaySoundByName("Wangshu_","Teach_4");
				}),
				
				new Content (Role.Mother, 17, "嘿嘿，叔要表扬下你，给你看些好东西！", delegate()
				{
					this.destroyDialog();
					FinishPanelLogic.m_pIns.ForceIntoUpgrade();
				}),
				
				new Content (Role.Mother, 18, "升级属性能让你在比赛中跑得更远！", delegate()
				{
					this.destroyDialog();
					UpgradePanelLogic.m_pIns.ForceUpgradeRole(true);
				}),
				
				new Content (Role.Mother, 19, "还有足够的钱，我们再任性一次。", delegate()
				{
					this.destroyDialog();
					UpgradePanelLogic.m_pIns.ForceUpgradeRole(false);
				}),
				
				new Content (Role.Father, 20, "除了人物属性可以升级，天才布鲁发现道具也是可以升级的哦！", delegate()
				{
					this.destroyDialog();	
					Singleton<PowerupLogic>.Instance.ForcePowerup();
					ForceClick(new Vector3(-150,968,0),"FingerAnim");
				}),
				
				new Content (Role.Host, 21, "快看，是浣熊强盗团伙！打倒它，抢回我们的宝物！", delegate()
				{
					this.destroyDialog();
					GameUIController.m_pIns.PauseGame(false);
				}),
				
				new Content (Role.Host, 22, "追上了大坏蛋！跟在他身后，你就会猛烈地攻击他！", delegate()
				{
					BossLogicManager.m_pIns.CurBossLogic.CallBackCameraResetAnim();
					this.destroyDialog();
				}),
				
				new Content (Role.Host, 23, "真厉害，你把大坏蛋打跑了！", delegate()
				{
					this.destroyDialog();
					GameUIController.m_pIns.PauseGame(false);
					TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.DEATH_DIE);
				}),
				
				new Content (Role.Host, 24, "啊，不小心被打败了？别灰心啊，再接再厉！", delegate()
				{
					this.destroyDialog();
					GameUIController.m_pIns.PauseGame(false);
					TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.HERO_DIE);
				}),
				
				new Content (Role.Host, 25, "度度真聪明，你已经掌握了比赛的要领。", delegate()
				{
					// These two entries call TutorialDialogLogicNew directly, so the chain
					// continues even when TutorialManager is disabled.
					this.TutorialDialogLogicNew ();SoundPlayerController.m_pIns.PlaySoundByName("Bulu_","Teach_3");
				}),
				
				new Content (Role.Mother, 26, "一般般啦~~我会有一万种办法赢你。", delegate()
				{
					this.TutorialDialogLogicNew ();SoundPlayerController.m_pIns.PlaySoundByName("Bobo_","Teach_11");
				}),
				
				new Content (Role.Father, 27, "加油度度！你一定能赢得大奖赛！", delegate()
				{
					this.destroyDialog ();
					InitPanelLogic.m_pIns.OpenTween();
					SoundController.m_pIns.PlaySoundByName("AllTutorialFinish");
					InitPanelLogic.m_pIns.ShowTutorHidQinZi(true);
					if(DayilyLoginLogic.m_pInstance.whetherShowDailyLog())
					{
						UILogic.m_pIns.RegistPanel(PANEL_NAME.DAILYLOG_PANEL,"DailyLogPanel");
						DailyLogPanel.m_pIns.ShowDailyLog();
						UILogic.m_pIns.BringIn(PANEL_NAME.DAILYLOG_PANEL);
						UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
						ProgressManager.m_pIns.Reset();
					}
					MusicController.m_pIns.PlayMusicByIndex(4);
				})
			};
		}
	}

	public void Invoke_NextAction()
	{
		if (UIDialogShow.m_pIns.ShowOver) 
		{
			// NextAction is invoked without a null check; every entry built in Init defines one.
			ContentLst[this.DialogIndex-1].NextAction();
		}
		else
		{
			UIDialogShow.m_pIns.ShowTextAll();
		}
	}
	
	public void ForceClick(Vector3 _pos,string _animName)
	{
		ForceClickObj.SetActive (true);
		ForceClickObj.transform.localPosition = _pos;
		forceClickAnim.Play(_animName);
	}
	public void ResetForceClick()
	{
		// Moves the finger to local x 2000 and stops its animation but leaves the object active.
		ForceClickObj.transform.localPosition = new Vector3 (2000,0,0);
		forceClickAnim.Stop();
	}
}
