using UnityEngine;
using System;

/// <summary>
/// 每日登录: shows today's login award, a role chip of BHFather ("每日登陆获得角色碎片"), which can
/// be taken once a day (the day is saved under "DailyAwardDate"). The options' credit button opens
/// it too; an award already taken today shows as taken there.
/// </summary>
public class DailyLogPanel : MonoBehaviour
{
    public static DailyLogPanel m_pIns = null;

    public UILabel DateTxt;
    public UISprite AwardIcon;
    public UILabel AwardTxt;
    public GameObject AcceptBtn;
    public GameObject AcceptedObj;

    const ChipType dailyAwardType = ChipType.FatherChip;
    const int dailyAwardCount = 1;

    void Awake()
    {
        m_pIns = this;
    }

    string today
    {
        get { return DateTime.Now.ToString("yyyy-MM-dd"); }
    }

    bool awardAccepted
    {
        get { return LocalInfoLogic.m_pIns.GetString("DailyAwardDate", string.Empty).Equals(today); }
    }

    public void ShowDailyLog()
    {
        DateTxt.SetText(today);
        AwardIcon.spriteName = IconTool.GetIconName(dailyAwardType);
        AwardTxt.SetText(dailyAwardType.GetDesc() + " X" + dailyAwardCount);
        AcceptBtn.SetActive(!awardAccepted);
        AcceptedObj.SetActive(awardAccepted);
    }

    public void Invoke_AcceptDailyAward()
    {
        if (awardAccepted)
            return;
        // The day is saved before the award is given, so a second tap cannot take it twice.
        LocalInfoLogic.m_pIns.SetString("DailyAwardDate", today);
        GameRunningData.m_pIns.AcceptReward(dailyAwardType, dailyAwardCount);
        SoundController.m_pIns.PlaySoundByName("GetProp");
        ShowDailyLog();
    }

    public void Invoke_CloseDailyLog()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
