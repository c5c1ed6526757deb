/*
 * Pause panel: showing it stops the running countdown. The back button reverses the panel's scale
 * tween, returns to the main panel and restarts the countdown.
 */
using UnityEngine;

/// <summary>
/// 暂停面板
/// </summary>
public class PausePanelLogic : MonoBehaviour {
	
	public static PausePanelLogic m_pIns = null;													//单例

	void Awake() {
		m_pIns = this;
	}


	/// <summary>
	/// 启用时发生,停止倒计时
	/// </summary>
	void OnEnable() {
		// Skipped when no countdown instance has been set.
		if (CountDownLogic.m_pIns != null)
		{
			CountDownLogic.m_pIns.CountDownEnd();
		}
			
	}

	/// <summary>
	/// 回到游戏
	/// </summary>
	public void Invoke_BackToGame() {
		GetComponentInChildren<TweenScale>().PlayReverse();

		UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
		CountDownLogic.m_pIns.CountDownStart();
		UILogic.m_pIns.PushPanel(PANEL_NAME.PAUSE_PANEL);
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	/// <summary>
	/// 返回(主界面)
	/// </summary>
	public void Invoke_Return() {
		UILogic.m_pIns.BringLastPanelIn();
	}


}
