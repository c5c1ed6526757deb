/*
 * Super package popup. Init binds the tween's finish event to PopPackageLogic.CallBack_RefreshUI,
 * and Show(true) replays that tween. ShowPackageGet switches between two views, closing forwards
 * to PopPackageLogic, and buying goes to PayManager.
 */
using UnityEngine;

public class SuperPackageTip : MonoBehaviour {

    PopPackageLogic popPackageLogic;

    [SerializeField]
    TweenScale superPackageTween;

    //超级礼包已购买变灰
    public GameObject[] SuperPackageGet;

    //默认的初始化函数
    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        //订阅缓动结束事件
        EventDelegate.Set(superPackageTween.onFinished, delegate () {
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
            superPackageTween.ResetToBeginning();
            superPackageTween.PlayForward();
        }
    }

    /// <summary>
    /// true activates element 0 and hides element 1, and false does the reverse, so exactly one
    /// view shows.
    /// </summary>
    public void ShowPackageGet(bool _state)
    {
        SuperPackageGet[0].SetActive(_state);
        SuperPackageGet[1].SetActive(!_state);
    }

    public void Invoke_CloseSuperPackage()
    {
        popPackageLogic.Invoke_CloseSuperPackage();
    }

    public void Invoke_BuySuperPackage()
    {
        PayManager.m_pIns.Invoke_BuySuperPackage();
    }
}
