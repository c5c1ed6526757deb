/*
 * Month-package purchase popup. Show(true) replays its tween, and the buy and close buttons are
 * forwarded to the PopPackageLogic given to Init.
 */
using UnityEngine;

public class MonthPackageTip : MonoBehaviour
{
    [SerializeField]
    private TweenScale MonthTween;

    private PopPackageLogic popPackageLogic;

    /// <summary>
    /// Must run before either button is pressed, because both forward to this reference.
    /// </summary>
    public void Init(PopPackageLogic _PopPackageLogic)
    {
        popPackageLogic = _PopPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);

        if (_state == true)
        {
            MonthTween.ResetToBeginning();
            MonthTween.PlayForward();
        }
    }

    public void Invoke_BuyMonthPackageBtn()
    {
        popPackageLogic.Invoke_BuyMonthPackageBtn();
    }

    public void Invoke_CloseMonthPackage()
    {
        popPackageLogic.Invoke_CloseMonthPackage();
    }
}
