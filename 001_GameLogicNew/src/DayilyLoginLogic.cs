using System;

/// <summary>
/// 每日登录: the daily log is shown on the first entry of each day (the date is saved under
/// "DailyLogDate"), which also starts the day's counters again.
/// </summary>
public class DayilyLoginLogic
{
    private static DayilyLoginLogic _pInstance = null;

    public static DayilyLoginLogic m_pInstance
    {
        get
        {
            if (_pInstance == null)
            {
                _pInstance = new DayilyLoginLogic();
            }
            return _pInstance;
        }
    }

    /// <summary>
    /// True once a day: the first call of a day records the day.
    /// </summary>
    public bool whetherShowDailyLog()
    {
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (LocalInfoLogic.m_pIns.GetString("DailyLogDate", string.Empty).Equals(today))
        {
            return false;
        }
        LocalInfoLogic.m_pIns.SetString("DailyLogDate", today);
        // A new day: the day's best score and share award start again.
        LocalInfoLogic.m_pIns.DeleteKey("TodayGameScore");
        LocalInfoLogic.m_pIns.DeleteKey("TodayShareAwardGet");
        return true;
    }
}
