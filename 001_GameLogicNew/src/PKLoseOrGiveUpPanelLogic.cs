/*
 * Fills the panel shown after a PK run is lost or given up, and handles its two exits. InitShow
 * must run first. It reads the current round's history, lays out three award rows from
 * "type:count" strings, and stores the claimable awards and the replay cost in fields.
 * Invoke_RestartPK then grants the stored awards through AcceptAward, closes the mode and clears
 * history. Invoke_RestartThisTurn instead charges the stored cost and reopens character selection
 * with the history kept.
 */
using UnityEngine;

//PK失败或放弃面板
public class PKLoseOrGiveUpPanelLogic : MonoBehaviour {
	
	public static PKLoseOrGiveUpPanelLogic m_pIns = null;													//单例

	[SerializeField]
	private TweenScale refreshRoot;																			//根节点

	public UISprite TitleTex;																				//标题
	public UILabel AchievementTxt;																			//取得成就文本

	public UISprite[] TournamentAwardIcon;																	//本轮可领取奖励图标预设
	public UILabel[] TournamentAwardTxt;																	//本轮可领取奖励文本预设
	/// <summary>
	/// The first slot of each row moves between these two positions: TWOAWARDPOS while every slot
	/// is filled, ONEAWARDPOS once any empty slot is met.
	/// </summary>
	private static Vector3 TWOAWARDPOS = new Vector3(-112, -79, 0);											//多个可领取奖励面板坐标
	private static Vector3 ONEAWARDPOS = new Vector3(-37, -79, 0);											//单个可领取奖励面板坐标

	public UISprite[] ThisGameAwardIcon;																	//本轮新增奖励图标预设
	public UILabel[] ThisGameAwardTxt;																		//本轮新增奖励文本预设

	public UISprite[] ChampionAwardIcon;																	//冠军奖励图标预设
	public UILabel[] ChampionAwardTxt;																		//冠军奖励文本预设

	public UISprite AgainCostIcon;																			//再来一轮花费图标
	public UILabel AgainCostTxt;																			//再来一轮花费数量

	/// <summary>
	/// Kept from InitShow so that AcceptAward grants the same list that was displayed.
	/// </summary>
	private string[] couldAcceptAward;																		//可领取的奖励
	/// <summary>
	/// Looked up in InitShow for the reached round; Invoke_RestartThisTurn checks it and deducts
	/// it.
	/// </summary>
	private CurrencyTypeValuePair againCost;																//再来一轮的花费

	public UIAtlas MainAtlas;
	public UIAtlas TutorialAtlas;


	/// <summary>
	/// 初始化显示
	/// </summary>
	/// <param name="_tourAward">本轮(到目前为止)可领取奖励</param>
	/// <param name="_thisAward">本轮新增奖励</param>
	/// <param name="_chamAward">冠军奖励</param>
	public void InitShow(bool _fail, string[] _tourAward, string[] _thisAward, string[] _chamAward) {
		couldAcceptAward = _tourAward;
		// _fail chooses the title's atlas, sprite and pixel size together, so a new title needs
		// all four values set.
		if(_fail == true) {
			TitleTex.atlas = MainAtlas;
			TitleTex.spriteName = "Text_Resurrection man";
			TitleTex.width = 250;
			TitleTex.height = 41;
		} else {
			TitleTex.atlas = TutorialAtlas;
			TitleTex.spriteName = "Text_Give Up";
			TitleTex.width = 212;
			TitleTex.height = 64;
		}

		string achieveTxt = string.Empty;
		int ctrueID= 0;
		// Round IDs count down, so a won current round means the player got one round further.
		// Example: TurnID 3 with Success true gives ctrueID 2, which is shown as the 4强 label. Any
		// value outside 1 to 4 leaves the text empty. HistoryMap must hold an entry for TurnID.
		if (PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].Success == true) {
			ctrueID = PKRunningLogic.m_pIns.TurnID - 1;
		} else {
			ctrueID = PKRunningLogic.m_pIns.TurnID;
		}
		switch(ctrueID) {
		case 1: achieveTxt = "2强"; break;
		case 2: achieveTxt = "4强"; break;
		case 3: achieveTxt = "8强"; break;
		case 4: achieveTxt = "16强"; break;
		}
		AchievementTxt.SetText(achieveTxt);

