/*
 * Runs the results panel shown after a run and its bonus tally. Awake registers the panel as the
 * singleton, registers its tween and QinZi show/hide objects, resets the labels and then hides the
 * panel. During a run, BindCurStatisticsInfoShow subscribes to the statistics events, so the
 * labels and the QinZi or PK goal counters follow live values. At settlement, callers fill
 * totalScore and the four bonus slots, then call ShowSpecialEffect. Update then plays the effects,
 * adds up the bonuses on a timer, records the score and pays out currency, either directly or
 * through RoleMaxReward. CouldExitFinishPanel keeps the navigation buttons locked until that
 * sequence ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finish panel logic.
/// </summary>
public class FinishPanelLogic : MonoBehaviour
{
	public UISprite NextButtonTxt;
	public GameObject ReturnBtn;
	public UILabel CoinNumText;
	public UILabel JewelNumText;
	public UILabel TotalScoreText;
	public UILabel DistanceText;
	public UILabel GhostKillText;
	/// <summary>
	/// Cleared by ShowSpecialEffect and set by the end of the Update sequence, RoleMaxReward,
	/// showPopPackage and Force_SkipTutorial. While it is false, the restart, powerup, upgrade and
	/// rank buttons only zero nextPlayTimer, which speeds up the remaining bonus slots.
	/// </summary>
	public bool CouldExitFinishPanel;
	public UISprite StarSprite;

	[SerializeField]
	private
	UIPlayTween[] forceColseTweenArr;
	[SerializeField]
	private
	GameObject[] qinZiShowArr;
	[SerializeField]
	private
	GameObject[] qinZiHideArr;

	[SerializeField]
	UISprite BG;

	[SerializeField]
	private
	GameObject refreshRoot;

	/// <summary>
	/// timer and index step Update through the four bonus slots, one slot each time timer passes
	/// nextPlayTimer.
	/// </summary>
	private float timer = 0F;
	private int index = 0;
	float starRotSpeed = 0.8F;
	/// <summary>
	/// Delay before each bonus slot is shown. It is zeroed in QinZi mode or by an early button
	/// press, and set back to 2 after the fourth slot.
	/// </summary>
	public float nextPlayTimer = 1F;
	/// <summary>
	/// Per-slot bonus fractions set by SetEachScoreBuffValue and SetEachCoinBuffValue. Slot i pairs
	/// with BuffAnim[i].
	/// </summary>
	private float[] scoreBuffPreNumber = new float[4];
	private float[] coinBuffPreNumber = new float[4];
	/// <summary>
	/// Running sums of the slots shown so far, displayed as percentages; slots of 0.1 and then 0.2
	/// display "10%" and then "30%".
	/// </summary>
	private float scoreNumber;
	private float coinNumber;
	public int TotalCoin;
	public int TotalMonster;
	public Int _totalFruit;
	public Int _totalNumber;
	public Int TotalDistance;

	/// <summary>
	/// Multipliers chosen by RoleMaxReward and applied to the run's gems and gold.
	/// </summary>
	private float gemRate = 0F;
	private float coinRate = 0F;

	private NewPlayerPackageTip _newPlayerPackageTipObj;

	public UIAtlas AtlasATutiral;
	public UIAtlas AtlasOther;
	public GameObject NewRecord;
	public UILabel text_highRecord;
	public UISprite pic_theResults;
	public Animation theResultAnim;

	/// <summary>
	/// Set by ShowNewRecord when the stored best score is 0. LaterSettlement then reads it to put
	/// the current score in the record label.
	/// </summary>
	private bool firstPlayGame = false;

	public bool newHisRecord = false;
	private int toDayScore;
	public bool toDayBestScore = false;

	public GameObject ShareAwardTipObj;
	public GameObject SharaBtnObj;
	HighScoreShareTip _highScoreShareTipObj;
	ShareSuccessAwardTip _shareSuccessAwardTipObj;
	/// <summary>
	/// Parsed by ShareCodeInit and passed on to the high-score share tip.
	/// </summary>
	int shareCode;

	/*************结算界面加成动画开始***********/
	public GameObject CoinBuffObj;
	public GameObject ScoreBuffObj;
	public GameObject RoleMaxBuffObj;
	public GameObject ActivityAwardBuffObj;

	public Animation ScoreEffectAnim;
	public Animation CoinEffectAnim;
	public Animation CandyEffectAnim;
	public GameObject AnimaObj1;
	public GameObject AnimaObj2;
	public Animation anim_1;
	public Animation anim_2;
	public UILabel GemAddition_lab;
	public UILabel CoinAddition_lab;

	public Animation[] BuffAnim;
	public UILabel ScoreBuffNumber;
	public UILabel CoinBuffNumber;
	/// <summary>
	/// Final score shown when the bonus tally ends and written into the run statistics, set through
	/// SetTotalScore.
	/// </summary>
	private int totalScore;
	/// <summary>
	/// startPlayBuffAnim drives the bonus tally in Update and startShowEffect drives the particle
	/// sequence. playNumber counts the effects spawned (0 to 3) and eff holds the latest one.
	/// </summary>
	private bool startPlayBuffAnim = false;
	private bool startShowEffect = false;
	private float effectTimer = 0F;
	private int playNumber = 0;
	private GameObject eff;

	public bool IsForceIntoUpgrade = false;

	public bool IsForceRestart = false;

	public Animation PackageAnim;

	private static FinishPanelLogic _pIns = null;

	/// <summary>
	/// The getter asks UILogic to register the panel when no instance is stored yet. It then
	/// returns whatever _pIns holds, which Awake assigns.
	/// </summary>
	public static FinishPanelLogic m_pIns
	{
		get
		{
			if (_pIns == null)
			{
				UILogic.m_pIns.RegistPanel(PANEL_NAME.FINISH_PANEL, "FinishPanel");
			}
			return _pIns;
		}
		private set { _pIns = value; }
	}

	void Awake()
	{
		// Assigned first, so calls made later in Awake that reach m_pIns find this instance
		// instead of registering the panel again.
		m_pIns = this;
		foreach (var itemI in forceColseTweenArr)
		{
			if (itemI != null)
				InitPanelLogic.m_pIns.RegistTween(itemI);
		}
		foreach (var itemI in qinZiShowArr)
		{
			QinZiPanelLogic.m_pIns.RegistQinZiShow(itemI);
		}
		foreach (var itemI in qinZiHideArr)
		{
			QinZiPanelLogic.m_pIns.RegistQinZiHide(itemI);
		}
		InitFinishPanel();
		RoleRunLogic.m_pIns.RegistFinishPanel(this);
		// Each time the panel's position tween finishes, the pop-package UI under refreshRoot is
		// refreshed.
		EventDelegate.Set(GetComponent<TweenPosition>().onFinished, () =>
		{
			PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRoot);
		});
		// The panel starts hidden and is shown later through UILogic.
		gameObject.SetActive(false);

		// Stretches the background to the screen aspect at an 800-unit height; for example,
		// 1920x1080 gives 800/1080*1920 ≈ 1422.2, which rounds to 1422.
		BG.width = Mathf.RoundToInt((800f / Screen.height) * Screen.width);

	}

	#region 勤子赛数字

	/// <summary>
	/// Setting this forwards the value to the QinZi goal counter and, during the second game, to
	/// the exceed check. Unlike the gold and kill handlers, it does not check the current goal
	/// type.
	/// </summary>
	public Int totalFruit
	{
		get { return _totalFruit; }
		set
		{
			_totalFruit = value;
			if (QinZiPanelLogic.m_pIns != null)
			{
				QinZiPanelLogic.m_pIns.ChangeGoalNumber((int)(value));
			}
			if (QinZiLogic.m_pIns != null && QinZiLogic.m_pIns.CurrentGameNum == 2)
			{
				QinZiLogic.m_pIns.WhetherExceed((int)value);
			}
		}
	}

	/// <summary>
	/// Same forwarding as totalFruit, applied to the number goal.
	/// </summary>
	public Int totalNumber
	{
		get { return _totalNumber; }
		set
		{
			_totalNumber = value;
			if (QinZiPanelLogic.m_pIns != null)
			{
				QinZiPanelLogic.m_pIns.ChangeGoalNumber((int)(value));
			}
			if (QinZiLogic.m_pIns != null && QinZiLogic.m_pIns.CurrentGameNum == 2)
			{
				QinZiLogic.m_pIns.WhetherExceed((int)(value));
			}
		}
	}
	#endregion

	/// <summary>
	/// Runs three independent parts each frame: the star spin, the effect spawner and the bonus
	/// tally.
	/// </summary>
	void Update()
	{
		//旋转动画
		if (UILogic.m_pIns.CurPanelName == PANEL_NAME.FINISH_PANEL)
		{
			Vector3 rotationVector = new Vector3(0, 0, 1);
			Vector3 famp = StarSprite.transform.localEulerAngles;
			// Adds 0.8 degrees per frame around Z, without deltaTime scaling, so the spin speed
			// follows the frame rate.
			StarSprite.transform.localEulerAngles = famp + starRotSpeed * rotationVector;
		}
		//特效部分
		if (startShowEffect)
		{
			// Three effects are spawned, for playNumber 0, 1 and 2.
			if (playNumber <= 2)
			{
				playSpecialEffect();
			}
		}
		//**加成刷新UI
		if (startPlayBuffAnim)
		{
			if (QinZiLogic.m_pIns.IsInQinZiMode)
			{
				// In QinZi mode the tally has no delay and advances one slot per frame.
				nextPlayTimer = 0F;
			}
			timer += Time.deltaTime;
			if (timer > nextPlayTimer)
			{
				// A slot whose score and coin values are both zero is skipped without resetting
				// timer. The next slot then follows on the very next frame instead of waiting
				// again.
				if (scoreBuffPreNumber[index] > 0 || coinBuffPreNumber[index] > 0)
				{
					// && binds tighter than ||. The score row shows when the score slot is
					// positive outside QinZi mode, or in any QinZi game whose goal is HIGHERSCORE.
					if (scoreBuffPreNumber[index] > 0 && !QinZiLogic.m_pIns.IsInQinZiMode ||
					    (QinZiLogic.m_pIns.IsInQinZiMode && QinZiLogic.m_pIns.ChildInfo.CurGoal == QinZiGameTarget.HIGHERSCORE))
					{
						ScoreBuffObj.SetActive(true);
					}
					if (coinBuffPreNumber[index] > 0)
					{
						CoinBuffObj.SetActive(true);
					}
					if (!QinZiLogic.m_pIns.IsInQinZiMode)
					{
						// BuffAnim is indexed 0 to 3 here, so it needs at least four entries.
						BuffAnim[index].Play();
					}

					scoreNumber = scoreNumber + scoreBuffPreNumber[index];
					coinNumber = coinNumber + coinBuffPreNumber[index];
					if (scoreNumber != 0)
					{
						// The fraction becomes a percent, so 0.25 is shown as "25%".
						ScoreBuffNumber.SetText(scoreNumber * 100 + "%");
					}
					if (coinNumber != 0)
					{
						CoinBuffNumber.SetText(coinNumber * 100 + "%");
					}
					timer = 0;
				}
				index++;
				// After the fourth slot the tally ends and the results are settled.
				if (index >= 4)
				{
					startPlayBuffAnim = false;
					index = 0;
					// Restores the default slot delay for the next settlement.
					nextPlayTimer = 2;
					//**以上部分是播放4个加成处理部分
					if (!QinZiLogic.m_pIns.IsInQinZiMode || (QinZiLogic.m_pIns.IsInQinZiMode && QinZiLogic.m_pIns.ChildInfo.CurGoal == QinZiGameTarget.HIGHERSCORE))
					{
						ScoreEffectAnim.gameObject.SetActive(true);
						ScoreEffectAnim.Play();
						TotalScoreText.SetText(totalScore);

						// Stored even outside QinZi mode.
						QinZiLogic.m_pIns.CurrentGameResult = totalScore;
					}

					if (!TutorialManager.m_pIns.m_Enable)
					{
						//***更新统计
						RoleRunLogic.m_pIns.CurStatisticsInfo.Score = totalScore;
						if (!QinZiLogic.m_pIns.IsInQinZiMode)
						{
							//更新玩家个人的分数
							RankPanelLogic.m_pIns.UpdatePlayerScore();
							RankLogic.m_pIns.WhetherRankingRise();
							if (RankLogic.m_pIns.ForceSeeRank)
							{
								RankPanelLogic.m_pIns.RankRiseChange();
							}
						}
						GameRunningData.m_pIns.UpdateTotalStatisticsInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);

					}

					LaterSettlement();
					scoreNumber = 0;
					coinNumber = 0;
					// Currency is paid once on either path. RoleMaxReward pays the multiplied
					// amounts and unlocks the panel itself; otherwise the plain amounts are paid
					// and the panel unlocks at once.
					if (GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) || GameRunningData.m_pIns.m_bIsActivityAwared)
					{
						StartCoroutine("RoleMaxReward");
					}
					else
					{
						GameRunningData.m_pIns.UpdateCurrencyInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
						CouldExitFinishPanel = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets the gem and coin multipliers, plays the bonus effects, adds the scaled gems and gold
	/// to the currency, and unlocks the panel only after the longest animations end.
	/// </summary>
	IEnumerator RoleMaxReward()
	{
		yield return new WaitForSeconds(1);
		// All four combinations of max level and activity award are covered. Max level contributes
		// 2, and the activity adds its own rates on top, so a GemRate of 0.5 makes gemRate 2.5.
		if (GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) && GameRunningData.m_pIns.m_bIsActivityAwared)
		{
			gemRate = 2 + ActivityLogic.m_pIns.GemRate;
			GemAddition_lab.SetText("X" + gemRate);
			coinRate = 2 + ActivityLogic.m_pIns.CoinRate;
			CoinAddition_lab.SetText("X" + coinRate);
			RoleMaxBuffObj.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			RoleMaxBuffObj.SetActive(false);
			ActivityAwardBuffObj.SetActive(true);
			yield return new WaitForSeconds(0.3f);
		}
		else if (GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) && !GameRunningData.m_pIns.m_bIsActivityAwared)
		{
			gemRate = 2;
			coinRate = 2;
			GemAddition_lab.SetText("X" + 2);
			CoinAddition_lab.SetText("X" + 2);
			RoleMaxBuffObj.SetActive(true);
			yield return new WaitForSeconds(0.3f);
		}
		else if (!GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) && GameRunningData.m_pIns.m_bIsActivityAwared)
		{
			gemRate = ActivityLogic.m_pIns.GemRate;
			GemAddition_lab.SetText("X" + gemRate);
			coinRate = ActivityLogic.m_pIns.CoinRate;
			CoinAddition_lab.SetText("X" + coinRate);
			ActivityAwardBuffObj.SetActive(true);
			yield return new WaitForSeconds(0.3f);
		}
		else
		{
			// Neither bonus applies, so the amounts stay unchanged.
			gemRate = 1;
			coinRate = 1;
		}

		CandyEffectAnim.Play();
		CoinEffectAnim.Play();

		AnimaObj1.SetActive(true);
		AnimaObj2.SetActive(true);
		anim_1.Play();
		anim_2.Play();

		// The cast truncates: 7 gems at a rate of 1.5 gives 10.5, which becomes 10.
		RoleRunLogic.m_pIns.CurStatisticsInfo.Gem = (int)(RoleRunLogic.m_pIns.CurStatisticsInfo.Gem * gemRate);
		RoleRunLogic.m_pIns.CurStatisticsInfo.Gold = (int)(RoleRunLogic.m_pIns.CurStatisticsInfo.Gold * coinRate);
		GameRunningData.m_pIns.UpdateCurrencyInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
		// Unlocks the panel only after the longer reward animations have had time to play.
		yield return new WaitForSeconds(anim_2.clip.length + CandyEffectAnim.clip.length);
		CouldExitFinishPanel = true;

	}

	void showPopPackage()
	{
		// The panel is unlocked before the early return, so it unlocks even when no package pops
		// up.
		CouldExitFinishPanel = true;
		if (highScoreShareTipObj.gameObject.activeSelf || UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
		{
			return;
		}
		PopPackageLogic.m_pIns.FinishPanelPopPackage();
	}

	public void Invoke_RestartGame()
	{
		// An early press only speeds up the tally. The player must press again once the panel
		// unlocks.
		if (!CouldExitFinishPanel)
		{
			nextPlayTimer = 0F;
			return;
		}
		if (TutorialManager.m_pIns.m_Enable)
		{
			// During the tutorial, restart is blocked while a forced upgrade or powerup step is
			// pending.
			if (IsForceIntoUpgrade || Singleton<PowerupLogic>.Instance.IsForcePowerup)
			{
				return;
			}
		}

		if (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.FinishKeyNode())
		{
			ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBPlane, 1, false);
		}
		if (IsForceRestart)
		{
			TutorialDialogManager.m_pIns.ResetForceClick();
			IsForceRestart = false;
		}

		// A pending rank rise sends the player to the rank panel instead of restarting, and none
		// of the reset below runs.
		if (!TutorialManager.m_pIns.m_Enable && RankLogic.m_pIns.ForceSeeRank)
		{
			//强制弹出到排行榜页面
			UILogic.m_pIns.BringIn(PANEL_NAME.RANK_PANEL);
			RankPanelLogic.m_pIns.EnterRankPanel(true);

			return;
		}

		CameraController.m_pIns.MainPanelRoleSetCamera();
		CameraController.m_pIns.CharacterPanelRoleResetCamera();

		//***********************特效********************//
		StopSpecialEffect();

		RoleControl.m_pIns.Reset();
		GameUIController.m_pIns._invoke_StartGame();
		//重置MainPanel中道具相关的显示
		MainPanelLogic.m_pIns.surplusNumberInit();

		// The main panel comes in, and the character and pause panels are pushed after it.
		UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.PAUSE_PANEL);
		SoundController.m_pIns.PlaySoundByName("Button");
		// Hides fewer objects than HidBuffObj; ActivityAwardBuffObj and the score effect stay as
		// they are.
		DisableSomeObj();
	}

	private void DisableSomeObj()
	{
		ScoreBuffObj.SetActive(false);
		CoinBuffObj.SetActive(false);
		RoleMaxBuffObj.SetActive(false);
		AnimaObj1.SetActive(false);
		AnimaObj2.SetActive(false);
	}

	/// <summary>
	/// Clears the percent sums and the record flags. The slot timer, slot index and effect counters
	/// are left unchanged.
	/// </summary>
	public void Reset()
	{
		scoreNumber = 0;
		coinNumber = 0;
		newHisRecord = false;
		toDayBestScore = false;
	}

	public void Invoke_PowerupItem()
	{
		if (!CouldExitFinishPanel)
		{
			nextPlayTimer = 0F;
			return;
		}
		// A pending forced tutorial step blocks this button.
		if (IsForceIntoUpgrade || IsForceRestart)
		{
			return;
		}
		StopSpecialEffect();

		// The powerups panel is registered before it is shown. Pushing the finish panel lets the
		// back action return here.
		UILogic.m_pIns.RegistPanel(PANEL_NAME.POWERUPS_PANEL, "PowerupsPanel");
		UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);
		PowerupsPanelLogic.m_pIns.InitShow();
		PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Prop);

		// In the forced powerup tutorial step, a click is forced at a fixed point and the scroll
		// bar is locked.
		if (Singleton<PowerupLogic>.Instance.IsForcePowerup)
		{
			TutorialDialogManager.m_pIns.ForceClick(new Vector3(160, 468, 0), "FingerAnim");
			Singleton<PowerupLogic>.Instance.IsFirst = true;
			PowerupsPanelLogic.m_pIns.BanScrollBar();
		}
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	private NewPlayerPackageTip newPlayerPackageTipObj
	{
		get
		{
			// Created on first access through PopPackageLogic and kept afterwards.
			if (null == _newPlayerPackageTipObj)
			{
				_newPlayerPackageTipObj = PopPackageLogic.m_pIns.RegistTip<NewPlayerPackageTip>("NewPlayerPackageTip");
			}
			return _newPlayerPackageTipObj;
		}
	}

	public void Invoke_UpgradeRole()
	{
		if (!CouldExitFinishPanel)
		{
			nextPlayTimer = 0F;
			return;
		}
		// Blocked while a forced powerup or restart step is pending. A pending forced upgrade is
		// instead consumed below and shows the new-player package.
		if (Singleton<PowerupLogic>.Instance.IsForcePowerup || IsForceRestart)
		{
			return;
		}
		CharacterPanelLogic.m_pIns.Init();
		UILogic.m_pIns.RegistPanel(PANEL_NAME.UPGRADE_PANEL, "UpgradePanel");
		UpgradePanelLogic.m_pIns.InitShow();
		UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);

		if (IsForceIntoUpgrade)
		{
			TutorialDialogManager.m_pIns.ResetForceClick();
			IsForceIntoUpgrade = false;
			newPlayerPackageTipObj.ShowNewPlayerPackage();
		}
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	//跳过教学但需要新手礼包
	public void Force_SkipTutorial()
	{
		// Follows the same route as Invoke_UpgradeRole without the lock or tutorial checks. It
		// also unlocks the panel and always shows the new-player package.
		CharacterPanelLogic.m_pIns.Init();
		UILogic.m_pIns.RegistPanel(PANEL_NAME.UPGRADE_PANEL, "UpgradePanel");
		UpgradePanelLogic.m_pIns.InitShow();
		UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);

		TutorialDialogManager.m_pIns.ResetForceClick();
		IsForceIntoUpgrade = false;
		CouldExitFinishPanel = true;
		newPlayerPackageTipObj.ShowNewPlayerPackage();
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	/// <summary>
	/// 绑定相关玩家统计信息.
	/// </summary>
	public void BindCurStatisticsInfoShow(CurStatistics _curStatisticsInfo)
	{
		// Each label first gets the current value and then subscribes for changes. Calling this
		// again on the same object adds a second subscription, and the gem lambda cannot be
		// unsubscribed.
		onGoldChangeHandler(_curStatisticsInfo.Gold);
		_curStatisticsInfo.OnGoldChangeEvent += onGoldChangeHandler;
		JewelNumText.SetText(_curStatisticsInfo.Gem);
		_curStatisticsInfo.OnGemChangeEvent += obj => { JewelNumText.SetText(obj); };
		onScoreChangeHandler(_curStatisticsInfo.Score);
		_curStatisticsInfo.OnScoreChangeEvent += onScoreChangeHandler;
		//距离绑定
		onLengthChangeHandler((int)_curStatisticsInfo.Length);
		_curStatisticsInfo.OnLengthChangeEvent += onLengthChangeHandler;
		onMonsterKillChangeHandler(_curStatisticsInfo.MonsterKill);
		_curStatisticsInfo.OnMonsterKillChangeEvent += onMonsterKillChangeHandler;
	}

	/*************** bind data **************/
	private void onGoldChangeHandler(int obj)
	{
		CoinNumText.SetText(obj);
		TotalCoin = obj;
		// Gold feeds the QinZi goal when the goal is MORECOINS; otherwise, in PK theme 2, it is
		// sent as the PK score.
		if (QinZiLogic.m_pIns.IsInQinZiMode && QinZiLogic.m_pIns.ChildInfo.CurGoal == QinZiGameTarget.MORECOINS)
		{
			QinZiPanelLogic.m_pIns.ChangeGoalNumber(obj);
			if (QinZiLogic.m_pIns.CurrentGameNum == 2)
			{
				QinZiLogic.m_pIns.WhetherExceed(obj);
			}
		}
		else if (PKRunningLogic.m_pIns.BeInPKModel && PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == 2)
		{
			MainPanelLogic.m_pIns.UpdatePlayerScore(obj);
		}
	}

	private void onScoreChangeHandler(int obj)
	{
		// In QinZi mode the score label is left alone, and ShowNewRecord writes the goal result
		// there instead.
		if (!QinZiLogic.m_pIns.IsInQinZiMode)
		{
			TotalScoreText.SetText(obj);
		}
		else
		{
			if (QinZiLogic.m_pIns.ChildInfo.CurGoal == QinZiGameTarget.HIGHERSCORE)
			{
				QinZiPanelLogic.m_pIns.ChangeGoalNumber(obj);
				if (QinZiLogic.m_pIns.CurrentGameNum == 2)
				{
					QinZiLogic.m_pIns.WhetherExceed(obj);
				}
			}
		}
	}

	private void onLengthChangeHandler(int obj)
	{
		TotalDistance = obj;
		DistanceText.SetText(obj);
		// In PK theme 1, distance is sent as the PK score.
		if (PKRunningLogic.m_pIns.BeInPKModel && PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == 1)
		{
			MainPanelLogic.m_pIns.UpdatePlayerScore(obj);
		}

	}

	private void onMonsterKillChangeHandler(int obj)
	{
		GhostKillText.SetText(obj);
		TotalMonster = obj;
		// Kills feed the MOREMONSTER QinZi goal; otherwise, in PK theme 5, they are sent as the PK
		// score.
		if (QinZiLogic.m_pIns.IsInQinZiMode && QinZiLogic.m_pIns.ChildInfo.CurGoal == QinZiGameTarget.MOREMONSTER)
		{
			QinZiPanelLogic.m_pIns.ChangeGoalNumber(obj);
			if (QinZiLogic.m_pIns.CurrentGameNum == 2)
			{
				QinZiLogic.m_pIns.WhetherExceed(obj);
			}
		}
		else if (PKRunningLogic.m_pIns.BeInPKModel && PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == 5)
		{
			MainPanelLogic.m_pIns.UpdatePlayerScore(obj);
		}
	}

	/// <summary>
	/// 初始化统计显示
	/// </summary>
	private void InitFinishPanel()
	{
		CoinNumText.SetText("0");
		JewelNumText.SetText("0");
		TotalScoreText.SetText("0");
		DistanceText.SetText("0");
		GhostKillText.SetText("0");

		//***********************分享按钮配置*********************//
		ShareAwardTipsInit();
		InitShareState(GameUIController.m_pIns.enableShare);

		HidBuffObj();
		ProgressManager.m_pIns.Reset();

	}

	#region 结算界面最高记录更新处理部分
	/// <summary>
	/// 显示历史记录
	/// </summary>
	public void ShowNewRecord()
	{
		// In the tutorial, firstPlayGame and the record UI are left as they were.
		if (TutorialManager.m_pIns.m_Enable)
		{
			Debug.Log("教学中");
			return;
		}
		firstPlayGame = false;
		newHisRecord = false;
		NewRecord.SetActive(false);

		theResultAnim.Play();

		//初始化历史纪录文本
		int _highRecord = GameRunningData.m_pIns.SingleStatisticsInfo.Score;

		text_highRecord.SetText("历史最高分" + _highRecord);
		pic_theResults.atlas = AtlasOther;
		pic_theResults.width = 200;
		pic_theResults.height = 50;
		pic_theResults.spriteName = "Text_Results";

		//如果是第一次玩
		if (_highRecord == 0)
		{
			text_highRecord.SetText("历史最高分" + 0);
			pic_theResults.atlas = AtlasATutiral;
			pic_theResults.width = 212;
			pic_theResults.height = 102;
			pic_theResults.spriteName = "Text_The highest";
			firstPlayGame = true;

			RankPanelLogic.m_pIns.UpdatePlayerScore();
		}
		CollectInfoManager.instance.RunningDistance((int)RoleRunLogic.m_pIns.CurStatisticsInfo.Length);
		// In QinZi mode the tally has no delay, and the score label shows the metric for the
		// current goal; goals outside the switch show 0.
		if (QinZiLogic.m_pIns.IsInQinZiMode)
		{
			nextPlayTimer = 0F;
			int curGameResult = 0;
			text_highRecord.SetText(QinZiConfig.GoalDescMap.GetValueByKey(QinZiLogic.m_pIns.ChildInfo.CurGoal).FinishStr);
			switch (QinZiLogic.m_pIns.ChildInfo.CurGoal)
			{
				case QinZiGameTarget.HIGHERSCORE:
					curGameResult = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
					break;
				case QinZiGameTarget.MORECOINS:
					curGameResult = TotalCoin;
					break;
				case QinZiGameTarget.MOREFRUIT:
					curGameResult = (int)totalFruit;
					break;
				case QinZiGameTarget.MOREMONSTER:
					curGameResult = TotalMonster;
					break;
				case QinZiGameTarget.MORENUMBER:
					curGameResult = (int)totalNumber;
					break;
			}
			QinZiLogic.m_pIns.CurrentGameResult = curGameResult;
			TotalScoreText.SetText(curGameResult);
		}
	}

	public void LaterSettlement()
	{
		if (TutorialManager.m_pIns.m_Enable || QinZiLogic.m_pIns.IsInQinZiMode)
		{
			return;
		}

		// The first read defaults to 0, so any non-negative score sets today's best.
		toDayScore = LocalInfoLogic.m_pIns.GetInt("TodayGameScore", 0);

		int curScore = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
		// Read before UpdateSingleStatisticsInfo below, so the comparison uses the previous
		// record.
		int histScore = GameRunningData.m_pIns.SingleStatisticsInfo.Score;
		// A tie counts as today's best; a score of 500 against a stored 500 sets the flag and
		// saves 500 again.
		if (curScore >= toDayScore)
		{
			toDayBestScore = true;
			LocalInfoLogic.m_pIns.SetInt("TodayGameScore", curScore);
		}
		else
		{
			toDayBestScore = false;
		}
		GameRunningData.m_pIns.UpdateSingleStatisticsInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
		if (curScore > histScore && !QinZiLogic.m_pIns.IsInQinZiMode)
		{
			newHisRecord = true;
			text_highRecord.SetText("历史最高分" + (curScore));
			pic_theResults.atlas = AtlasATutiral;
			pic_theResults.width = 212;
			pic_theResults.height = 102;
			pic_theResults.spriteName = "Text_The highest";

			RankPanelLogic.m_pIns.UpdatePlayerScore();
			//更新用户的最优角色
			RankLogic.m_pIns.BestRole = GameRunningData.m_pIns.CurHeroType;


		}

		if (firstPlayGame && !QinZiLogic.m_pIns.IsInQinZiMode)
		{
			text_highRecord.SetText("历史最高分" + (curScore));
		}
	}

	#endregion

	#region 分享事件
	HighScoreShareTip highScoreShareTipObj
	{
		get
		{
			if (null == _highScoreShareTipObj)
			{
				_highScoreShareTipObj = PopPackageLogic.m_pIns.RegistTip<HighScoreShareTip>("HighScoreShareTip");
				_highScoreShareTipObj.Hide();
			}
			return _highScoreShareTipObj;
		}
	}

	ShareSuccessAwardTip shareSuccessAwardTipObj
	{
		get
		{
			if (null == _shareSuccessAwardTipObj)
			{
				_shareSuccessAwardTipObj = PopPackageLogic.m_pIns.RegistTip<ShareSuccessAwardTip>("ShareAwardSuccessTip");
			}
			return _shareSuccessAwardTipObj;
		}
	}

	public void ShareCodeInit(string _shareCode)
	{
		// Int32.Parse throws on text that is not a number or is out of range.
		shareCode = Int32.Parse(_shareCode);
	}

	public void InitShareState(bool state)
	{
		if (state)
		{
			SharaBtnObj.SetActive(true);
		}
		else
		{
			SharaBtnObj.SetActive(false);
			ShareAwardTipObj.SetActive(false);
		}
	}

	/// <summary>
	/// 如果有分享，则将分享界面隐藏并且返回真
	/// </summary>
	public bool HideHighScoreShareTip()
	{
		// The first access creates the tip and hides it, so that call returns false.
		if (highScoreShareTipObj.gameObject.activeSelf)
		{
			highScoreShareTipObj.Hide();
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// 显示最高记录分享
	/// </summary>
	public void ShareHighScorePanelShow()
	{
		highScoreShareTipObj.ShareHighScorePanelShow(GameRunningData.m_pIns.CurHeroType, RoleRunLogic.m_pIns.CurStatisticsInfo.Score, shareCode, QinZiLogic.m_pIns.IsInQinZiMode, newHisRecord, toDayBestScore);
	}

	/// <summary>
	/// 初始化分享奖励提示
	/// </summary>
	public void ShareAwardTipsInit()
	{
		shareSuccessAwardTipObj.Show(false);
		// The share reward hint shows only while the stored "TodayShareAwardGet" flag is 0.
		int _awardGet = LocalInfoLogic.m_pIns.GetInt("TodayShareAwardGet", 0);

		if (_awardGet == 0)
		{
			ShareAwardTipObj.SetActive(true);
		}
		else
		{
			ShareAwardTipObj.SetActive(false);
		}
	}


	#endregion


	#region 结算加成部分
	/// <summary>
	/// 隐藏加成显示部分
	/// </summary>
	public void HidBuffObj()
	{
		// Hides every bonus element, including the two that DisableSomeObj leaves.
		CoinBuffObj.SetActive(false);
		ScoreBuffObj.SetActive(false);

		RoleMaxBuffObj.SetActive(false);
		ActivityAwardBuffObj.SetActive(false);

		AnimaObj1.SetActive(false);
		AnimaObj2.SetActive(false);

		ScoreEffectAnim.gameObject.SetActive(false);
	}

	public void SetTotalScore(int _total)
	{
		totalScore = _total;
	}

	/// <summary>
	/// 设置各统计的加成数值
	/// </summary>
	public void SetEachScoreBuffValue(float _tSScore, float _tProScoreBuff, float _tLScore, float _tMBScore)
	{
		// The slot order matches BuffAnim and the arrays Update walks through.
		scoreBuffPreNumber[0] = _tSScore;
		scoreBuffPreNumber[1] = _tProScoreBuff;
		scoreBuffPreNumber[2] = _tLScore;
		scoreBuffPreNumber[3] = _tMBScore;
	}

	public void SetEachCoinBuffValue(float _tSCoin, float _tProCoinBuff, float _tLCoin, float _tMBCoin)
	{
		coinBuffPreNumber[0] = _tSCoin;
		coinBuffPreNumber[1] = _tProCoinBuff;
		coinBuffPreNumber[2] = _tLCoin;
		coinBuffPreNumber[3] = _tMBCoin;
	}

	public void ShowSpecialEffect()
	{
		// Starts both sequences and locks the panel. playNumber is reset only by
		// StopSpecialEffect.
		startShowEffect = true;
		startPlayBuffAnim = true;
		CouldExitFinishPanel = false;
		HidePackage();
	}

	Vector3 firstPos = new Vector3(-0.2F, 0.7F, -0.5F);
	Vector3 secondPos = new Vector3(0.2F, 0.7F, -0.5F);
	/// <summary>
	/// Delay before the next effect. It starts at 0.4 and is then set to 0.7 and 0.3; nothing
	/// resets it, so later settlements start after 0.3.
	/// </summary>
	private float nextPlayTime = 0.4F;
	private void playSpecialEffect()
	{
		effectTimer += Time.deltaTime;
		if (effectTimer > nextPlayTime)
		{
			if (eff != null)
			{
				// Only one effect exists at a time. Each is destroyed by the next spawn or after
				// one second, whichever comes first.
				GameObject.Destroy(eff);
			}
			if (playNumber == 0)
			{
				eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE);
				eff.transform.position = transform.position + new Vector3(0, 0.53F, -3F);
				nextPlayTime = 0.7F;
			}
			else if (playNumber == 1)
			{
				eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE_SMALL);
				eff.transform.position = transform.position + firstPos;
				nextPlayTime = 0.3F;
			}
			else if (playNumber == 2)
			{
				eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE_SMALL);
				eff.transform.position = transform.position + secondPos;
			}
			eff.transform.eulerAngles = new Vector3(-90, 0, 0);
			playNumber++;
			GameObject.Destroy(eff, 1F);
			effectTimer = 0F;
		}
	}

	/// <summary>
	/// Resets playNumber so the next settlement replays all three effects. The bonus tally is not
	/// stopped.
	/// </summary>
	public void StopSpecialEffect()
	{
		startShowEffect = false;
		playNumber = 0;
	}
	#endregion

	public void ForceIntoUpgrade()
	{
		// Sets the flag that blocks other buttons until Invoke_UpgradeRole consumes it, and forces
		// a click on the upgrade button's position.
		IsForceIntoUpgrade = true;
		TutorialDialogManager.m_pIns.ForceClick(new Vector3(-93, 381, 0), "FingerAnim");
	}
	public void ForceRestart()
	{
		// Sets the flag that Invoke_RestartGame clears, and forces a click on the restart
		// position.
		IsForceRestart = true;
		TutorialDialogManager.m_pIns.ForceClick(new Vector3(-149, 968, 0), "FingerAnim");
	}

	#region 勤子赛继续
	public void Invoke_QinZiContinue()
	{
		// No lock check here. The grade is recorded before deciding between the second game and
		// the final result.
		StopSpecialEffect();
		//重置MainPanel中道具相关的显示
		MainPanelLogic.m_pIns.surplusNumberInit();
		SoundController.m_pIns.PlaySoundByName("Button");
		DisableSomeObj();
		QinZiLogic.m_pIns.RecordGrades();
		if (!QinZiLogic.m_pIns.QinZiHaveFinishTwoGame())
		{
			QinZiLogic.m_pIns.StartSecondGame();
			UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
			UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);
		}
		else
		{
			UILogic.m_pIns.BringIn(PANEL_NAME.QINZIRESULT_PANEL);
			QinZiLogic.m_pIns.GetFinallyResult();
		}


	}
	#endregion

	///*********分享成功后回调函数***********
	public void OnSharedCallback(string _result)
	{
		Debug.LogError("shareCallBack......." + _result);
		// Only a result starting with "SUCCESS" counts. The 2-gem reward is given while the stored
		// flag is 0, and the flag is then set to 1.
		if (_result.StartsWith("SUCCESS"))
		{
			CollectInfoManager.instance.ShareSuccess();

			Debug.LogError("OnSharedCallback:直接分享成功");
			int _awardGet = LocalInfoLogic.m_pIns.GetInt("TodayShareAwardGet", 0);

			if (_awardGet == 0)
			{
				shareSuccessAwardTipObj.Show(true);
				highScoreShareTipObj.Hide();
				GameRunningData.m_pIns.UpdateGem(2);
				ShareAwardTipObj.SetActive(false);
				LocalInfoLogic.m_pIns.SetInt("TodayShareAwardGet", 1);
			}
			else
			{
				highScoreShareTipObj.Hide();
			}
		}
		else
		{
			Debug.LogError("OnSharedCallback:直接分享失败");
		}
	}

	#region 进入排行榜
	/// <summary>
	/// 进入排行榜
	/// </summary>
	public void Invoke_EnterRank()
	{
		// The tutorial check comes first, so a press during the tutorial does not speed up the
		// tally.
		if (TutorialManager.m_pIns.m_Enable)
		{
			return;
		}
		if (!CouldExitFinishPanel)
		{
			nextPlayTimer = 0F;
			return;
		}
		if (IsForceIntoUpgrade || IsForceRestart)
		{
			return;
		}
		StopSpecialEffect();
		//进入排行榜
		UILogic.m_pIns.BringIn(PANEL_NAME.RANK_PANEL);
		RankPanelLogic.m_pIns.EnterRankPanel(true);

		SoundController.m_pIns.PlaySoundByName("Button");
	}

	#endregion

	#region 结算礼包弹出处理
	//显示礼包
	public void ShowPackageAnim()
	{
		PackageAnim.gameObject.SetActive(true);
		PackageAnim.Play("JiesuanBox_Anim");
		// The second clip is started by name one second after the first.
		Invoke("playBoxAnim", 1f);
	}
	private void playBoxAnim()
	{
		PackageAnim.Play("JiesuanBox_Anim1");
	}
	/// <summary>
	/// 隐藏结算礼包
	/// </summary>
	public void HidePackage()
	{
		PackageAnim.gameObject.SetActive(false);
	}
	#endregion

	#region 升级相关
	[SerializeField]
	UILabel couldUpgradeNumTxt;

	void OnEnable()
	{
		// Subscribed only while the panel is enabled; OnDisable removes the same handler.
		Singleton<PowerupLogic>.Instance.OnCouldUpgradeNumChangeEvent += onCouldUpgradeNumChangeHandler;
	}

	void OnDisable()
	{
		Singleton<PowerupLogic>.Instance.OnCouldUpgradeNumChangeEvent -= onCouldUpgradeNumChangeHandler;
	}

	void onCouldUpgradeNumChangeHandler(int _num)
	{
		// A count of 0 hides the upgrade badge; any other value is shown.
		if (_num == 0)
		{
			couldUpgradeNumTxt.gameObject.SetActive(false);
		}
		else
		{
			couldUpgradeNumTxt.gameObject.SetActive(true);
			couldUpgradeNumTxt.SetText(_num);
		}
	}

	#endregion

	#region 结算界面弹出礼包
	public void Invoke_FinishPanelClickPackage()
	{
		PopPackageLogic.m_pIns.FinishPanelClickPackage();
	}

	#endregion

	public void Invoke_Return()
	{
		UILogic.m_pIns.BringLastPanelIn();
	}


	/// <summary>
	/// 截屏分享
	/// </summary>
	public void Invoke_Share()
	{
		GameUIController.m_pIns._invoke_Share();
	}

}
