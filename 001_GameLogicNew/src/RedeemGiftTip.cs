/*
 * Popup for entering a redeem code. Init stores PopPackageLogic and binds the tween's finish event
 * to CallBack_RefreshUI. Show(true) replays the tween from the start, and the submit and close
 * buttons forward to PopPackageLogic.
 */
using UnityEngine;

//兑换奖励弹窗
public class RedeemGiftTip : MonoBehaviour {

    PopPackageLogic popPackageLogic;

    [SerializeField]
    TweenScale redeemGiftTween;

    // 默认的初始化函数
    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        //订阅缓动结束事件
        EventDelegate.Set(redeemGiftTween.onFinished, delegate () {
            popPackageLogic.CallBack_RefreshUI(gameObject);
        });
    }

    /// <summary>
    /// 弹窗显示
    /// </summary>
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            redeemGiftTween.ResetToBeginning();
            redeemGiftTween.PlayForward();
        }
    }

    public UIInput CDK;

    public void Invoke_CloseRedeemPanel()
    {
        popPackageLogic.Invoke_CloseRedeemPanel();
    }

    public void Invoke_Submit()
    {
        popPackageLogic.Invoke_Submit();
    }
}
