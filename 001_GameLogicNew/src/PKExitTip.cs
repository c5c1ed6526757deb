/*
 * PK exit confirmation outside a match. Show(true) plays the tween forward, and OK and NO go to
 * the PKEntrancePanelLogic set by Init, which must run before the buttons are used.
 */
using UnityEngine;

public class PKExitTip : MonoBehaviour
{
    public TweenScale PExitTween;
    private PKEntrancePanelLogic pkEntrancePanelLogic;

    public void Init(PKEntrancePanelLogic _pkEntrancePanelLogic)
    {
        pkEntrancePanelLogic = _pkEntrancePanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);

        if (_state == true)
        {
            PExitTween.PlayForward();
        }
    }

    public void Invoke_ExitPKPopOK()
    {
        pkEntrancePanelLogic.Invoke_ExitPKPopOK();
    }

    public void Invoke_ExitPKPopNO()
    {
        pkEntrancePanelLogic.Invoke_ExitPKPopNO();
    }
}
