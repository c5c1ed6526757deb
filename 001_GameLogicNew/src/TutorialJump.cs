using UnityEngine;

/// <summary>
/// 跳跃教学: the first warning of a block ahead stops the game until the player jumps (the
/// runner takes the jump and goes on); until then the runner can neither change lane nor attack.
/// </summary>
public class TutorialJump : TutorialBase
{
    public static bool JumpTutorialFlag = false;

    public GameObject JumpTip;

    public override void ResetTutorial()
    {
        base.ResetTutorial();
        JumpTutorialFlag = false;
        RoleControl.JumpTutorialFinishFlag = false;
        JumpTip.SetActive(false);
    }

    public override void ProcessLogic()
    {
        base.ProcessLogic();
        if (m_pState == TUTORIAL_STATE.DOING && RoleControl.JumpTutorialFinishFlag)
        {
            EndTutorial();
        }
    }

    public override void EndTutorial()
    {
        base.EndTutorial();
        JumpTip.SetActive(false);
    }

    public override void ProcessMessage(TUTORIAL_MESSAGE msg)
    {
        base.ProcessMessage(msg);
        if (msg == TUTORIAL_MESSAGE.SHOW_TIP_UP && !JumpTutorialFlag && !RoleControl.JumpTutorialFinishFlag
            && !TutorialDialogManager.m_pIns.FinishKeyNode())
        {
            JumpTutorialFlag = true;
            m_pState = TUTORIAL_STATE.DOING;
            JumpTip.SetActive(true);
            GameUIController.m_pIns.PauseGame(true);
        }
    }
}
