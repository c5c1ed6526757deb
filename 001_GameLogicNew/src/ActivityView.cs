/*
 * Turns ActivityLogic's timing callbacks into TimeLimitView actions and keeps
 * GameRunningData.m_bIsActivityAwared in step. The flag is set while an activity runs or is about
 * to end, and cleared when it finishes.
 */
using UnityEngine;

public class ActivityView : MonoBehaviour ,IActivityView{
	public static ActivityView m_pIns = null;
	void Awake(){
		m_pIns = this;
	}
	
	public void OnActivityPreStart(System.TimeSpan _countDown){
		//计时界面上做动画，同时提前提示活动时间
		TimeLimitView.instance.DisPlayActivityCountDown(_countDown, GameRunningData.m_pIns.m_bIsActivityAwared);
	}
	
	public void OnActivityStart(){
		GameRunningData.m_pIns.m_bIsActivityAwared = true;
	}
	
	public void OnActivityPreFinish(System.TimeSpan _countDown){
		//计时界面上做动画，同时提前提示活动结束
		TimeLimitView.instance.DisPlayActivityCountDown(_countDown, GameRunningData.m_pIns.m_bIsActivityAwared);
		// The countdown call above still receives the flag's previous value; the true value is
		// only seen from the next call.
		GameRunningData.m_pIns.m_bIsActivityAwared = true;
	}
	
	public void OnActivityFinish(){
		TimeLimitView.instance.ActivityOver();
		GameRunningData.m_pIns.m_bIsActivityAwared = false;
	}
	
	public void OnActivityChangeEvent (string _content,System.DateTime _startTime,System.DateTime _finishTime){
		
	}
}