		// Reset to the two-award position first, since an earlier InitShow may have left it at
		// ONEAWARDPOS.
		TournamentAwardIcon[0].transform.localPosition = TWOAWARDPOS;
		for(int _pos = 0; _pos < _tourAward.Length; _pos ++) {
			// Each entry is "type:count", and an empty string marks an unused slot. A non-empty
			// entry at index _pos needs icon and label slots at that index. Empty entries past the
			// end of the slot arrays are skipped.
			if(_tourAward[_pos] != string.Empty) {
				TournamentAwardIcon[_pos].gameObject.SetActive(true);
				TournamentAwardTxt[_pos].gameObject.SetActive(true);

				string[] awardInfo = _tourAward[_pos].Split(':');
				TournamentAwardIcon[_pos].spriteName = IconTool.GetIconName(awardInfo[0]);
				
				TournamentAwardIcon[_pos].width = (int)(getIconSize(IconTool.GetIconName(awardInfo[0])).x);
				TournamentAwardIcon[_pos].height = (int)(getIconSize(IconTool.GetIconName(awardInfo[0])).y);
				
				// awardInfo[0] is parsed as a ChipType to get its description. For example, a
				// count of 5 renders as that description followed by X5.
				TournamentAwardTxt[_pos].SetText(EnumTool.GetDesc(awardInfo[0].Convert2EnumType<ChipType>()) + "X" + awardInfo[1]);
			} else {
				if(_pos < TournamentAwardIcon.Length) {
					TournamentAwardIcon[_pos].gameObject.SetActive(false);
					TournamentAwardTxt[_pos].gameObject.SetActive(false);
					TournamentAwardIcon[0].transform.localPosition = ONEAWARDPOS;
				}
			}
		}
		
		ThisGameAwardIcon[0].transform.localPosition = TWOAWARDPOS;
		for(int _pos = 0; _pos < _thisAward.Length; _pos ++) {
			if(_thisAward[_pos] != string.Empty) {
				ThisGameAwardIcon[_pos].gameObject.SetActive(true);
				ThisGameAwardTxt[_pos].gameObject.SetActive(true);

				string[] awardInfo = _thisAward[_pos].Split(':');
				ThisGameAwardIcon[_pos].spriteName = IconTool.GetIconName(awardInfo[0]);
				
				ThisGameAwardIcon[_pos].width = (int)(getIconSize(IconTool.GetIconName(awardInfo[0])).x);
				ThisGameAwardIcon[_pos].height = (int)(getIconSize(IconTool.GetIconName(awardInfo[0])).y);
				
				ThisGameAwardTxt[_pos].SetText(EnumTool.GetDesc(awardInfo[0].Convert2EnumType<ChipType>()) + "X" + awardInfo[1]);
			} else {
				if(_pos < ThisGameAwardIcon.Length) {
					ThisGameAwardIcon[_pos].gameObject.SetActive(false);
					ThisGameAwardTxt[_pos].gameObject.SetActive(false);
					
					ThisGameAwardIcon[0].transform.localPosition = ONEAWARDPOS;
				}
			}
		}

