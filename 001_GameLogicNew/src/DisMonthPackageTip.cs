/*
 * Monthly-package offer popup. Showing it replays its scale tween from the start, and buying goes
 * to PayManager while the popup stays open. Closing hides it with a button sound.
 */
using UnityEngine;

public class DisMonthPackageTip : MonoBehaviour {

    [SerializeField]
    private TweenScale DisMonthTween;

    public void Invoke_CloseDisMonth()
    {
        this.gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
        if (_state)
        {
            DisMonthTween.ResetToBeginning();
            DisMonthTween.PlayForward();
        }
    }

    public void Invoke_BuyDisMonth()
    {
        PayManager.m_pIns.Invoke_BuyDisMonth();
    }
}
