/*
 * Exit-confirmation popup that only toggles its own visibility; Init must supply the
 * InitPanelLogic before either button is pressed, because Yes and No are passed straight to it.
 */
using UnityEngine;

public class GameExitTip : MonoBehaviour
{
    private InitPanelLogic initPanelLogic;

    public void Init(InitPanelLogic _initPanelLogic)
    {
        initPanelLogic = _initPanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_ExitGameTipYes()
    {
        initPanelLogic.Invoke_ExitGameTipYes();
    }

    public void Invoke_ExitGameTipNo()
    {
        initPanelLogic.Invoke_ExitGameTipNo();
    }
}
