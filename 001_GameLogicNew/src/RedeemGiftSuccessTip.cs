/*
 * Success popup after a redemption. Init stores PopPackageLogic and binds the scale tween's finish
 * event to CallBack_RefreshUI with this object. Show(true) restarts the tween from the beginning,
 * so the callback runs again each time the popup is shown.
 */
using UnityEngine;

public class RedeemGiftSuccessTip : MonoBehaviour {

    PopPackageLogic popPackageLogic;

    [SerializeField]
    TweenScale redeemSuccessTween;

    //默认的初始化函数
    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        //订阅缓动结束事件
        EventDelegate.Set(redeemSuccessTween.onFinished, delegate (){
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
            redeemSuccessTween.ResetToBeginning();
            redeemSuccessTween.PlayForward();
        }
    }

    public void Invoke_CloseRedeemFailedPanel()
    {
        popPackageLogic.Invoke_CloseRedeemFailedPanel();
    }
}
