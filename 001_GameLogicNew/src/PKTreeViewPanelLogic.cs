/*
 * Drives the bracket view of a PK run, in which rounds count down from 4 to the final round 1.
 * Init fills the champion icon and awards, the goal text, the two bottom buttons, and one player
 * and one NPC portrait per round from the shared history. For a champion, Init also schedules the
 * champion panel after 1.5 seconds. The start and change-role buttons route either into character
 * selection or straight into the next game.
 */
using UnityEngine;

//PK难度树界面逻辑
public class PKTreeViewPanelLogic : MonoBehaviour {
	public static PKTreeViewPanelLogic m_pIns = null;						//单例类

	[SerializeField]
	private TweenScale refreshRoot;
	
	public UILabel GoalDesc;												//目标描述

	public PKTreeRoleInfo[] PlayerInfo;										//玩家头像信息
	public PKTreeRoleInfo[] NPCInfo;										//NPC头像信息
	
	public GameObject ChangeRoleBtn;										//换角色按钮
	public GameObject BigBtnObj;											//下贴大按钮对象（挑战或者请选择角色）
	public UISprite BigBtnPic;												//下贴大按钮图片
	

	public UISprite ChampingIcon;											//冠军图标
	public UISprite[] ChampionAwardIcon;									//冠军奖励图标预设
	private static Vector3 TWOAWARDPOS = new Vector3(5.8f, 164, 0);			//多个奖励坐标
	private static Vector3 ONEAWARDPOS = new Vector3(36, 164, 0);			//单个奖励坐标
	public UILabel[] ChampionAwardTxt;										//冠军数量文本预设


	
	void Awake() {
		m_pIns = this;
		refreshRoot.onFinished.Set(() => {
			PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRoot.gameObject);
		});
	}

	/// <summary>
	/// 返回(主界面)
	/// </summary>
	public void Invoke_Return() {
		UILogic.m_pIns.BringLastPanelIn();
	}

	/// <summary>
	/// 初始化界面
	/// </summary>
	public void Init(bool _isChampion) {

		ChampingIcon.spriteName = IconTool.GetChampionIconName(PKLogic.m_pIns.PKProgressInfoObj.CurModelID, "Icon_Kindergarten");
		showChampionAward();
		GoalDesc.SetText(PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID).Desc);

		int curTurnID = PKRunningLogic.m_pIns.TurnID;

		if(_isChampion == true) {//如果是冠军，隐藏底下两个按钮
			BigBtnObj.SetActive(false);
			ChangeRoleBtn.SetActive(false);
		} else {//常规进入情况
			BigBtnObj.SetActive(true);
			if(curTurnID == 4) {//第一轮，选角色
				BigBtnPic.spriteName = "Text_MatchGoOn";
				ChangeRoleBtn.SetActive(false);
			} else {
				BigBtnPic.spriteName = "Text_Star";
				ChangeRoleBtn.SetActive(true);
			}
		}

		// Slot i-1 shows round i. Because rounds count down, i > curTurnID marks rounds already
		// played, and only those reveal the player's role; the NPC is also revealed for the
		// current round. Example with curTurnID 2: rounds 4 and 3 show both, round 2 shows only
		// the NPC, and round 1 shows defaults.
		for(int i = PlayerInfo.Length; i >= 1; i--) {//分析历史记录给头像指派角色和NPC
			if(PKLogic.m_pIns.PKHistoryInfo.HistoryMap.ContainsKey(i) == false) {//不包含这个回合的游戏记录，说明没玩过，显示一个问号和路灯
				PlayerInfo[i - 1].SetIcon(0, i, false, false);
				NPCInfo[i - 1].SetIcon(PKNPCType.Role1, i, false, false, false);
			} else {//否则可以正常取值显示
				int playerTrueType = 0;
				if(i > curTurnID) {
					playerTrueType = PKLogic.m_pIns.PKHistoryInfo.HistoryMap[i].RoleType;
				}
				PKNPCType npcType = PKNPCType.Role1;
				if(i >= curTurnID) {
					npcType = PKLogic.m_pIns.PKHistoryInfo.HistoryMap[i].NPCType;
				}
				PlayerInfo[i - 1].SetIcon(playerTrueType, i, (i == curTurnID), (i > curTurnID));
				NPCInfo[i - 1].SetIcon(npcType, i, (i > curTurnID), (i >= curTurnID),(i == curTurnID));
			}
		}

		if(_isChampion == true) {
			// Invoke looks the method up by name, so renaming intoChampion silently stops the
			// champion panel from opening.
			Invoke("intoChampion", 1.5f);
		}
	}

	/// <summary>
	/// 进入冠军界面
	/// </summary>
	private void intoChampion() {
		// The panel is registered before InitShow is called on its instance.
		UILogic.m_pIns.RegistPanel(PANEL_NAME.PKCHAMPIONPANEL, "PKChampionPanel");
		PKChampingPanel.m_pIns.InitShow();
		UILogic.m_pIns.BringIn(PANEL_NAME.PKCHAMPIONPANEL);
	}

	/// <summary>
	/// 显示冠军奖励
	/// </summary>
	private void showChampionAward() {
		// Uses the same "type:count" layout as the lose panel, but icons are drawn at 90% size. A
		// gold icon of 53x58 becomes 47x52 after truncation. Labels show only "X" and the count.
		string[] thisGameAward = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, 1, true);


		// Reset first because a previous Init may have left it at ONEAWARDPOS.
		ChampionAwardIcon[0].transform.localPosition = TWOAWARDPOS;

		for(int _pos = 0; _pos < thisGameAward.Length; _pos ++) {
			if(thisGameAward[_pos] != string.Empty) {
				ChampionAwardIcon[_pos].gameObject.SetActive(true);
				ChampionAwardTxt[_pos].gameObject.SetActive(true);
				
				string[] awardInfo = thisGameAward[_pos].Split(':');
				ChampionAwardIcon[_pos].spriteName = IconTool.GetIconName(awardInfo[0]);
				ChampionAwardIcon[_pos].width = (int)(getIconSize(IconTool.GetIconName(awardInfo[0])).x * 0.9f);
				ChampionAwardIcon[_pos].height = (int)(getIconSize(IconTool.GetIconName(awardInfo[0])).y * 0.9f);
				ChampionAwardTxt[_pos].SetText("X" + awardInfo[1]);
			} else {
				if(_pos < ChampionAwardIcon.Length) {
					ChampionAwardIcon[_pos].gameObject.SetActive(false);
					ChampionAwardTxt[_pos].gameObject.SetActive(false);
					
					ChampionAwardIcon[0].transform.localPosition = ONEAWARDPOS;
				}
			}
		}
	}

	/// <summary>
	/// 获取图标资源尺寸
	/// </summary>
	private Vector2 getIconSize(string _iconName) {
		// Same size table as in PKLoseOrGiveUpPanelLogic; fragments and unknown names fall back to
		// 59x62.
		if(_iconName.StartsWith("Fragment_") == true) {
			return new Vector2(59, 62);
		} else if(_iconName.Equals("Icon_Gold") == true) {
			return new Vector2(53, 58);
		} else if(_iconName.Equals("Icon_Candy") == true) {
			return new Vector2(46, 60);
		} else {
			return new Vector2(59, 62);
		}
	}

	/// <summary>
	/// 开始PK游戏
	/// </summary>
	public void Invoke_StartPKGame() {
		int curTurnID = PKRunningLogic.m_pIns.TurnID;

		if(curTurnID == 4) {//第一轮，选角色
			//进入角色选择界面
			CharacterPanelLogic.m_pIns.PreSeeRoleType = PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID).RecommendRole;
			UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
			UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
		} else {
			// Later rounds reuse the role from the previous round, which is TurnID + 1 because IDs
			// count down, so that history entry must exist. The game then starts without showing
			// character selection.
			CharacterPanelLogic.m_pIns.PreSeeRoleType = PKLogic.m_pIns.PKHistoryInfo.HistoryMap[curTurnID + 1].RoleType;
			UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
			CharacterPanelLogic.m_pIns.Invoke_StartGame();
		}
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	/// <summary>
	/// 更换角色界面
	/// </summary>
	public void Invoke_ChangeRole() {
		// Unlike Invoke_StartPKGame, this always opens character selection with the theme's
		// recommended role, whatever role was played before.
		CharacterPanelLogic.m_pIns.PreSeeRoleType = PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID).RecommendRole;
		UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
		SoundController.m_pIns.PlaySoundByName("Button");
	}
}
