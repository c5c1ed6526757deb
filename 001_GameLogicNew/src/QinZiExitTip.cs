using UnityEngine;

/// <summary>
/// Exit confirmation for QinZi mode; both answers are handled by QinZiPanelLogic.
/// </summary>
public class QinZiExitTip : MonoBehaviour
{
	public TweenScale QinZiExitTween;
	private QinZiPanelLogic qinZiPanelLogic;
	
	/// <summary>初始化
	/// </summary>
	/// <param name="_qinZiPanelLogic">亲子入口界面逻辑.</param>
	public void Init(QinZiPanelLogic _qinZiPanelLogic)
	{
		qinZiPanelLogic = _qinZiPanelLogic;
	}
	
	/// <summary>显示或隐藏
	/// </summary>
	/// <param name="_state">If set to<c>true</c> _state.</param>
	public void Show(bool _state)
	{
		gameObject.SetActive(_state);
		
		if (_state == true)
		{
			// Not rewound, so reopening after the first finish plays no animation.
			QinZiExitTween.PlayForward();
		}
	}
	/// <summary>选择退出按钮（是）
	/// </summary>
	public void Invoke_QinZiExitYes()
	{
		qinZiPanelLogic.Invoke_QinZiExitYes();
	}
	/// <summary>选择取消按钮（否）
	/// </summary>
	public void InvokeQinZiExitNo()
	{
		qinZiPanelLogic.InvokeQinZiExitNo();
	}
}
