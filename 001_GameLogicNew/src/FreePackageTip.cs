/*
 * Shows the free-package popup and relays its buttons to PopPackageLogic and PayManager. Init
 * stores the owner and hooks the scale tween's finish event to PopPackageLogic.CallBack_RefreshUI.
 * As a result, every replay of the tween from Show(true) or GetFreePackage ends with the owner
 * refreshing this popup. ShowPackageGet switches between the two FreePackageGet states.
 */
using UnityEngine;

public class FreePackageTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;

    [SerializeField]
    private TweenScale freeTween;

    public GameObject[] FreePackageGet;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;

        // 规避大众的无线循环发送菊花的方式(因为UITween本来就是支持委托,这才是正确的使用方式)
        EventDelegate.Set(freeTween.onFinished, () =>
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
            freeTween.ResetToBeginning();
            freeTween.PlayForward();
        }
    }

    public void Invoke_CloseFreePackage()
    {
        popPackageLogic.Invoke_CloseFreePackage();
    }

	public void Invoke_BuyFreePackage()
	{
		PayManager.m_pIns.Invoke_BuyFreePackage();
	}

    /// <summary>
    /// This hides element 0 and shows element 1, then replays the same tween. The finish callback
    /// registered in Init therefore fires again after a claim.
    /// </summary>
    public void GetFreePackage()
    {
        ShowPackageGet(false);
        freeTween.ResetToBeginning();
        freeTween.PlayForward();
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    /// <summary>
    /// True shows element 0 and hides element 1, and false does the reverse. The array needs at
    /// least two entries.
    /// </summary>
    public void ShowPackageGet(bool _state)
    {
        FreePackageGet[0].SetActive(_state);
        FreePackageGet[1].SetActive(!_state);
    }
}
