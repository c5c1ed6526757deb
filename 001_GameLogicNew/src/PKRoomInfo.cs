/*
 * Runs one PK mode's room button. Init fills the name, description and fee from PKLogic's model
 * info and shows the lock. Entering needs the mode unlocked and the fee affordable; the fee is
 * then spent before SetPKData loads or starts the tournament and fills the tree panel.
 * CloseThisModel resets the opponent and running info when the mode's tournament ends.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// PK入口界面上的一个房间（一个PK模式）：名称、说明、报名费和是否解锁；
/// 进入房间开始（或继续存档里的）锦标赛
/// </summary>
public class PKRoomInfo : MonoBehaviour
{
    // 主界面上的主题图标，由 PKEntrancePanelLogic 传入
    public UISprite ThemeIcon;
    public UILabel NameTxt;
    public UILabel DescTxt;
    public UISprite FeeIcon;
    public UILabel FeeTxt;
    public GameObject LockObj;

    private int modelID;

    public void Init(int _modelID)
    {
        modelID = _modelID;
        PKModel model = PKLogic.m_pIns.GetModelInfo(modelID);
        NameTxt.SetText(model.Name);
        DescTxt.SetText(model.Desc);
        FeeIcon.spriteName = IconTool.GetIconName(model.EntryFee.CurrencyType);
        FeeTxt.SetText(model.EntryFee.CurrencyValue.ToString());
        LockObj.SetActive(!isUnLock());
    }

    /// <summary>
    /// 第一个模式一开始就解锁，其余的在前一个模式夺冠后解锁
    /// </summary>
    private bool isUnLock()
    {
        // The unlock flag is stored per mode, e.g. model 2 reads "PKModelUnLock2"; model 1 needs
        // no flag.
        return modelID == 1 || LocalInfoLogic.m_pIns.GetInt("PKModelUnLock" + modelID, 0) == 1;
    }

    public void UnLock()
    {
        LocalInfoLogic.m_pIns.SetInt("PKModelUnLock" + modelID, 1);
        LockObj.SetActive(false);
    }

    /// <summary>
    /// 房间按钮：付报名费后进入赛程树
    /// </summary>
    public void Invoke_EnterRoom()
    {
        CurrencyTypeValuePair fee = PKLogic.m_pIns.GetModelInfo(modelID).EntryFee;
        // A locked room or a short balance only plays the click sound, and nothing is spent.
        if (!isUnLock() || !GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(fee))
        {
            SoundController.m_pIns.PlaySoundByName("Button");
            return;
        }
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(fee);
        UILogic.m_pIns.RegistPanel(PANEL_NAME.PKTREEVIEWPANEL, "PKTreeViewPanel");
        SetPKData();
        UILogic.m_pIns.BringIn(PANEL_NAME.PKTREEVIEWPANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKENTERANCEPANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// 没有比赛记录时在本模式新开一届（随机主题，从第一轮 GetTurnCount 开始），否则继续存档；
    /// 存档里最近一轮已经赢了就停在下一轮。然后进入PK模式并刷新赛程树
    /// </summary>
    public void SetPKData()
    {
        PKProgressInfo progressInfo = PKLogic.m_pIns.PKProgressInfoObj;
        IDictionary<int, PKHistoryItem> historyMap = PKLogic.m_pIns.PKHistoryInfo.HistoryMap;
        // An empty history means a new tournament; otherwise the saved progress info is used as
        // is.
        if (historyMap.Count == 0)
        {
            progressInfo.CurModelID = modelID;
            progressInfo.CurThemeID = PKLogic.m_pIns.RndThemeID(modelID);
            // Rounds count down, so a new tournament starts at the highest turn number.
            progressInfo.CurTurnID = PKLogic.m_pIns.NPCConfigInfo.GetTurnCount();
        }
        PKRunningLogic.m_pIns.Init(progressInfo);
        // If the latest turn is already won, the next round is the one below it; with 3 turns,
        // winning turn 3 leaves TurnID at 2.
        if (historyMap.Count > 0 && historyMap[PKRunningLogic.m_pIns.TurnID].Success)
        {
            PKRunningLogic.m_pIns.TurnID--;
        }
        // The sprite name follows the theme, e.g. theme 2 gives "Icon_PKTheme2".
        ThemeIcon.spriteName = "Icon_PKTheme" + PKRunningLogic.m_pIns.ThemeID;
        PKLogic.m_pIns.NPCReset(true);
        PKTreeViewPanelLogic.m_pIns.Init(false);
    }

    /// <summary>
    /// 本模式的锦标赛结束（夺冠或放弃）：对手离场，运行信息清空
    /// </summary>
    public void CloseThisModel()
    {
        PKLogic.m_pIns.NPCReset(false);
        // A fresh PKProgressInfo replaces the mode, theme and turn with its defaults.
        PKRunningLogic.m_pIns.Init(new PKProgressInfo());
    }
}