		// Same layout as the rows above, shifted 30 units up.
		ChampionAwardIcon[0].transform.localPosition = TWOAWARDPOS + new Vector3(0, 30, 0);
		for(int _pos = 0; _pos < _chamAward.Length; _pos ++) {
			if(_chamAward[_pos] != string.Empty) {
				ChampionAwardIcon[_pos].gameObject.SetActive(true);
				ChampionAwardTxt[_pos].gameObject.SetActive(true);

				string[] awardInfo = _chamAward[_pos].Split(':');
				ChampionAwardIcon[_pos].spriteName = IconTool.GetIconName(awardInfo[0]);
				
				ChampionAwardIcon[_pos].width = (int)(getIconSize(IconTool.GetIconName(awardInfo[0])).x);
				ChampionAwardIcon[_pos].height = (int)(getIconSize(IconTool.GetIconName(awardInfo[0])).y);
				
				ChampionAwardTxt[_pos].SetText(EnumTool.GetDesc(awardInfo[0].Convert2EnumType<ChipType>()) + "X" + awardInfo[1]);
			} else {
				if(_pos < ChampionAwardIcon.Length) {
					ChampionAwardIcon[_pos].gameObject.SetActive(false);
					ChampionAwardTxt[_pos].gameObject.SetActive(false);
					
					ChampionAwardIcon[0].transform.localPosition = ONEAWARDPOS + new Vector3(0, 30, 0);
				}
			}
		}

		// The cost depends on the mode and on the reached round ctrueID, not on the raw TurnID.
		againCost = PKLogic.m_pIns.GetReplayCostFee(PKRunningLogic.m_pIns.CurModelID, ctrueID);
		string againCostIcon = IconTool.GetIconName(againCost.CurrencyType);
		AgainCostIcon.spriteName = againCostIcon;
		AgainCostTxt.SetText(againCost.CurrencyValue.ToString());

	}


	void Awake() {
		m_pIns = this;
		// When the root's scale tween finishes, PopPackageLogic refreshes the UI for that root
		// object.
		refreshRoot.onFinished.Set(() => {
			PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRoot.gameObject);
		});
	}

	/// <summary>
	/// 获取图标资源尺寸
	/// </summary>
	private Vector2 getIconSize(string _iconName) {
		// Fragment icons and any unknown name get 59x62; only the exact names Icon_Gold (53x58)
		// and Icon_Candy (46x60) differ.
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

	public void Invoke_RestartPK() {
		// Claims the stored awards and ends the run before the entrance panel is initialised and
		// shown.
		AcceptAward();
		PKEntrancePanelLogic.m_pIns.Init();
		UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
		SoundController.m_pIns.PlaySoundByName("Button");
	}
	public void AcceptAward() {
		// Model IDs are 1-based, hence the -1 into RoomInfo. The awards come from the list stored
		// by InitShow, and history is cleared only after awarding.
		PKLogic.m_pIns.NPCReset(false);
		PKEntrancePanelLogic.m_pIns.RoomInfo[PKLogic.m_pIns.PKProgressInfoObj.CurModelID - 1].CloseThisModel();
		PKLogic.m_pIns.PKProgressInfoObj.SetFinish();
		//发奖
	    PKLogic.m_pIns.AcceptAwards(couldAcceptAward);
		PKLogic.m_pIns.PKHistoryInfo.ClearHistoryRecord();
	}


	/// <summary>
	/// 重新开始这个难度的游戏
	/// </summary>
	public void Invoke_RestartThisTurn() {
		// Without enough currency nothing changes except a log entry and the button sound.
		// againCost must already have been set by InitShow.
		if(ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, againCost) == false) {
			MyDebug.LogError("Currency Not Enough To Pay Play Again");
			SoundController.m_pIns.PlaySoundByName("Button");
			return;
		}

		// Paying keeps the round history and grants no awards, unlike AcceptAward. The tree view
		// panel is registered before its Init, and character selection opens with the theme's
		// recommended role preselected.
		ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, againCost);
		SoundController.m_pIns.PlaySoundByName("GetProp");

		PKLogic.m_pIns.NPCReset(true);
		UILogic.m_pIns.RegistPanel(PANEL_NAME.PKTREEVIEWPANEL,"PKTreeViewPanel");
		PKTreeViewPanelLogic.m_pIns.Init(false);
		//进入角色选择界面
		CharacterPanelLogic.m_pIns.PreSeeRoleType = PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID).RecommendRole;
		UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
	}
}
