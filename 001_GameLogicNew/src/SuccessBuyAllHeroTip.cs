/*
 * Popup shown after all heroes are bought: Show toggles it, and closing forwards to the
 * PopPackageLogic stored by Init.
 */
using UnityEngine;

//成功购买全部角色后展示
public class SuccessBuyAllHeroTip : MonoBehaviour {

    PopPackageLogic popPackageLogic;

    // 默认的初始化函数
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

    public void Invoke_CloseSuccessBuyAllHeroPop()
    {
        popPackageLogic.Invoke_CloseSuccessBuyAllHeroPop();
    }
}
