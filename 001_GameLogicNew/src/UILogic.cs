/*
 * Drives the panels under "/UI Root" and the back navigation between them. Init finds the
 * pre-placed panels, caches their scale and position tweens and hides them, then shows the init
 * panel. BringPanelIn pushes a panel name onto PanelHistoryLst and shows it. BringLastPanelIn,
 * also reached by Escape in Update, first runs exit steps for the current panel, then pops history
 * and shows the popped name. bringInPanel activates the target, plays its tweens, runs camera and
 * game-reset steps chosen by the target and the panel being left, and hides the other active
 * panels; BringIn updates CurPanelName only afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 各个面板的管理
/// </summary>
public class UILogic : MonoBehaviour {

	//获取钦字抽奖面板对象
	GameObject qzLotteryPanelObj;
	//个性化功能界面
	public bool inLottorPanel = false;
    
    /// <summary>
    /// Panel object names that initPanelMap looks up as "/UI Root/&lt;name&gt;"; in this class it
    /// is only read.
    /// </summary>
    private Dictionary<PANEL_NAME,string> panelNameMapOri = new Dictionary<PANEL_NAME, string> ();

    /// <summary>
    /// Names of panels created by RegistPanel; a key here stops RegistPanel from instantiating that
    /// panel again.
    /// </summary>
    private Dictionary<PANEL_NAME,string> panelNameMap = new Dictionary<PANEL_NAME, string> ();

	/// <summary>
	/// Every panel that bringInPanel shows or hides; panels made by LoadPanel are not added here,
	/// so it does not manage them.
	/// </summary>
	private Dictionary<PANEL_NAME,GameObject> panelMap = new Dictionary<PANEL_NAME, GameObject>();

	/// <summary>
	/// Must hold a key, even with a null value, for every key of panelMap, because bringInPanel
	/// indexes it directly and a missing key throws KeyNotFoundException; initPanelMap and
	/// RegistPanel add it together with panelMap.
	/// </summary>
	private IDictionary<PANEL_NAME,TweenScale> tweenScaleMap = new Dictionary<PANEL_NAME, TweenScale> ();
	
	private IDictionary<PANEL_NAME,TweenPosition> tweenPositionMap = new Dictionary<PANEL_NAME, TweenPosition> ();

	/// <summary>
	/// Filled with three entries by initPanelIconMap during Init.
	/// </summary>
	private Dictionary<PANEL_NAME,ALWAYS_ICON> panelIconMap = new Dictionary<PANEL_NAME, ALWAYS_ICON>();

	/// <summary>
	/// Back-navigation history; the newest entry is the one BringLastPanelIn pops.
	/// </summary>
	private PanelHistoryLst panelHistoryLst = new PanelHistoryLst ();

	/// <summary>
	/// Shown for every target except the main and pause panels; StartGameCloseOtherPanel hides it
	/// and EndGameOpenPanel shows it again.
	/// </summary>
	public GameObject BackGround;
	
	public Transform UIRootTrans{ get; private set;}

	public Transform PopPackageRootTrans{ get; private set;}

    /// <summary>
    /// Assigned in Awake; PanelHistoryLst also reaches this instance through it.
    /// </summary>
    public static UILogic m_pIns=null;
    
    /// <summary>
    /// A leading "/" makes GameObject.Find look only at scene roots, so both objects must exist
    /// when Awake runs or .transform throws.
    /// </summary>
    void Awake(){
        m_pIns = this;
		UIRootTrans = GameObject.Find ("/UI Root").transform;
		PopPackageRootTrans = GameObject.Find ("/UI Root/PopPackage").transform;
		
	}

	/// <summary>
	/// A panel that is not found is only logged and is left out of all maps, so GetPanel later
	/// returns null for it. Running this twice throws on the duplicate Add calls.
	/// </summary>
	private void initPanelMap(){

		foreach (KeyValuePair<PANEL_NAME,string> nameKey in panelNameMapOri) {

			GameObject obj = GameObject.Find ("/UI Root/"+nameKey.Value);

			if(obj!=null){

				// GetComponentInChildren checks the panel object itself before its children, while
				// the position tween is read only from the root.
				tweenScaleMap.Add (nameKey.Key, obj.GetComponentInChildren<TweenScale> ());
				
				tweenPositionMap.Add (nameKey.Key, obj.GetComponent<TweenPosition> ());

				panelMap.Add(nameKey.Key,obj);

				// Hidden here so that only panels later shown through bringInPanel become visible.
				obj.SetActive(false);
			}else{
				Debug.LogError("Some Panel Can Not Be Found!!!"+nameKey.Value);
			}
		}
	}

	/// <summary>
	/// Returns null for a panel that neither initPanelMap nor RegistPanel added.
	/// </summary>
	public GameObject GetPanel(PANEL_NAME _panel){
		if (panelMap.ContainsKey (_panel)) {
			return panelMap[_panel];
		}
		return null;
	}

	/// <summary>
	/// Regists the panel.
	/// </summary>
	/// <param name="_panel">Panel.</param>
	/// <param name="_panelName">Panel name.</param>
	public void RegistPanel(PANEL_NAME _panel,string _panelName){

		if(!panelNameMap.ContainsKey(_panel)){

			panelNameMap.Add(_panel,_panelName);
			// Loaded from a "Panel" folder under a Resources directory.
			UnityEngine.Object prefab = Resources.Load ("Panel/"+_panelName);
			GameObject panelRes = GameObject.Instantiate (prefab) as GameObject;
			
			if (panelRes != null) {
				// Setting transform.parent keeps the world position, so local position and scale
				// are reset after reparenting.
				panelRes.transform.parent = UIRootTrans;
				panelRes.transform.localPosition = Vector3.zero;
				panelRes.transform.localScale = Vector3.one;
				// Drops the "(Clone)" suffix that Instantiate appends, so LoadPanel's FindChild
				// can match this object by name.
				panelRes.name = _panelName;
				panelMap.Add (_panel, panelRes);
				
				if(!tweenScaleMap.ContainsKey(_panel)){
					tweenScaleMap.Add (_panel, panelRes.GetComponentInChildren<TweenScale> ());
				}
				
				if(!tweenPositionMap.ContainsKey(_panel)){
					tweenPositionMap.Add (_panel, panelRes.GetComponent<TweenPosition> ());
				}
			}
			
		}
	}
	
	/// <summary>
	/// Returns an existing direct child of the UI root with this name, else instantiates the prefab
	/// of the same name, so repeated calls reuse one object.
	/// </summary>
	public GameObject LoadPanel(string _panelName){
		Transform panelTrans = UIRootTrans.FindChild (_panelName);

		if (panelTrans != null) {
			return panelTrans.gameObject;
		}

		UnityEngine.Object panelPref = Resources.Load ("Panel/"+_panelName);
		GameObject panelRes = GameObject.Instantiate (panelPref) as GameObject;
		
		if (panelRes != null) {
			panelRes.transform.parent = UIRootTrans;
			panelRes.transform.localPosition = Vector3.zero;
			panelRes.transform.localScale = Vector3.one;
			panelRes.name = _panelName;
		}
		//Handnew,加载后隐藏掉，进入mainpanel后再显示
		if(panelRes.name.Equals("Pop_Handnew")){
			panelRes.SetActive(false);
		}
		return panelRes;
	}
	
	//返回钦字抽奖面板
	public GameObject GetQZLotteryPanel(){
		// Caches the lottery panel in qzLotteryPanelObj so later calls skip the name lookup.
		if(null == qzLotteryPanelObj){
			qzLotteryPanelObj = LoadPanel("QZLotteryPanel");
		}
		return qzLotteryPanelObj;
	}

	/// <summary>
	/// Changed only by BringIn after bringInPanel returns, so inside bringInPanel it still holds
	/// the panel being left; before the first BringIn it holds the enum's default value.
	/// </summary>
	public PANEL_NAME CurPanelName{ get; private set;}
	
	/// <summary>
	/// Walks every panel in panelMap in dictionary order, which is unspecified: the target gets
	/// activation, tweens and its per-panel steps, and each other active panel is hidden.
	/// </summary>
	private void bringInPanel(PANEL_NAME _panelName){

        if (_panelName != PANEL_NAME.MAIN_PANEL && _panelName != PANEL_NAME.PAUSE_PANEL)
        {
            BackGround.SetActive(true);
        }
		
		// Runs before the loop, so it happens even when the character panel is missing from
		// panelMap.
		if(_panelName == PANEL_NAME.CHARACTER_PANEL){
			PowerupsPanelLogic.m_pIns.CouldUpgradeItemNumber ();
		}
		
		foreach(KeyValuePair<PANEL_NAME,GameObject> _panelObj in panelMap){
			
			if(_panelObj.Key == _panelName){				
					
				_panelObj.Value.SetActive(true);
					
				if(tweenScaleMap[_panelObj.Key] != null){
					// The scale tween is rewound before playing so it animates from the start on
					// every entry, while the position tween only plays forward from wherever it
					// is.
					tweenScaleMap[_panelObj.Key].ResetToBeginning();
					tweenScaleMap[_panelObj.Key].PlayForward();
				}
					
				if(tweenPositionMap[_panelObj.Key] != null){
					tweenPositionMap[_panelObj.Key].PlayForward();
				}		

				// Runs once on each transition out of the init panel, whatever the target.
				if(CurPanelName == PANEL_NAME.INIT_PANEL){
					InitPanelLogic.m_pIns.HideInitPanelIcon();
					
					//第一次进入游戏显示快捷登录面板
					if(OptionPanelLogic.m_pIns!=null){
						OptionPanelLogic.m_pIns.SomeInit();
					}

					InitPanelLogic.m_pIns.InitRedeemBtn();
				}
				
				if(_panelName == PANEL_NAME.PAUSE_PANEL){
					GameUIController.m_pIns.PauseGame(true);
				}else if(_panelName == PANEL_NAME.FINISH_PANEL){					
					CharacterManager.m_pIns.HideAll();
					CameraController.m_pIns.CharacterPanelRoleResetCamera();
					
					FinishPanelLogic.m_pIns.HidePackage();
					
					//如果是在主面板死亡则会显示分数面板，如果是在其他篇面板死亡则不显示分数面板
					if(CurPanelName == PANEL_NAME.MAIN_PANEL){
						panelHistoryLst.ExQueue();
					
						FinishPanelLogic.m_pIns.ShareAwardTipsInit();
						FinishPanelLogic.m_pIns.InitShareState(GameUIController.m_pIns.enableShare);
						
						FinishPanelLogic.m_pIns.ShowSpecialEffect();
						
						ProgressManager.m_pIns.Reset();					
						
						SoundController.m_pIns.PlaySoundByName("Settlement of accounts");
						//调用游戏重开的方法
						resetGame();
					}else{
						RoleControl.m_pIns.Reset();
						CameraFocus.m_pIns.ResetToInit();
					}
				}else if(_panelName == PANEL_NAME.MAIN_PANEL){
					CameraController.m_pIns.MainPanelRoleSetCamera();
					// This hides every other panel and the background at once; the loop then goes
					// on and skips those panels because they are now inactive.
					m_pIns.StartGameCloseOtherPanel();
					CharacterManager.m_pIns.HideAll();

				}else if(_panelName == PANEL_NAME.CHARACTER_PANEL){
					CharacterPanelLogic.m_pIns.Init();//角色查看面板初始化
					
					PopPackageLogic.m_pIns.CharacterPanelPopPackage();
					
					CharacterPanelLogic.m_pIns.ShowEffect();
					CameraController.m_pIns.MainPanelRoleResetCamera();
					CameraController.m_pIns.CharacterPanelRoleSetCamera();
					
					ProgressManager.m_pIns.Reset();
					
					BossViewLogic.m_pIns.HideHP();//隐藏头顶上的血条
					
					ConditionController.m_pIns.ResetAllCondition();
					
					// Re-entering the character panel from itself does nothing extra; coming from
					// pause or finish also restarts the game.
					if(CurPanelName!=_panelName){
						if(CurPanelName == PANEL_NAME.PAUSE_PANEL || CurPanelName == PANEL_NAME.FINISH_PANEL){
							resetGame();
						}
					}
					
				}else if(_panelName == PANEL_NAME.INIT_PANEL){

					InitPanelLogic.m_pIns.ShowInitPanelIcon();
					
					InitPanelLogic.m_pIns.PlayIconAnim();

					CameraController.m_pIns.MainPanelRoleResetCamera();
					CameraController.m_pIns.CharacterPanelRoleResetCamera();
					
					// BringPanelIn has already pushed INIT_PANEL, so this also removes that entry
					// and leaves history empty; a later ExQueue then falls back to INIT_PANEL.
					panelHistoryLst.EmptyPanelLst();
					
				}else if(_panelName == PANEL_NAME.UPGRADE_PANEL){
					
					CameraController.m_pIns.MainPanelRoleResetCamera();
					CameraController.m_pIns.CharacterPanelRoleSetCamera();
					
					// The model is changed only when not arriving from the powerups panel.
					if(CurPanelName!=PANEL_NAME.POWERUPS_PANEL){
						CharacterManager.m_pIns.ChangeModel();
					}
					
					PopPackageLogic.m_pIns.UpgradePanelPopPackage();
					
				}else if(_panelName == PANEL_NAME.POWERUPS_PANEL){
					
					CameraController.m_pIns.MainPanelRoleSetCamera();
					CameraController.m_pIns.CharacterPanelRoleResetCamera();
					
					PopPackageLogic.m_pIns.PowerupPanelPopPackage();
					
					PowerupsPanelLogic.m_pIns.UpdateLockPic();
					
				}else if(_panelName == PANEL_NAME.RANK_PANEL){
					
					CameraController.m_pIns.MainPanelRoleSetCamera();
					CameraController.m_pIns.CharacterPanelRoleResetCamera();
				}
				else if(_panelName == PANEL_NAME.PKCONTRASTPANEL){
					CharacterManager.m_pIns.HideAll();        //关闭model
					
					CameraController.m_pIns.CharacterPanelRoleResetCamera();          //摄像机角度拍摄模型
					
					panelHistoryLst.ExQueue();                                            //调整界面堆栈
					
					ProgressManager.m_pIns.Reset();
					PKProgressbar.m_pIns.ResetProgress();                             //隐藏对手进度条
					
					NPCViewLogic.m_pIns.HideHP();
					
					resetGame();//玩家重开
				}
				else if(_panelName == PANEL_NAME.ITEMBEGIN_PANEL){   //免费道具
					PopPackageLogic.m_pIns.ItemBeginPanelPopPackage();
					
					CameraController.m_pIns.MainPanelRoleSetCamera();
					CameraController.m_pIns.CharacterPanelRoleResetCamera();
				}
				else{
					CameraController.m_pIns.MainPanelRoleSetCamera();
					CameraController.m_pIns.CharacterPanelRoleResetCamera();
				}
            }else{
				// Panels that are already hidden are skipped without touching their tweens.
				if(!_panelObj.Value.activeSelf){                                                //如果界面没打开继续循环
					continue;
				}
				
				// Going from the main panel to the pause panel leaves every other active panel,
				// the main panel included, visible under the pause panel.
				if(CurPanelName == PANEL_NAME.MAIN_PANEL){//主界面不释放资源
					if(_panelName == PANEL_NAME.PAUSE_PANEL){
						continue;
					}
				}
				// The position tween is read from the panel root here, and it may be missing.
				TweenPosition tweenPosition = _panelObj.Value.GetComponent<TweenPosition>();//界面动画
				if(tweenPosition != null){
					tweenPosition.PlayReverse();
				}
				_panelObj.Value.SetActive(false);
			}
		}
	
	}

	/// <summary>
	/// 游戏重开的方法(4-27重开按鈕时播放音乐)
	/// </summary>
	private void resetGame(){
		GameUIController.m_pIns.ResetGame();
		MusicController.m_pIns.PlayMusicByIndex(6);//开始游戏播放的启动页面背景音乐
	}
		
	private void initPanelIconMap(){
		panelIconMap.Add (PANEL_NAME.INIT_PANEL, ALWAYS_ICON.MAINMENU);
		
		panelIconMap.Add (PANEL_NAME.MAIN_PANEL, ALWAYS_ICON.PAUSE);
		
		panelIconMap.Add (PANEL_NAME.PAUSE_PANEL, ALWAYS_ICON.BACKARROW);
	}

	/// <summary>
	/// The name is pushed before BringIn, so while bringInPanel runs the newest history entry is
	/// the target panel.
	/// </summary>
	public void BringPanelIn(PANEL_NAME _panelName){
		
		panelHistoryLst.EnQueue (_panelName);
		
		BringIn (_panelName);
	}
	//主要用于个性化功能界面push和pull
	public void PushPanel(PANEL_NAME _panelName){
		if(_panelName == PANEL_NAME.LOTTERY_PANEL){
			inLottorPanel = true;
        }
		
		panelHistoryLst.EnQueue (_panelName);
	}

    /// <summary>
    /// Drops the newest history entry without showing anything.
    /// </summary>
    public void ExPanel(){
        panelHistoryLst.ExQueue();
    }

	/// <summary>
	/// Handles a back request for the current panel. Branches that return leave history and the
	/// shown panel unchanged; otherwise extra ExQueue calls discard entries, and the last ExQueue
	/// (INIT_PANEL when history is empty) is shown through BringIn. For example, in QINZI_PANEL
	/// with CurrentGameNum 2, four entries are dropped and the fifth is shown.
	/// </summary>
	public void BringLastPanelIn(){

		if(CurPanelName == PANEL_NAME.MAIN_PANEL){
            // 无尽游戏中或已经触发的时候，播放动画中和处于抽奖界面时不处理
			if (!CameraFocus.GameStartTruly || CameraFocus.BossAnimStart || inLottorPanel || TutorialManager.m_pIns.m_Enable) {
				return ;
			}
            if(PKRunningLogic.m_pIns.BeInPKModel){//在PK模式下停止下滑
                RoleControl.m_pIns.ResetSlip();
            }else{
                if(BossLogicManager.m_pIns.CurBossLogic != null)
                {
                    BossLogicManager.m_pIns.CurBossLogic.ResetTimeScale();
                }
            }
			// The pause panel is created on the first pause only; later calls find its key in
			// panelNameMap and skip creation.
			RegistPanel (PANEL_NAME.PAUSE_PANEL, "PausePanel");

            // This branch does not return, so the common pop-and-show step at the end still runs.
            panelMap.GetValueByKey(PANEL_NAME.PAUSE_PANEL).SetActive(true);//显示暂停界面

        }else if(CurPanelName == PANEL_NAME.INIT_PANEL){
            // On the init panel, back only shows the exit tip and leaves history untouched.
            InitPanelLogic.m_pIns.Invoke_ShowExitGameTip();
            return;
        }else if(CurPanelName == PANEL_NAME.CHARACTER_PANEL){
	
			CharacterManager.m_pIns.HideAll();
		
		}else if(CurPanelName == PANEL_NAME.PAUSE_PANEL){

			///1214个性定制界面返回
			if(QinZiLogic.m_pIns.IsInQinZiMode){
				QinZiPanelLogic.m_pIns.ExitInPlayQinZiGame();
				
				SoundController.m_pIns.PlaySoundByName("Button");

				return;
			}
			// Drops two entries, or three when CurrentGameNum is 2, then clears the flag so this
			// happens once, and restarts the game before the common pop.
			if(QinZiPanelLogic.m_pIns.QinZiExitFromGame){//如果是钦字PK游戏暂停界面按钮返回，退出钦字PK游戏界面得到返回的3个界面
				panelHistoryLst.ExQueue();
				panelHistoryLst.ExQueue();
				if(QinZiLogic.m_pIns.CurrentGameNum == 2){
					panelHistoryLst.ExQueue();
				}
				QinZiPanelLogic.m_pIns.QinZiExitFromGame = false;
				resetGame();
			}

			// The first back press in PK mode only shows a confirmation and returns; a later press
			// goes on once HaveShowExitInGame is true.
			if(PKRunningLogic.m_pIns.BeInPKModel && !PKEntrancePanelLogic.m_pIns.HaveShowExitInGame){
				PKEntrancePanelLogic.m_pIns.ShowExitInGamePop();
				return;
			}

			GameRunningData.m_pIns.m_BIsAnswerRound = false;
			
			MBSystem.m_pIns.Reset();//内碎片系统重置
			
			ProgressManager.m_pIns.Reset();
			
			BossViewLogic.m_pIns.HideHP();//隐藏头顶上的血条
			
			CameraController.m_pIns.MainPanelRoleResetCamera();

			EndGameOpenPanel();

			// In PK mode one entry is dropped and the method returns before the common
			// pop-and-show, so no panel is brought in here.
			if(PKRunningLogic.m_pIns.BeInPKModel){
				CameraController.m_pIns.CharacterPanelRoleResetCamera();
				PKProgressbar.m_pIns.ResetProgress();

				resetGame();
				panelHistoryLst.ExQueue();

				PKEntrancePanelLogic.m_pIns.Invoke_ArchivePopGiveUp();

				return;
			}
		}else if(CurPanelName == PANEL_NAME.FINISH_PANEL){
			// These guards return without leaving the finish panel while a tutorial or forced step
			// is active.
			if(GameRunningData.m_pIns.m_bIsTutorialUpgrade){
				return;
			}
			if(!FinishPanelLogic.m_pIns.CouldExitFinishPanel){//这个地方是死亡界面和计时有关
				// When the finish panel cannot be left yet, back only zeroes nextPlayTimer.
				FinishPanelLogic.m_pIns.nextPlayTimer = 0f;
				return;
			}
			if(FinishPanelLogic.m_pIns.IsForceIntoUpgrade  ||  Singleton<PowerupLogic>.Instance.IsForcePowerup  || FinishPanelLogic.m_pIns.IsForceRestart){
				return;
			}
			//1214个性定制界面返回
			if(QinZiLogic.m_pIns.IsInQinZiMode){
				QinZiPanelLogic.m_pIns.ExitInPlayQinZiGame();
				
				return;
			}
			if(QinZiPanelLogic.m_pIns.QinZiExitFromGame){//如果是钦字PK游戏暂停界面按钮返回，退出钦字PK游戏界面得到返回的3个界面
				panelHistoryLst.ExQueue();
				panelHistoryLst.ExQueue();
				if(QinZiLogic.m_pIns.CurrentGameNum == 2){
					panelHistoryLst.ExQueue();
				}
				QinZiPanelLogic.m_pIns.QinZiExitFromGame = false;
			}

			FinishPanelLogic.m_pIns.StopSpecialEffect();

		}else if(CurPanelName == PANEL_NAME.UPGRADE_PANEL){
			if(Singleton<PowerupLogic>.Instance.IsForceUpgradeRole){
				return ;
			}
			if(Singleton<PowerupLogic>.Instance.IsForcePowerup){
				TutorialDialogManager.m_pIns.ForceClick(new Vector3(145f,376f,0f), "FingerAnim");
			}
			CharacterManager.m_pIns.ResetModel();
			UpgradePanelLogic.m_pIns.DestroyLevelUpEff();
			
		}else if(CurPanelName == PANEL_NAME.POWERUPS_PANEL){
			if(Singleton<PowerupLogic>.Instance.IsForcePowerup){//如果是提示升级这里不返回
				return ;
			}
			//直接从强制强制重开返回
			if(FinishPanelLogic.m_pIns.IsForceRestart){
				PowerupsPanelLogic.m_pIns.ResetScrollBar();
				TutorialDialogManager.m_pIns.ForceClick(new Vector3(139f,276f,0f), "FingerAnim");
			}
		}
		//钦字定制界面下返回
		else if(CurPanelName == PANEL_NAME.QINZI_PANEL){
			panelHistoryLst.ExQueue();
			panelHistoryLst.ExQueue();
			panelHistoryLst.ExQueue();
			// CurrentGameNum 1 drops three entries before the final pop; any other value drops a
			// fourth and resets QinZi state.
			if(QinZiLogic.m_pIns.CurrentGameNum == 1){//如果是从测试起始界面按返回钦字定制界面返回
				
			}else{//如果是从开始界面进入的则弹出3个界面
				panelHistoryLst.ExQueue();
				QinZiPanelLogic.m_pIns.ExitQinZiReset();
			}
			QinZiLogic.m_pIns.IsInQinZiMode  = false;//在钦字定制界面不放道具
		}
		//钦字定制结果下返回
		else if(CurPanelName == PANEL_NAME.QINZIRESULT_PANEL){
			QinZiPanelLogic.m_pIns.ExitQinZiReset();
		}
		//pk选人下的返回
		else if(CurPanelName ==PANEL_NAME.PKTREEVIEWPANEL){
			// Same confirmation pattern as the in-game PK exit: the first press shows a popup,
			// later presses drop two entries.
			if(!PKEntrancePanelLogic.m_pIns.HaveShowExit){
				PKEntrancePanelLogic.m_pIns.ShowExitPKPop();
				return;
			}

			panelHistoryLst.ExQueue();    
			panelHistoryLst.ExQueue();
		}
		//pk输赢面板下的返回
		else if(CurPanelName == PANEL_NAME.PKLOSEORGIVEUPPANEL){
			PKLoseOrGiveUpPanelLogic.m_pIns.AcceptAward();
			PKEntrancePanelLogic.m_pIns.PKReset();
			// Together with the final ExQueue, three entries leave history here.
			panelHistoryLst.ExQueue(); //两次ex，返回主界面
			panelHistoryLst.ExQueue();
		}
		//添加pk挑战结束后重置
		else if(CurPanelName == PANEL_NAME.PKENTERANCEPANEL){
			PKEntrancePanelLogic.m_pIns.PKReset();
			PKLogic.m_pIns.NPCReset(false);
		}

		// Common step: pops the newest entry and shows it.
		PANEL_NAME panelName = panelHistoryLst.ExQueue ();
		
		BringIn (panelName);

		SoundController.m_pIns.PlaySoundByName ("Button");

		// CurPanelName already names the panel just shown, so the mail check below applies to the
		// panel navigated to.
		if(FinishPanelLogic.m_pIns.IsForceRestart){
			PowerupsPanelLogic.m_pIns.ResetScroll();
		}
		if(CurPanelName == PANEL_NAME.MAIL_PANEL){
			MailViewManager.m_pIns.RefreshShow();
		}
	}

	/// <summary>
	/// bringInPanel must run before CurPanelName is updated, since its branches compare the target
	/// with the panel being left.
	/// </summary>
	public void BringIn(PANEL_NAME _panelName){
		
		bringInPanel (_panelName);
		
		CurPanelName = _panelName;
	}
		
	/// <summary>
	/// Goes through BringPanelIn so INIT_PANEL is pushed and then cleared by bringInPanel's init
	/// branch.
	/// </summary>
	private void initPanel(){
		
		BringPanelIn(PANEL_NAME.INIT_PANEL);
	}

	/// <summary>
	/// Hides every panel in panelMap except the main panel, plus the background.
	/// </summary>
	public void StartGameCloseOtherPanel(){

        foreach (KeyValuePair<PANEL_NAME, GameObject> _panelObj in panelMap)
        {
            if (_panelObj.Key != PANEL_NAME.MAIN_PANEL)
            {
                _panelObj.Value.SetActive(false);
            }
        }
        BackGround.SetActive(false);
	}

	public void EndGameOpenPanel(){
		BackGround.SetActive(true);
	}
	
	/// <summary>
	/// Panels must be found and hidden before initPanel shows the init panel.
	/// </summary>
	public void Init(){
		initPanelMap ();
		
		initPanelIconMap ();
		
		initPanel ();
	}

	/// <summary>
	/// Set by the scan in Update and cleared in CloseAllPackage, which runs whenever the scan finds
	/// it true.
	/// </summary>
	private bool havePackageShow = false;
	/// <summary>
	/// Handles Escape, which on Android is also the back key. Guards run first and return early;
	/// the checks are ordered so popups and overlays close before BringLastPanelIn changes panels.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {

            //escape键交互处理
            #region 
            //教程不能按返回键
            //点击盒子动画播放过程中不可返回按钮
            if (TutorialManager.m_pIns.m_Enable || Singleton<QuestionLogic>.Instance.BoxAnimPlaying) {
				return;
			}

            //若温故而知新，则点击escape键直接退出；
            if (PreWarAnswerPanelLogic.m_pInstance.PreWarAnsPanel.activeSelf)
            {
                PreWarAnswerPanelLogic.m_pInstance.AnswerQuit();
                return;
            }
            //购买时，不可escape
            if (PayManager.m_pIns.purchaseSuccess) {
				return;
			}

            //若为暂停返回游戏
            if (CurPanelName == PANEL_NAME.PAUSE_PANEL)
            {
                PausePanelLogic.m_pIns.Invoke_BackToGame();
                return;
            }
            #endregion

            if (CurPanelName == PANEL_NAME.QINZIRESULT_PANEL){////1214Escape键
				return;
			}else if(CurPanelName == PANEL_NAME.QINZI_PANEL){
				QinZiPanelLogic.m_pIns.Invoke_QinZiReturnBtn();
				return;
			//钦字测试界面返回
			}else if(CurPanelName == PANEL_NAME.RANK_PANEL){
				RankPanelLogic.m_pIns.ResetModelAbout();
			}else if(CurPanelName == PANEL_NAME.PKCONTRASTPANEL){
				return;
			}
			else if(CurPanelName == PANEL_NAME.PKTREEVIEWPANEL){
				if(!PKEntrancePanelLogic.m_pIns.HaveShowExit){
					PKEntrancePanelLogic.m_pIns.ShowExitPKPop();
				}
				return;
			}else if( CurPanelName == PANEL_NAME.LOTTERY_PANEL){
				return;//不返回抽奖界面
			}

			//不正常退出游戏弹出提示
			if (QuestionPanelLogic.m_pIns != null && QuestionPanelLogic.m_pIns.CurQuestionState == QuestionState.ANSWER) {
				QuestionPanelLogic.m_pIns.Invoke_ReturnYesForUILogic();
			}

			//主界面商店购买
			if (MainPanelLogic.m_pIns.buyItem) {
				MainPanelLogic.m_pIns.Invoke_ReturnFromShop ();
				return;
			}

			//关闭超越高分提示界面
			if (FinishPanelLogic.m_pIns.HideHighScoreShareTip()) {
				return;
			}

			//关闭超级游戏时的超级包
			if (PopPackageLogic.m_pIns.IsShowPKIF) {
				PopPackageLogic.m_pIns.Invoke_CloseSuperPackage ();
				return;
			}

			// Stops at the first active package object.
			foreach (GameObject package in PopPackageLogic.m_pIns.AllPackageParObjLst) {
				if(package.gameObject.activeSelf) {
					havePackageShow = true;
					break;
				}
			}

			if (havePackageShow) {
				CloseAllPackage ();
				return ;
			}
            //复活框不可以escape本来是暂停
            if (GameUIController.m_pIns.haveShowResurrect) {
				MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();//主面板的复活界面
				return ;
			}
			// Reached only when no guard, popup or overlay consumed the key press.
			BringLastPanelIn ();
		}
	}

	private void CloseAllPackage(){
		// Hides every package object, not only the one found active.
		foreach (GameObject package in PopPackageLogic.m_pIns.AllPackageParObjLst) {
			package.SetActive(false);
		}

		UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
		havePackageShow = false;

	}
    
}

/// <summary>
/// Ordered panel history with each name at most once; the newest entry is at the end.
/// </summary>
public class PanelHistoryLst{
	
	private List<PANEL_NAME> panelHistory;
	
	public PanelHistoryLst(){
		panelHistory = new List<PANEL_NAME>();
	}
	
	public void EnQueue(PANEL_NAME _panelName){
		// Pushing an existing name moves it to the end: [INIT, MAIN, RANK] with MAIN pushed
		// becomes [INIT, RANK, MAIN].
		if(panelHistory.Contains(_panelName)){
			panelHistory.Remove(_panelName);
		}
		panelHistory.Add (_panelName);
	}
	
	/// <summary>
	/// Removes and returns the newest entry, or returns INIT_PANEL without changes when the history
	/// is empty.
	/// </summary>
	public PANEL_NAME ExQueue(){
		if (panelHistory.Count > 0) {
			PANEL_NAME panelName = panelHistory[panelHistory.Count-1];

			//加入钦字定制个性化后
			if(panelName == PANEL_NAME.LOTTERY_PANEL){
				// Needs UILogic.m_pIns to be set whenever LOTTERY_PANEL is popped.
				UILogic.m_pIns.inLottorPanel = false;
			}
			// Remove deletes the first match, which is this last entry because EnQueue keeps names
			// unique.
			panelHistory.Remove(panelName);
			return panelName;
		}
		return PANEL_NAME.INIT_PANEL;
	}
	/// <summary>
	/// Same as ExQueue without removing anything or touching inLottorPanel.
	/// </summary>
	public PANEL_NAME GetLastPanel(){
		if (panelHistory.Count > 0) {
			PANEL_NAME panelName = panelHistory[panelHistory.Count-1];
			return panelName;
		}
		return PANEL_NAME.INIT_PANEL;
	}

	public void EmptyPanelLst(){
		while (panelHistory.Count > 0) {
			// Popping through ExQueue means a LOTTERY_PANEL entry clears inLottorPanel here too.
			this.ExQueue ();
		}
	}
}
