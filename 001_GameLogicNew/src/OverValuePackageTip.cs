/*
 * Over-value package popup, built like the free-package popup. Init hooks the tween's finish event
 * to PopPackageLogic.CallBack_RefreshUI, and ShowPackageGet swaps the two package states. Closing
 * goes through PopPackageLogic, while buying goes through PayManager with a click sound.
 */
using UnityEngine;

public class OverValuePackageTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;
    [SerializeField]
    private TweenScale overValuePackageTween;

    public GameObject[] OverValuePackageGet;

    /// <summary>
    /// EventDelegate.Set replaces earlier callbacks, so repeated Init calls leave one refresh
    /// handler.
    /// </summary>
    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;

        // 规避大众的无线循环发送菊花的方式(因为UITween本来就是支持委托,这才是正确的使用方式)
        EventDelegate.Set(overValuePackageTween.onFinished, () =>
        {
            popPackageLogic.CallBack_RefreshUI(this.gameObject);
        });
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);

        // 如果是要打开,则播放信息(防止动画的播放没有反应,自己急的在一个劲的按)
        if (_state == true)
        {
            overValuePackageTween.ResetToBeginning();
            overValuePackageTween.PlayForward();
        }
    }

    /// <summary>
    /// True shows element 0 and hides element 1, and false does the reverse; the array needs two
    /// entries.
    /// </summary>
    public void ShowPackageGet(bool _state)
    {
        OverValuePackageGet[0].SetActive(_state);
        OverValuePackageGet[1].SetActive(!_state);
    }

    public void Invoke_CloseOverValuePackage()
    {
        popPackageLogic.Invoke_CloseOverValuePackage();
    }

    public void Invoke_BuyOverValuePackage()
    {
		PayManager.m_pIns.Invoke_BuyOverValuePackage();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
