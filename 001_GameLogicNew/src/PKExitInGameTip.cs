/*
 * In-game PK exit confirmation. Show(true) plays the tween without rewinding it, and OK and NO are
 * forwarded to the PKEntrancePanelLogic, which must be given to Init first.
 */
using UnityEngine;

public class PKExitInGameTip : MonoBehaviour
{
    public TweenScale PExitInGameTween;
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
            PExitInGameTween.PlayForward();
        }
    }

    public void Invoke_ExitInGamePopOK()
    {
        pkEntrancePanelLogic.Invoke_ExitInGamePopOK();
    }

    public void Invoke_ExitInGamePopNO()
    {
        pkEntrancePanelLogic.Invoke_ExitInGamePopNO();
    }
}
