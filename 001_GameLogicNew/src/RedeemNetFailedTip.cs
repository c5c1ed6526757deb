/*
 * Popup for a redemption network failure: Show toggles it, and closing forwards to the
 * PopPackageLogic stored by Init.
 */
using UnityEngine;

public class RedeemNetFailedTip : MonoBehaviour {

    PopPackageLogic popPackageLogic;
    //默认的初始化函数
    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    /// <summary>
    /// 弹窗显示
    /// </summary>
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseRedeemFailedPanel()
    {
        popPackageLogic.Invoke_CloseRedeemFailedPanel();
    }
}
