/*
 * Shows the champion result for the current PK model and settles it. InitShow displays the model's
 * champion icon and up to AwardIcon.Length rewards from PKLogic.GetAward. It then unlocks the next
 * model's room, closes the current one, grants the awards, marks progress finished and clears the
 * history. Restart rebuilds the entrance panel and returns to it.
 */
using System;
using UnityEngine;

public class PKChampingPanel : MonoBehaviour {
    public static PKChampingPanel m_pIns = null;

    public UISprite[] AwardIcon;
    public UILabel[] AwardTxt;
    public UILabel[] AwardName;
    public UISprite ChampingIcon;
    static Vector3 TWOAWARDPOS = new Vector3(-101f, -130f, 0);
    static Vector3 ONEAWARDPOS = new Vector3(0f, -130f, 0);

    void Awake() {
        m_pIns = this;
    }

    public void InitShow() {
        int modelID = PKLogic.m_pIns.PKProgressInfoObj.CurModelID;
        // Each entry is either empty or "type:count", e.g. "<type>:3" gives that ChipType's icon,
        // name and the text "X3"; _viewInfo needs at least AwardIcon.Length entries.
        string[] _viewInfo = PKLogic.m_pIns.GetAward(modelID, 1, true);

        ChampingIcon.spriteName = IconTool.GetChampionIconName(PKLogic.m_pIns.PKProgressInfoObj.CurModelID, "Icon_Kindergarten");

        // The default layout assumes two awards; any empty slot moves the first icon to the
        // centered single-award position.
        AwardIcon[0].transform.localPosition = TWOAWARDPOS;

        for (int i = 0; i < AwardIcon.Length; i++) {
            if (_viewInfo[i] != string.Empty) {
                AwardIcon[i].gameObject.SetActive(true);
                string[] temp = _viewInfo[i].Split(':');
                AwardIcon[i].spriteName = IconTool.GetIconName(temp[0].Convert2EnumType<ChipType>());
                AwardIcon[i].width = (int)getIconSize(IconTool.GetIconName(temp[0])).x;
                AwardIcon[i].height = (int)getIconSize(IconTool.GetIconName(temp[0])).y;

                AwardTxt[i].SetText("X" + temp[1]);
                AwardName[i].SetText((temp[0].Convert2EnumType<ChipType>()).GetDesc());
            } else {
                AwardIcon[i].gameObject.SetActive(false);
                AwardIcon[0].transform.localPosition = ONEAWARDPOS;
            }
        }

        //解锁下一模式
        if (PKEntrancePanelLogic.m_pIns.RoomInfo.Length > modelID) {
            // RoomInfo is indexed by model ID minus one, so RoomInfo[modelID] is the next model
            // and the length check skips unlocking after the last one, while RoomInfo[modelID - 1]
            // below is the current model.
            PKEntrancePanelLogic.m_pIns.RoomInfo[modelID].UnLock();
        }

        PKLogic.m_pIns.AcceptAwards(_viewInfo);
        PKEntrancePanelLogic.m_pIns.RoomInfo[modelID - 1].CloseThisModel();
        PKLogic.m_pIns.PKProgressInfoObj.SetFinish();
        PKLogic.m_pIns.PKHistoryInfo.ClearHistoryRecord();
    }

    public void Restart() {
        PKEntrancePanelLogic.m_pIns.Init();
        UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
        UILogic.m_pIns.ExPanel();
    }

    /// <summary>
    /// Picks the display size by icon name: fragments and unlisted names get 59x62, gold 53x58 and
    /// candy 46x60.
    /// </summary>
    Vector2 getIconSize(string _iconName) {
        if (_iconName.StartsWith("Fragment_"))
            return new Vector2(59f, 62f);
        if (_iconName.Equals("Icon_Gold"))
            return new Vector2(53f, 58f);
        if (_iconName.Equals("Icon_Candy"))
            return new Vector2(46f, 60f);
        return new Vector2(59f, 62f);
    }
}
