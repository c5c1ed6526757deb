using UnityEngine;

//显示排行榜弹窗
public class ShowRankPanelTip : MonoBehaviour {

    public void Invoke_ShowRankYes()
    {
		// The consent key includes the user id, so the choice is stored per user. The current best
		// rank is saved next to it.
		LocalInfoLogic.m_pIns.SetInt("canShowRankPanel"+QBLogic.QB_UserID, 1);
        RankPanelLogic.m_pIns.m_bIsShowRankPanel = true; 
        LocalInfoLogic.m_pIns.SetInt("BestRank", RankLogic.m_pIns.BestRank);
        // From the character panel or no panel, the rank panel is brought in and PushPanel is also
        // called with CHARACTER_PANEL. From any other panel it is only brought in.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL || UILogic.m_pIns.CurPanelName == PANEL_NAME.NULL_PANEL)
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.RANK_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        }
        else
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.RANK_PANEL);
        }
        RankPanelLogic.m_pIns.EnterRankPanel(true);
		SoundController.m_pIns.PlaySoundByName ("Button");
        gameObject.SetActive(false);
    }

    public void Invoke_ShowRankNo()
    {
        RankPanelLogic.m_pIns.EnterRankReset();
        gameObject.SetActive(false);
        RankPanelLogic.m_pIns.m_bIsShowRankPanel = false;
		SoundController.m_pIns.PlaySoundByName ("Button");
        // Declining from the finish panel also brings the previous panel back.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.FINISH_PANEL)
        {
            UILogic.m_pIns.BringLastPanelIn();
        }
    }
}
