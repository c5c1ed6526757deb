/*
 * Daily month-package reward popup. ConfigCurMonthPackage writes four counters into labels,
 * Show(true) opens the popup and replays its tween, and the close button is forwarded to the
 * PopPackageLogic given to Init.
 */
using UnityEngine;

public class MonthPackageTodayTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;
    [SerializeField]
    private TweenScale monthPackageTween;

    public UILabel text_hadGetMonthPackageDays;
    public UILabel text_remainderDays;
    public UILabel text_remainderCandys;
    public UILabel text_remainderCoins;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);

        if (_state == true)
        {
            monthPackageTween.ResetToBeginning();
            monthPackageTween.PlayForward();
        }
    }

    /// <summary>
    /// The labels can be filled while the popup is hidden. Show(true) only replays the tween and
    /// does not touch the values.
    /// </summary>
    public void ConfigCurMonthPackage(int _hadGetMonthPackageDays, int _remainderDays
        , int _remainderCandys, int _remainderCoins)
    {
        text_hadGetMonthPackageDays.SetText(_hadGetMonthPackageDays);
        text_remainderDays.SetText(_remainderDays);
        text_remainderCandys.SetText(_remainderCandys);
        text_remainderCoins.SetText(_remainderCoins);
    }

    /// <summary>
    /// Closing is left entirely to PopPackageLogic; this method does not deactivate the object
    /// itself.
    /// </summary>
    public void Invoke_CloseMonthPackageToday()
    {
        popPackageLogic.Invoke_CloseMonthPackageToday();
    }
}
