/*
 * Asks whether to continue a saved PK tournament. It writes the saved round into a label, opens
 * with a tween, and forwards continue or give-up to the PKEntrancePanelLogic given to Init.
 */
using UnityEngine;

public class PKArchiveTip : MonoBehaviour
{
    public TweenScale PKArchivePopTween;
    public UILabel ArchiveTxt;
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
            PKArchivePopTween.PlayForward();
        }
    }

    /// <summary>
    /// The saved turn maps to a Chinese numeral counting down: turn 1 gives 四 and turn 4 gives 一.
    /// Any other value leaves the numeral empty in the message.
    /// </summary>
    public void ShowArchivePop(int _turn)
    {
        string _turnLeft = string.Empty;

        switch(_turn)
        {
            case 1:_turnLeft = "四";break;
            case 2:_turnLeft = "三";break;
            case 3:_turnLeft = "二";break;
            case 4:_turnLeft = "一";break;
        }

        ArchiveTxt.SetText("（已保存的锦标赛进度：第" + _turnLeft + "轮）");

        Show(true);
    }

    public void Invoke_ArchivePopContinue()
    {
        pkEntrancePanelLogic.Invoke_ArchivePopContinue();
    }

    public void Invoke_ArchivePopGiveUp()
    {
        pkEntrancePanelLogic.Invoke_ArchivePopGiveUp();
    }
}
