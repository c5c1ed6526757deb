using UnityEngine;
using System;

/// <summary>
/// The limited-time activity countdown: before an activity it counts down to the start, during
/// one to the end, and hides when there is none.
/// </summary>
public class TimeLimitView : MonoBehaviour
{
    public static TimeLimitView instance = null;

    public GameObject CountDownObj;
    public UILabel CountDownTitleTxt;
    public UILabel CountDownTxt;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// _inActivity: the activity is running, so _countDown is the time to its end.
    /// </summary>
    public void DisPlayActivityCountDown(TimeSpan _countDown, bool _inActivity)
    {
        CountDownObj.SetActive(true);
        CountDownTitleTxt.SetText(_inActivity ? "距活动结束" : "距活动开始");
        CountDownTxt.SetText(string.Format("{0:D2}:{1:D2}:{2:D2}", (int)_countDown.TotalHours, _countDown.Minutes, _countDown.Seconds));
    }

    public void ActivityOver()
    {
        CountDownObj.SetActive(false);
    }
}
